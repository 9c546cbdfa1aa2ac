/*
 * An order with number, tax number and detail lines; Details starts as an empty collection rather
 * than null.
 */
using System.Collections.ObjectModel;

namespace vPOSCoreDataAccess.ObjectLayer.Schema
{
    /// <summary>
    /// 訂單
    /// </summary>
    public class TcReceipt
    {
        public string rNumber { get; set; }

        public string rTaxNumber { get; set; }

        public Collection<TcReceiptDetail> Details { get; set; } = new();
    }
}
