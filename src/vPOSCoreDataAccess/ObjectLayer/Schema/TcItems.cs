/*
 * A product record with number, name and base price, optionally linked to a parent item as its
 * series.
 */
namespace vPOSCoreDataAccess.ObjectLayer.Schema
{
    /// <summary>
    /// 商品
    /// </summary>
    public class TcItems
    {
        public string iNumber { get; set; }

        public string iName { get; set; }

        public decimal iPriceBase { get; set; }

        /// <summary>
        /// 商品系列
        /// </summary>
        public TcItems ParentItems { get; set; }
    }
}
