/*
 * Wraps a TcReceipt for binding. Assigning OrderSource copies rNumber and rTaxNumber into
 * observable properties and rebuilds Details with one OrderDetailViewModels for each receipt line.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailMAUI2025.ViewModels
{
    public partial class OrderViewModels : ObservableObject
    {
        private TcReceipt _orderSource;

        public TcReceipt OrderSource
        {
            get => _orderSource;
            set
            {
                // The setter raises no change notification itself, so observers see updates only
                // through rNumber, rTaxNumber and the Details collection events.
                _orderSource = value;
                UpdateOrderData();
            }
        }

        [ObservableProperty]
        public partial string rNumber { get; set; }

        [ObservableProperty]
        public partial string rTaxNumber { get; set; }

        public ObservableCollection<OrderDetailViewModels> Details { get; } = new();

        private void UpdateOrderData()
        {
            // A null receipt is stored, but the previous number, tax number and lines stay in
            // place.
            if (_orderSource is null)
                return;

            rNumber = _orderSource.rNumber;
            rTaxNumber = _orderSource.rTaxNumber;

            Details.Clear();

            if (_orderSource.Details != null)
            {
                foreach (var detail in _orderSource.Details)
                    Details.Add(new OrderDetailViewModels(detail));
            }
        }
    }
}
