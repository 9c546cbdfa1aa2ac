/*
 * Sends one SymLink card-reader transaction per call over its own serial port and passes the
 * parsed reply to the callback given to the constructor. Transaction opens the port at 9600 8N1,
 * writes "type,amount,posNo" on the caller's thread, then reads one reply line inside Task.Run, so
 * the caller returns right after the write. The reply is split on commas into result code, card
 * number and balance. If no reply comes within 30 seconds, the callback still runs, with
 * ResultCode "TIMEOUT".
 */
using System.IO.Ports;

namespace vPOSRetailLibrary.SymLink
{
    /// <summary>
    /// SymLink 公車卡讀卡機：每筆交易寫一行要求，讀一行回覆，結果交給回呼。
    /// </summary>
    public class SymLinkClass
    {
        public class TransactionRecord
        {
            public string TransType { get; set; }

            public int Amount { get; set; }

            public string ResultCode { get; set; }

            public string CardNo { get; set; }

            public int Balance { get; set; }
        }

        /// <summary>
        /// Set as the port's ReadTimeout, so the read in Transaction waits at most this long.
        /// </summary>
        private static readonly TimeSpan AnswerTimeout = TimeSpan.FromSeconds(30);

        private readonly string portName;
        private readonly Action<TransactionRecord> result;

        public SymLinkClass(string portName, Action<TransactionRecord> result)
        {
            this.portName = portName;
            this.result = result;
        }

        public void BusCardSale(int amount, string posNo) => Transaction("SALE", amount, posNo);

        public void BusCardRefund(int amount, string posNo) => Transaction("REFUND", amount, posNo);

        private void Transaction(string transType, int amount, string posNo)
        {
            // Open and WriteLine run on the caller's thread, so their exceptions reach the caller;
            // only the read is moved onto the task.
            var port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One)
            {
                NewLine = "\n",
                ReadTimeout = (int)AnswerTimeout.TotalMilliseconds
            };
            port.Open();
            port.WriteLine($"{transType},{amount},{posNo}");

            Task.Run(() =>
            {
                var record = new TransactionRecord { TransType = transType, Amount = amount };
                // The port is disposed after the read and before the callback, so a caller that
                // waits for the callback can open the port again.
                using (port)
                {
                    try
                    {
                        string[] answer = port.ReadLine().Trim().Split(',');
                        record.ResultCode = answer[0];
                        // Missing fields stay defaults: the reply "51" gives CardNo null and
                        // Balance 0, and "00,8800123456789012," leaves an empty third field, which
                        // TryParse rejects, so Balance is 0.
                        record.CardNo = answer.ElementAtOrDefault(1);
                        record.Balance = int.TryParse(answer.ElementAtOrDefault(2), out int balance) ? balance : 0;
                    }
                    catch (TimeoutException)
                    {
                        record.ResultCode = "TIMEOUT";
                    }
                }
                // Runs on a thread-pool thread, not the caller's thread.
                result(record);
            });
        }
    }
}
