/*
 * Presents one TcReceiptDetail as observable properties for binding. Values are copied in the
 * constructor and by Refresh, so a change to the detail shows only after Refresh is called.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailMAUI2025.ViewModels
{
    public partial class OrderDetailViewModels : ObservableObject
    {
        internal TcReceiptDetail detail;

        public OrderDetailViewModels(TcReceiptDetail detail)
        {
            this.detail = detail;
            Refresh();
        }

        [ObservableProperty]
        public partial int Seq { get; set; }

        [ObservableProperty]
        public partial string iNumber { get; set; }

        [ObservableProperty]
        public partial string iName { get; set; }

        [ObservableProperty]
        public partial string ParentName { get; set; }

        [ObservableProperty]
        public partial decimal rdPrice { get; set; }

        [ObservableProperty]
        public partial int rdQuantity { get; set; }

        [ObservableProperty]
        public partial decimal SubTotal { get; set; }

        /// <summary>
        /// A missing product or parent leaves the name fields null; SubTotal is price times
        /// quantity, e.g. 35 times 3 gives 105.
        /// </summary>
        public void Refresh()
        {
            Seq = detail.rdSeq;
            iNumber = detail.Items?.iNumber;
            iName = detail.Items?.iName;
            ParentName = detail.Items?.ParentItems?.iName;
            rdPrice = detail.rdPrice;
            rdQuantity = detail.rdQuantity;
            SubTotal = detail.rdPrice * detail.rdQuantity;
        }
    }
}
