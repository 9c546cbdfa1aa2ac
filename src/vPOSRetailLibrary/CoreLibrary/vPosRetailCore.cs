/*
 * Runs the retail core. It loads settings with a persisted link number, waits until the server
 * knows this device, then downloads the item list once. Queries filter that in-memory list. An
 * order is built line by line, and the last added or remaining line is the current one that
 * quantity changes and deletion act on. Every change is pushed out through CoreUIDelegates,
 * skipping unassigned callbacks.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using vPOSCoreDataAccess.ObjectLayer.Schema;

namespace vPOSRetailLibrary.CoreLibrary
{
    /// <summary>
    /// 零售核心：設備聯結、商品同步、商品查詢與目前訂單。
    /// </summary>
    public class vPosRetailCore
    {
        private class Settings
        {
            public string ServerUrl { get; set; } = "http://127.0.0.1:5080";

            public string LinkNumber { get; set; }
        }

        public CoreUIDelegates CoreUIDelegates { get; } = new();

        private readonly Settings settings;
        private readonly HttpClient http = new();
        /// <summary>
        /// Empty until Initialization replaces it with the server's list, so queries run before
        /// then find nothing.
        /// </summary>
        private Collection<TcItems> items = new();
        private TcReceipt currentOrder;
        /// <summary>
        /// The line that quantity changes and deletion act on; null before the first add and once
        /// the order is empty.
        /// </summary>
        private TcReceiptDetail currentOrderDetail;

        public vPosRetailCore(string settingsFile)
        {
            settings = File.Exists(settingsFile)
                ? JsonSerializer.Deserialize<Settings>(File.ReadAllText(settingsFile))
                : new Settings();

            if (string.IsNullOrEmpty(settings.LinkNumber))
            {
                // A random zero-padded six-digit code, e.g. 4217 becomes "004217"; it is written
                // back so restarts reuse it.
                settings.LinkNumber = Random.Shared.Next(1000000).ToString("D6");
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(settingsFile)));
                File.WriteAllText(settingsFile, JsonSerializer.Serialize(settings));
            }
        }

        /// <summary>
        /// 開機：確認設備已聯結管理後台，再同步商品資料。
        /// </summary>
        public async Task Initialization()
        {
            try
            {
                bool cmpylinkShown = false;
                // Polls every two seconds while the server answers 404 for this link number; any
                // other status, even an error, ends the wait and sync begins.
                while ((await http.GetAsync($"{settings.ServerUrl}/devices/{settings.LinkNumber}")).StatusCode == HttpStatusCode.NotFound)
                {
                    if (!cmpylinkShown)
                    {
                        cmpylinkShown = true;
                        CoreUIDelegates.DisplayCmpylink?.Invoke(settings.LinkNumber);
                    }
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }

                CoreUIDelegates.DisplaySyncstatus?.Invoke("商品資料同步中...");
                // GetFromJsonAsync throws HttpRequestException on a non-success status, which
                // lands in the catch below and leaves the previous list in place.
                items = await http.GetFromJsonAsync<Collection<TcItems>>($"{settings.ServerUrl}/items");
                CoreUIDelegates.DisplaySyncstatus?.Invoke($"商品資料同步完成，共 {items.Count} 項");
            }
            catch (HttpRequestException ex)
            {
                CoreUIDelegates.DisplaySyncstatus?.Invoke($"無法連線管理後台：{ex.Message}");
            }
        }

        /// <summary>
        /// Case-insensitive substring match on number or name; a null field just fails its test,
        /// and empty text matches every item.
        /// </summary>
        public void QueryItems(string text)
        {
            CoreUIDelegates.DisplayQueryItemsDelegate?.Invoke(new Collection<TcItems>(items
                .Where(i => (i.iNumber?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false)
                         || (i.iName?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false))
                .ToList()));
        }

        public void AddProductToCurrentOrder(TcItems item)
        {
            // The order is created on the first add and numbered by the local time to the second.
            currentOrder ??= new TcReceipt { rNumber = DateTime.Now.ToString("yyyyMMddHHmmss"), rTaxNumber = "" };
            // Each add makes a new line, even for an item already ordered, and that line becomes
            // current; rdSeq continues from the line count.
            currentOrderDetail = new TcReceiptDetail
            {
                ReceiptDetailId = Guid.NewGuid(),
                rdSeq = currentOrder.Details.Count + 1,
                Items = item,
                rdPrice = item.iPriceBase,
                rdQuantity = 1
            };
            currentOrder.Details.Add(currentOrderDetail);
            DisplayCurrentOrder();
        }

        public void CurrentOrderDetailQuantityChange(int quantity)
        {
            if (currentOrderDetail == null)
                return;

            // Adds the signed delta but never goes below 1, e.g. quantity 2 with -5 gives 1.
            currentOrderDetail.rdQuantity = Math.Max(1, currentOrderDetail.rdQuantity + quantity);
            DisplayCurrentOrder();
        }

        public void CurrentOrderDetailDelete()
        {
            if (currentOrderDetail == null)
                return;

            currentOrder.Details.Remove(currentOrderDetail);
            for (int i = 0; i < currentOrder.Details.Count; i++)
                currentOrder.Details[i].rdSeq = i + 1;
            // The last line becomes current, or null once the order is empty; the empty order
            // itself is kept.
            currentOrderDetail = currentOrder.Details.LastOrDefault();
            DisplayCurrentOrder();
        }

        private void DisplayCurrentOrder()
        {
            CoreUIDelegates.DisplayCurrentOrderDelegate?.Invoke(currentOrder);
            CoreUIDelegates.DisplayCurrentOrderDetailDelegate?.Invoke(currentOrderDetail);
        }
    }
}
