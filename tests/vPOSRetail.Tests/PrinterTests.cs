/*
 * Tests utilTP3688Invoice against the TP3688Printer stub over a socat pair. The stub turns the
 * ESC/POS bytes back into text lines, which are compared with what was printed. The constructor
 * registers code pages, because the text is Big5.
 */
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Text;
using vPOSDevices;
using vPOSRetailLibrary.UtilityLayer;

namespace vPOSRetail.Tests;

public class PrinterTests
{
    public PrinterTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>
    /// The fixed time gives the expected period: 2026 − 1911 = 115, and December falls in the
    /// November–December pair.
    /// </summary>
    private static utilTP3688Invoice Printer(string port) =>
        new(port, "示範零售商號", "00000000", "範例地址一", "00-0000000", new DateTime(2026, 12, 10, 18, 30, 0), "01", "01");

    /// <summary>
    /// Collects lines until the expected last one arrives, or until 5 seconds pass with no line; on
    /// a timeout it returns what arrived, so Assert.Equal shows the difference.
    /// </summary>
    private static List<string> WaitFor(BlockingCollection<string> lines, string last)
    {
        var read = new List<string>();
        while (read.LastOrDefault() != last && lines.TryTake(out var line, TimeSpan.FromSeconds(5)))
            read.Add(line);
        return read;
    }

    [Fact]
    public void PrintInvoice_PrintsTheSellerThePeriodTheItemsAndTheTotal()
    {
        using var pair = new SocatPair();
        var lines = new BlockingCollection<string>();
        using var device = new TP3688Printer(pair.Device, lines.Add);

        // Disposing the printer before waiting closes the port after all bytes are written.
        using (var p = Printer(pair.Port))
        {
            p.AddInvoiceItem("機能襪6雙1000", 1, 1000);
            p.AddInvoiceItem("機能襪6雙1000", 3, 3000);
            p.PrintInvoice(false);
        }

        Assert.Equal(["示範零售商號", "電子發票證明聯", "115年11-12月", "2026-12-10 18:30:00",
                      "機能襪6雙1000 x1 1000", "機能襪6雙1000 x3 3000", "總計 4000",
                      "賣方 00000000", "範例地址一", "00-0000000", "機號 01 收銀員 01", "[切紙]"],
                     WaitFor(lines, "[切紙]"));
    }

    [Fact]
    public void OpenCashDrawer_ReachesTheDrawer()
    {
        using var pair = new SocatPair();
        var lines = new BlockingCollection<string>();
        using var device = new TP3688Printer(pair.Device, lines.Add);

        using (var p = Printer(pair.Port))
            p.OpenCashDrawer();

        Assert.Equal(["[錢櫃開啟]"], WaitFor(lines, "[錢櫃開啟]"));
    }

    [Fact]
    public void Status_NoAnswerOrOffline_Throws()
    {
        using var pair = new SocatPair();
        // With nothing on the device end, the status query gets no reply and the constructor
        // throws. Then the device answers every write with 0x1A, which is not the online status
        // byte 0x12, and the constructor reports the printer as offline.
        Assert.Contains("沒有回應", Assert.Throws<IOException>(() => Printer(pair.Port)).Message);

        using var offline = new SerialPort(pair.Device);
        offline.Open();
        offline.DataReceived += (s, e) => offline.Write([0x1A], 0, 1);
        Assert.Contains("離線", Assert.Throws<IOException>(() => Printer(pair.Port)).Message);
    }
}
