/*
 * MainView is a MAUI view that shows a clock refreshed every second while it is loaded, and wires
 * its buttons to device actions. The invoice printer and cash drawer use COM1, and bus card sale
 * and refund go through SymLinkClass on COM2. Video size changes are sent as messages through
 * WeakReferenceMessenger. Each printer action opens its own utilTP3688Invoice in a using block, so
 * the port is released after that action, and any exception message is copied to the clipboard.
 */
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Maui.Core.Views;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics;
using System.Text;
using vPOSRetailLibrary;
using vPOSRetailLibrary.CoreLibrary;
using vPOSRetailLibrary.SymLink;
using vPOSRetailLibrary.UtilityLayer;
using vPOSRetailMAUI2025.Services;
using vPOSRetailMAUI2025.ViewModels;
using vPOSRetailMAUI2025.XamlPage;
using static vPOSRetailLibrary.SymLink.SymLinkClass;
using Application = Microsoft.Maui.Controls.Application;
using IDispatcherTimer = Microsoft.Maui.Dispatching.IDispatcherTimer;

namespace vPOSRetailMAUI2025.XamlView;

public partial class MainView : ContentView
{
    /// <summary>
    /// The shared core from the constructor, also handed to CenterPanel so both work on the same
    /// instance.
    /// </summary>
    private vPosRetailCore core;
    private IDispatcherTimer _timer;
    public MainView(vPosRetailCore core)
    {
        this.core = core;
        InitializeComponent();
        CenterPanel.core = core;
        // A dispatcher timer ticks on the UI thread, so UpdateUI can set TimeLabel directly.
        _timer = Dispatcher.CreateTimer();
        _timer.Interval = TimeSpan.FromSeconds(1);
        _timer.Tick += (s, e) => UpdateUI();
    }
    private void OnLoaded(object sender, EventArgs e)
    {
        // The IsRunning check keeps a repeated Loaded event from starting the timer twice.
        if (!_timer.IsRunning)
            _timer.Start();
    }

    private void OnUnloaded(object sender, EventArgs e)
    {
        // Stopping on unload keeps ticks from updating the label of a detached view.
        if (_timer.IsRunning)
            _timer.Stop();
    }
    private void UpdateUI()
    {
        // Shows the time in 24-hour form, for example 14:05:09.
        TimeLabel.Text = DateTime.Now.ToString("HH:mm:ss");
    }
    private async void Login_Clicked(object sender, EventArgs e)
    {
        Login.LoginResult r = await PopupService.ShowAsync<Login.LoginResult>(new Login(), "80000000", 15);
        // A null result from the popup is ignored.
        if (r != null)
        {
            string Combin = r.Username + r.Passwords;
        }
    }

    private async void OpenVideoWindow_Clicked(object sender, EventArgs e)
    {
    }
    private void Exit_Clicked(object sender, EventArgs e)
    {
        Application? app = Application.Current;
        if (app is null)
            return;

        // The windows are copied to a list first, so closing them does not change the collection
        // being iterated.
        var windows = app.Windows.ToList();
        windows.ForEach(window => Application.Current?.CloseWindow(window));

        Application.Current?.Quit();
    }
    private void Print_Clicked(object sender, EventArgs e)
    {
        PrintInvoice(false);
    }
    public void ResultBusCardTransaction(TransactionRecord Context)
    {

    }
    private void BusCardRefund_Clicked(object sender, EventArgs e)
    {
        //准备发起退货交易
        SymLinkClass BusCardTransaction = new SymLinkClass("COM2", ResultBusCardTransaction);
        // A new SymLinkClass is created on each click, with ResultBusCardTransaction passed as the
        // handler for its TransactionRecord.
        BusCardTransaction.BusCardRefund(1234, "01");
        
    }
    private void BusCardSale_Clicked(object sender, EventArgs e)
    {
        SymLinkClass BusCardTransaction = new SymLinkClass("COM2", ResultBusCardTransaction);
        BusCardTransaction.BusCardSale(2345, "01");


    }
    private void PrintInvoice(bool Debug = false)
    {
        try
        {
            // The code pages provider must be registered before the printer object is built, so
            // that non-Unicode encodings are available.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            using utilTP3688Invoice p = new("COM1", "示範零售商號", "00000000", "範例地址一", "00-0000000", DateTime.Now, "01", "01");
            p.AddInvoiceItem("機能襪6雙1000", 1, 1000);
            p.AddInvoiceItem("機能襪6雙1000", 3, 3000);
            p.AddInvoiceItem("機能襪6雙1000", 1, 1000);
            p.AddInvoiceItem("機能襪6雙1000", 3, 3000);
            // Print_Clicked passes false for Debug.
            p.PrintInvoice(Debug);

        }
        catch (Exception ex)
        {
            // The clipboard holds the error message; no other error report is made.
            Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(ex.Message);

        }

    }
    private void EnlargeVideo_Clicked(object sender, EventArgs e)
    {
        // Enlarge sends a non-empty text and shrink an empty one, to any recipient registered with
        // the default messenger.
        WeakReferenceMessenger.Default.Send(new TextMessage("Hello MainWindow"));

    }
    private void ShrinkVideo_Clicked(object sender, EventArgs e)
    {
        WeakReferenceMessenger.Default.Send(new TextMessage(""));
    }






    private void GetPrintStatus_Clicked(object sender, EventArgs e)
    {
        try
        {
            using utilTP3688Invoice p = new("COM1", "示範零售商號", "00000000", "範例地址一", "00-0000000", DateTime.Now, "01", "01");

        }
        catch (Exception ex)
        {
            Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(ex.Message);

        }
    }

    private void OpenCashDrawer_Clicked(object sender, EventArgs e)
    {
        try
        {
            using utilTP3688Invoice p = new("COM1", "示範零售商號", "00000000", "範例地址一", "00-0000000", DateTime.Now, "01", "01");
            // The cash drawer is opened through the printer connection on COM1.
            p.OpenCashDrawer();
        }
        catch (Exception ex)
        {
            Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(ex.Message);

        }
    }

    private void EntQuery_Completed(object sender, EventArgs e)
    {




    }
}
