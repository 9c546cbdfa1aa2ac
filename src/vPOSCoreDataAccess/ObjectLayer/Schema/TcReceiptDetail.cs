/*
 * One order line: an id, its sequence within the order, the product, the unit price and the
 * quantity.
 */
namespace vPOSCoreDataAccess.ObjectLayer.Schema
{
    /// <summary>
    /// 訂單明細
    /// </summary>
    public class TcReceiptDetail
    {
        public Guid ReceiptDetailId { get; set; }

        public int rdSeq { get; set; }

        public TcItems Items { get; set; }

        public decimal rdPrice { get; set; }

        public int rdQuantity { get; set; }
    }
}
