// Stand-in for the TP3688 invoice printer with its cash drawer: answers the status query as online,
// turns the ESC/POS stream (Big5 text) back into text lines, and says when the drawer opens and the paper is cut.
using System.IO.Ports;
using System.Text;

namespace vPOSDevices;

public sealed class TP3688Printer : IDisposable
{
    private const int ESC = 0x1B, GS = 0x1D, DLE = 0x10, StatusOnline = 0x12;

    private readonly SerialPort port;
    private readonly Action<string> output;
    private volatile bool closing;

    public TP3688Printer(string portName, Action<string> output)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        this.output = output;
        port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
        port.Open();
        new Thread(Run) { IsBackground = true }.Start();
    }

    private void Run()
    {
        var big5 = Encoding.GetEncoding("big5");
        var text = new List<byte>();
        try
        {
            while (true)
            {
                int b = port.ReadByte();
                switch (b)
                {
                    case DLE:                                   // DLE EOT n: status
                        port.ReadByte();
                        port.ReadByte();
                        // Always answers the fixed online byte whatever n asks, while an ESC/POS
                        // printer reports its actual state.
                        port.Write([StatusOnline], 0, 1);
                        break;
                    case ESC:
                        int command = port.ReadByte();
                        if (command == 'p')                     // ESC p m t1 t2: drawer kick
                        {
                            port.ReadByte();
                            port.ReadByte();
                            port.ReadByte();
                            output("[錢櫃開啟]");
                        }
                        else if (command != '@')                // ESC a n
                            port.ReadByte();
                        break;
                    case GS:
                        if (port.ReadByte() == 'V')             // GS V m [n]: cut
                        {
                            if (port.ReadByte() >= 65)
                                port.ReadByte();
                            output("[切紙]");
                        }
                        else                                    // GS ! n
                            port.ReadByte();
                        break;
                    case '\n':
                        output(big5.GetString(text.ToArray()));
                        text.Clear();
                        break;
                    default:
                        text.Add((byte)b);
                        break;
                }
            }
        }
        catch (Exception) when (closing)
        {
        }
    }

    public void Dispose()
    {
        closing = true;
        port.Dispose();
    }
}
