/*
 * Tests SymLinkClass over a socat serial pair. The device end is either the stub card reader or a
 * bare SerialPort that writes a chosen reply. Each callback record goes into a BlockingCollection,
 * and the test thread takes it from there with a timeout.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Ports;
using vPOSDevices;
using vPOSRetailLibrary.SymLink;
using static vPOSRetailLibrary.SymLink.SymLinkClass;

namespace vPOSRetail.Tests;

public class CardReaderTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so results never carry over from one test to the
    /// next.
    /// </summary>
    private readonly BlockingCollection<TransactionRecord> results = new();

    private void ResultBusCardTransaction(TransactionRecord record) => results.Add(record);

    private TransactionRecord NextResult(int seconds)
    {
        Assert.True(results.TryTake(out var record, TimeSpan.FromSeconds(seconds)));
        return record;
    }

    [Fact]
    public void SaleThenRefund_ComeBackWithTheBalanceMoved()
    {
        using var pair = new SocatPair();
        using var reader = new SymLinkCardReader(pair.Device, 10000, _ => { });

        // The sale result is awaited before the refund starts, so the first port is already closed
        // when the second opens. Balance: 10000 − 2345 = 7655, then 7655 + 1234 = 8889.
        new SymLinkClass(pair.Port, ResultBusCardTransaction).BusCardSale(2345, "01");
        var sale = NextResult(5);
        new SymLinkClass(pair.Port, ResultBusCardTransaction).BusCardRefund(1234, "01");
        var refund = NextResult(5);

        Assert.Equal(("SALE", 2345, "00", 7655), (sale.TransType, sale.Amount, sale.ResultCode, sale.Balance));
        Assert.Equal(("REFUND", 1234, "00", 8889), (refund.TransType, refund.Amount, refund.ResultCode, refund.Balance));
        Assert.False(string.IsNullOrEmpty(sale.CardNo));
    }

    /// <summary>
    /// "51" has one field, so CardNo is null; the trailing comma in the second case leaves Balance
    /// at 0.
    /// </summary>
    [Theory]
    [InlineData("51", "51", null)]
    [InlineData("00,8800123456789012,", "00", "8800123456789012")]
    public void ShortOrUnreadableAnswer_StillReachesTheCallback(string answer, string resultCode, string cardNo)
    {
        using var pair = new SocatPair();
        using var device = new SerialPort(pair.Device) { NewLine = "\n", ReadTimeout = 5000 };
        device.Open();

        new SymLinkClass(pair.Port, ResultBusCardTransaction).BusCardSale(2345, "01");
        // Reading the request first makes the reply follow the write, as a reader would.
        device.ReadLine();
        device.WriteLine(answer);

        var sale = NextResult(5);
        Assert.Equal(("SALE", 2345, resultCode, cardNo, 0), (sale.TransType, sale.Amount, sale.ResultCode, sale.CardNo, sale.Balance));
    }

    [Fact]
    public void NoAnswer_DoesNotBlockTheCaller_AndTimesOut()
    {
        using var pair = new SocatPair();

        var clock = Stopwatch.StartNew();
        new SymLinkClass(pair.Port, ResultBusCardTransaction).BusCardSale(2345, "01");
        // BusCardSale must return before the 30-second read finishes. The 29-second lower bound
        // leaves slack for timing, and the 40-second wait covers the timeout.
        Assert.True(clock.Elapsed < TimeSpan.FromSeconds(5));

        var sale = NextResult(40);
        Assert.Equal(("SALE", 2345, "TIMEOUT"), (sale.TransType, sale.Amount, sale.ResultCode));
        Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(29));
    }
}
