/*
 * Hosts the application shell page. It binds MainViewModels, gives PopupLayer and itself to the
 * popup and navigation services, shows MainView, and subscribes to the core's UI delegates so core
 * events become popups, messenger messages or view-model updates. Core initialization runs on
 * Loaded, after these handlers are attached. On appearing, the page opens a second window that
 * shows VideoPage.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Windows.Graphics;

using vPOSRetailMAUI2025.Controls;
using vPOSRetailMAUI2025.Services;
using vPOSRetailMAUI2025.ViewModels;
using vPOSRetailMAUI2025.XamlView;

using vPOSRetailLibrary.CoreLibrary;
using vPOSCoreDataAccess.ObjectLayer.Schema;
using System.Collections.ObjectModel;


namespace vPOSRetailMAUI2025.XamlPage;

public partial class RootPage : ContentPage
{
    private MainViewModels MainViewModels { get; set; } = new();
    vPOSRetailLibrary.CoreLibrary.vPosRetailCore core;

    private vwWaitMessage waitMessageView = new();

    public RootPage(vPosRetailCore core)
    {
        InitializeComponent();

        this.core = core;
        this.BindingContext = MainViewModels;

        PopupService.Host = PopupLayer;
        NavigationService.Host = this;

        NavigationService.NavigateTo(new MainView(this.core));

        core.CoreUIDelegates.DisplayCmpylink += async (string Number) =>
        {
            await PopupService.ShowAsync(
                new vwCmpyLink(Number),
                "80000000",
                15
            );
        };

        core.CoreUIDelegates.DisplaySyncstatus += ShowWaitMessageView;

        core.CoreUIDelegates.DisplayQueryItemsDelegate += (Collection<TcItems> items) =>
        {
            WeakReferenceMessenger.Default.Send(new DisplayQueryItemsMessage(items));
        };

        // These two delegates call the bound view model directly instead of going through the
        // messenger.
        core.CoreUIDelegates.DisplayCurrentOrderDelegate += MainViewModels.OrderViewModels;
        core.CoreUIDelegates.DisplayCurrentOrderDetailDelegate += MainViewModels.CurrentOrderDetailViewModels;

        this.Loaded += async (s, e) =>
        {
            await core.Initialization();
        };
    }

    public void ShowWaitMessageView(string SyncStatus)
    {
        // The popup is not awaited, so the status message below is sent right away. The same
        // waitMessageView instance is reused on every call.
        _ = PopupService.ShowAsync(
                waitMessageView,
                "80000000",
                15
            );
        WeakReferenceMessenger.Default.Send(new vwWaitMessage.WaitMessage(SyncStatus, 5));

    }

    public void SetView(View view)
    {
        ContentArea.Content = view;
    }

    private void ContentPage_Appearing(object sender, EventArgs e)
    {
        OpenVideoWindow();
    }

    private void OpenVideoWindow()
    {
        // Any failure while finding displays or opening the window is swallowed, so the page still
        // appears.
        try
        {
            // Only the first display area found is used, and with none no video window opens.
            var displayareas = DisplayArea.FindAll();
            if (displayareas.Count > 0)
            {
                DisplayArea displayArea = displayareas[0];

                Window window = new(new VideoPage());
                Application.Current?.OpenWindow(window);

                IntPtr hWnd = WinRT.Interop.WindowNative.GetWindowHandle(window.Handler.PlatformView as Microsoft.UI.Xaml.Window);
                WindowId wndId = Win32Interop.GetWindowIdFromWindow(hWnd);
                AppWindow aw = AppWindow.GetFromWindowId(wndId);

                // The window is first placed at that area's work-area origin, then made full
                // screen, resized and moved to fixed coordinates.
                aw.Move(new PointInt32(displayArea.WorkArea.X, displayArea.WorkArea.Y));
                aw.SetPresenter(AppWindowPresenterKind.FullScreen);
                aw.Resize(new SizeInt32(1366, 768));
                aw.Move(new PointInt32(554, 50));
            }
        }
        catch
        {

        }
    }

}
