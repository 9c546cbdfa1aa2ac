/*
 * Callbacks the core raises toward the UI: link code, sync status, item query results, the current
 * order and its current line. Each field is null until the UI assigns one.
 */
using System.Collections.ObjectModel;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailLibrary.CoreLibrary
{
    /// <summary>
    /// 核心回呼 UI 的委派：由 UI 加入，核心在呼叫者的執行緒上呼叫。
    /// </summary>
    public class CoreUIDelegates
    {
        /// <summary>設備尚未聯結：顯示聯結碼</summary>
        public Action<string> DisplayCmpylink;

        /// <summary>商品資料同步狀態</summary>
        public Action<string> DisplaySyncstatus;

        public Action<Collection<TcItems>> DisplayQueryItemsDelegate;

        public Action<TcReceipt> DisplayCurrentOrderDelegate;

        public Action<TcReceiptDetail> DisplayCurrentOrderDetailDelegate;
    }
}
