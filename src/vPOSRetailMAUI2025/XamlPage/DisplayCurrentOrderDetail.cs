/*
 * Messenger message that carries a single TcReceiptDetail as its Value to any registered
 * recipient.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailMAUI2025.XamlPage
{
    public class DisplayCurrentOrderDetailMessage : ValueChangedMessage<TcReceiptDetail>
    {
        public DisplayCurrentOrderDetailMessage(TcReceiptDetail OrderDetail) : base(OrderDetail)
        { }
    }
}
