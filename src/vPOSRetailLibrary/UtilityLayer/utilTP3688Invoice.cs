/*
 * Drives a TP3688 invoice printer with cash drawer over a 9600-baud serial port. The constructor
 * opens the port and asks for the printer status. It closes the port and throws IOException if no
 * byte comes back within a second or the offline bit is set. AddInvoiceItem collects items and
 * PrintInvoice sends them in one write. OpenCashDrawer pulses the drawer on the same port, and
 * Dispose releases it.
 */
using System.IO.Ports;
using System.Text;

namespace vPOSRetailLibrary.UtilityLayer
{
    /// <summary>
    /// TP3688 發票機（含錢櫃）：ESC/POS，Big5 中文。Big5 需先註冊 CodePagesEncodingProvider。
    /// </summary>
    public class utilTP3688Invoice : IDisposable
    {
        private const byte ESC = 0x1B, GS = 0x1D, DLE = 0x10, EOT = 0x04;
        private const int StatusOffline = 0x08;

        private readonly SerialPort port;
        private readonly string sellerName, sellerTaxId, address, phone, posNo, clerkNo;
        private readonly DateTime invoiceDate;
        /// <summary>
        /// Printing does not clear this list, so each PrintInvoice prints every item added so far.
        /// </summary>
        private readonly List<(string name, int quantity, decimal amount)> items = new();

        public utilTP3688Invoice(string portName, string sellerName, string sellerTaxId, string address, string phone,
            DateTime invoiceDate, string posNo, string clerkNo)
        {
            (this.sellerName, this.sellerTaxId, this.address, this.phone, this.invoiceDate, this.posNo, this.clerkNo)
                = (sellerName, sellerTaxId, address, phone, invoiceDate, posNo, clerkNo);

            port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 1000 };
            port.Open();
            port.Write([DLE, EOT, 1], 0, 3);
            int status;
            try
            {
                status = port.ReadByte();
            }
            catch (TimeoutException)
            {
                port.Close();
                throw new IOException($"發票機 {portName} 沒有回應");
            }
            if ((status & StatusOffline) != 0)
            {
                port.Close();
                throw new IOException($"發票機 {portName} 離線");
            }
        }

        public void AddInvoiceItem(string name, int quantity, decimal amount)
        {
            items.Add((name, quantity, amount));
        }

        public void PrintInvoice(bool debug)
        {
            var big5 = Encoding.GetEncoding("big5");
            // The whole receipt is built in memory and then sent with a single port write.
            var invoice = new MemoryStream();
            void Command(params byte[] command) => invoice.Write(command);
            void Line(string text) => invoice.Write(big5.GetBytes(text + "\n"));

            // First month of the two-month period, e.g. August (8) gives (7/2)*2+1 = 7, printed as
            // 07-08.
            int startMonth = (invoiceDate.Month - 1) / 2 * 2 + 1;
            // ESC @ resets the printer, ESC a 1 centres and GS ! sets the heading's size; GS ! 0
            // below returns to normal size.
            Command(ESC, (byte)'@', ESC, (byte)'a', 1, GS, (byte)'!', 0x11);
            Line(sellerName);
            Line("電子發票證明聯");
            if (debug)
                Line("測試");
            Command(GS, (byte)'!', 0);
            Line($"{invoiceDate.Year - 1911}年{startMonth:D2}-{startMonth + 1:D2}月");
            Command(ESC, (byte)'a', 0);
            Line(invoiceDate.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (var (name, quantity, amount) in items)
                Line($"{name} x{quantity} {amount:0}");
            // The total sums the amounts as given; quantity does not multiply them.
            Line($"總計 {items.Sum(i => i.amount):0}");
            Line($"賣方 {sellerTaxId}");
            Line(address);
            Line(phone);
            Line($"機號 {posNo} 收銀員 {clerkNo}");
            // GS V cuts the paper once the receipt is printed.
            Command(GS, (byte)'V', 66, 0);

            port.Write(invoice.ToArray(), 0, (int)invoice.Length);
        }

        public void OpenCashDrawer()
        {
            port.Write([ESC, (byte)'p', 0, 25, 250], 0, 5);
        }

        public void Dispose()
        {
            port.Dispose();
        }
    }
}
