// Stand-in for the till's devices, each on the far end of a serial pair (socat pty pair):
//   printer PORT      the TP3688 invoice printer with its cash drawer: prints what it gets as text lines
//   cardreader PORT   the SymLink bus card reader: answers sales and refunds on one card
using vPOSDevices;

switch (args)
{
    case ["printer", var port]:
        using (new TP3688Printer(port, Console.WriteLine))
            Thread.Sleep(Timeout.Infinite);
        return 0;
    case ["cardreader", var port]:
        using (new SymLinkCardReader(port, 10000, Console.WriteLine))
            Thread.Sleep(Timeout.Infinite);
        return 0;
    default:
        Console.Error.WriteLine("usage: vPOSDevices printer|cardreader PORT");
        return 2;
}
