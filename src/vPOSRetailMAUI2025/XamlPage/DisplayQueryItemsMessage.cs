/*
 * Messenger message carrying a collection of TcItems, which RootPage sends whenever the core
 * reports queried items.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using System.Collections.ObjectModel;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailMAUI2025.XamlPage
{

    public class DisplayQueryItemsMessage : ValueChangedMessage<Collection<TcItems>>
    {
        public DisplayQueryItemsMessage(Collection<TcItems> items) : base(items)
        { }
    }
}
