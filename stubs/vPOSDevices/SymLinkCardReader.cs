// Stand-in for the SymLink bus card reader: answers each request line "SALE|REFUND,amount,posNo"
// with "00,cardNo,balance", where sales take from the card's balance and refunds add to it.
using System.IO.Ports;

namespace vPOSDevices;

public sealed class SymLinkCardReader : IDisposable
{
    private const string CardNo = "8800123456789012";

    private readonly SerialPort port;
    private readonly Action<string> output;
    private volatile bool closing;
    private int balance;

    public SymLinkCardReader(string portName, int balance, Action<string> output)
    {
        this.balance = balance;
        this.output = output;
        port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One) { NewLine = "\n" };
        port.Open();
        new Thread(Run) { IsBackground = true }.Start();
    }

    private void Run()
    {
        try
        {
            while (true)
            {
                string[] request = port.ReadLine().Trim().Split(',');
                int amount = int.Parse(request[1]);
                balance += request[0] == "SALE" ? -amount : amount;
                string answer = $"00,{CardNo},{balance}";
                port.WriteLine(answer);
                output($"{string.Join(',', request)} → {answer}");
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
