/*
 * Tests vPosRetailCore against the shared stub backend. Each core reads a temporary JSON settings
 * file holding ServerUrl and LinkNumber. Initialization links and syncs the items, and the core
 * reports through CoreUIDelegates. The ordering tests hook the order delegates to a MainViewModels
 * and check its Order and CurrentOrderDetail.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using vPOSCoreDataAccess.ObjectLayer.Schema;
using vPOSRetailLibrary.CoreLibrary;
using vPOSRetailMAUI2025.ViewModels;

namespace vPOSRetail.Tests;

public class CoreTests(BackendFixture backend) : IClassFixture<BackendFixture>
{
    private readonly HttpClient http = new();

    private static string SettingsFile(string serverUrl, string linkNumber = null)
    {
        // A fresh temp directory for each file, so cores in different tests never share settings.
        string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "vPOSRetail.json");
        File.WriteAllText(file, JsonSerializer.Serialize(new { ServerUrl = serverUrl, LinkNumber = linkNumber }));
        return file;
    }

    /// <summary>A linked, synced core whose order delegates go to a MainViewModels, as RootPage joins them.</summary>
    private async Task<(vPosRetailCore core, MainViewModels vm)> OrderingCore()
    {
        // "D6" zero-pads, so 42 becomes "000042". The number is registered with the backend before
        // the core starts, so Initialization finds the till already linked.
        string linkNumber = Random.Shared.Next(1000000).ToString("D6");
        (await http.PostAsync($"{backend.Url}/devices/{linkNumber}", null)).EnsureSuccessStatusCode();
        var core = new vPosRetailCore(SettingsFile(backend.Url, linkNumber));
        await core.Initialization();

        var vm = new MainViewModels();
        core.CoreUIDelegates.DisplayCurrentOrderDelegate += vm.OrderViewModels;
        core.CoreUIDelegates.DisplayCurrentOrderDetailDelegate += vm.CurrentOrderDetailViewModels;
        return (core, vm);
    }

    private static Collection<TcItems> Query(vPosRetailCore core, string text)
    {
        Collection<TcItems> found = null;
        // Replaces rather than adds the delegate. found is set only if QueryItems calls it before
        // returning; otherwise Query returns null.
        core.CoreUIDelegates.DisplayQueryItemsDelegate = items => found = items;
        core.QueryItems(text);
        return found;
    }

    /// <summary>
    /// Single throws unless the text matches exactly one item.
    /// </summary>
    private static void Add(vPosRetailCore core, string iNumber) => core.AddProductToCurrentOrder(Query(core, iNumber).Single());

    [Fact]
    public async Task Start_ShowsTheLinkNumberUntilLinked_ThenSyncsTheItems()
    {
        string file = SettingsFile(backend.Url);
        var core = new vPosRetailCore(file);
        var links = new List<string>();
        var statuses = new List<string>();
        var linkShown = new TaskCompletionSource<string>();
        core.CoreUIDelegates.DisplayCmpylink += number => { links.Add(number); linkShown.TrySetResult(number); };
        core.CoreUIDelegates.DisplaySyncstatus += statuses.Add;

        // With no LinkNumber in the settings, Initialization shows a six-digit number and keeps
        // waiting. The 2.5-second pause checks that it has not finished before the number is
        // registered.
        Task start = core.Initialization();
        string linkNumber = await linkShown.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Matches("^[0-9]{6}$", linkNumber);
        await Task.Delay(TimeSpan.FromSeconds(2.5));
        Assert.False(start.IsCompleted);

        (await http.PostAsync($"{backend.Url}/devices/{linkNumber}", null)).EnsureSuccessStatusCode();
        await start.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal([linkNumber], links);
        // Exactly two statuses are expected, the second giving the stub's item count of 8.
        Assert.Equal(["商品資料同步中...", "商品資料同步完成，共 8 項"], statuses);

        // A second core reads the same file and is expected not to show a link number, adding only
        // two sync statuses (4 in total). This shows that the first core stored the link number in
        // the file.
        var again = new vPosRetailCore(file);
        again.CoreUIDelegates.DisplayCmpylink += links.Add;
        again.CoreUIDelegates.DisplaySyncstatus += statuses.Add;
        await again.Initialization().WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Single(links);
        Assert.Equal(4, statuses.Count);
    }

    [Fact]
    public async Task Start_WithTheBackendDown_ReportsTheFailure()
    {
        // Nothing listens on this free port, so the single status must be the connection-failure
        // message.
        var core = new vPosRetailCore(SettingsFile($"http://127.0.0.1:{BackendFixture.FreePort()}"));
        var statuses = new List<string>();
        core.CoreUIDelegates.DisplaySyncstatus += statuses.Add;

        await core.Initialization();

        Assert.StartsWith("無法連線管理後台", Assert.Single(statuses));
    }

    [Fact]
    public async Task Search_MatchesNumberOrName_IgnoringCase()
    {
        var (core, _) = await OrderingCore();

        // The name prefix matches two items, and the lowercase "sock-c" matches three item numbers
        // despite the case.
        Assert.Equal(["五指襪子 灰", "五指襪子 粉"], Query(core, "五指襪").Select(i => i.iName));
        Assert.Equal(3, Query(core, "sock-c").Count);
        Assert.Empty(Query(core, "不存在的商品"));
    }

    [Fact]
    public async Task AddProducts_FillTheOrderAndTheCurrentLine()
    {
        var (core, vm) = await OrderingCore();

        Add(core, "SOCK-A001");
        Add(core, "SOCK-B002");

        Assert.False(string.IsNullOrEmpty(vm.Order.rNumber));
        // Lines are numbered from 1 in the order added; with quantity 1, SubTotal equals the
        // price.
        Assert.Equal([(1, "SOCK-A001", 199m, 199m), (2, "SOCK-B002", 169m, 169m)],
            vm.Order.Details.Select(d => (d.Seq, d.iNumber, d.rdPrice, d.SubTotal)));
        Assert.Equal("SOCK-B002", vm.CurrentOrderDetail.iNumber);
        Assert.Equal("五指襪系列", vm.CurrentOrderDetail.ParentName);
    }

    [Fact]
    public async Task QuantityChange_FollowsPlusAndMinus_NeverBelowOne()
    {
        var (core, vm) = await OrderingCore();
        Add(core, "SOCK-A006");

        // Quantity 1 + 1 + 1 = 3, giving 3 × 1000 = 3000. Three −1 steps would reach 0, but the
        // quantity stays at 1 and the SubTotal returns to 1000.
        core.CurrentOrderDetailQuantityChange(+1);
        core.CurrentOrderDetailQuantityChange(+1);
        Assert.Equal((3, 3000m), (vm.CurrentOrderDetail.rdQuantity, vm.CurrentOrderDetail.SubTotal));

        for (int i = 0; i < 3; i++)
            core.CurrentOrderDetailQuantityChange(-1);
        Assert.Equal((1, 1000m), (vm.CurrentOrderDetail.rdQuantity, vm.CurrentOrderDetail.SubTotal));
    }

    [Fact]
    public async Task Delete_LeavesTheOtherLineCurrent_ThenNoLine()
    {
        var (core, vm) = await OrderingCore();
        Add(core, "SOCK-A001");
        Add(core, "SOCK-B002");
        Add(core, "SOCK-C001");

        // Deleting C001 and then B002 leaves A001 current. Deleting it leaves no current line,
        // after which quantity changes and deletes must do nothing.
        core.CurrentOrderDetailDelete();
        core.CurrentOrderDetailDelete();
        var line = Assert.Single(vm.Order.Details);
        Assert.Equal((1, "SOCK-A001"), (line.Seq, line.iNumber));
        Assert.Same(line, vm.CurrentOrderDetail);

        core.CurrentOrderDetailDelete();
        Assert.Empty(vm.Order.Details);
        Assert.Null(vm.CurrentOrderDetail);

        core.CurrentOrderDetailQuantityChange(+1);
        core.CurrentOrderDetailDelete();
        Assert.Empty(vm.Order.Details);
    }
}
