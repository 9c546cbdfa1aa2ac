/*
 * Holds the order and the selected order line that RootPage binds to. The core pushes a receipt
 * through OrderViewModels first, and CurrentOrderDetailViewModels then finds a line in
 * Order.Details by ReceiptDetailId.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailMAUI2025.ViewModels;

public partial class MainViewModels : ObservableObject
{
    [ObservableProperty]
    private OrderViewModels order;

    [ObservableProperty]
    private OrderDetailViewModels currentOrderDetail;

    internal void OrderViewModels(TcReceipt order)
    {
        if (Order == null)
            Order = new OrderViewModels();

        Order.OrderSource = order;
    }

    internal void CurrentOrderDetailViewModels(TcReceiptDetail orderDetail)
    {
        // Cleared first so that an id with no match leaves no line selected and skips the refresh
        // below.
        CurrentOrderDetail = null;
        foreach (var detail in Order.Details)
        {
            if (detail.detail.ReceiptDetailId == orderDetail.ReceiptDetailId)
            {
                CurrentOrderDetail = detail;
                break;
            }
        }

        if (CurrentOrderDetail != null)
        {
            CurrentOrderDetail.Refresh();
            OnPropertyChanged("CurrentOrderDetailViewModels");
        }
    }
}
