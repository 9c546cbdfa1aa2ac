/*
 * Messenger message carrying a string, which VideoPage uses to choose its media element size.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace vPOSRetailMAUI2025.XamlPage
{
    public class TextMessage : ValueChangedMessage<string>
    {
        public TextMessage(string value) : base(value) { }
    }
}
