// Stand-in for the Verifone terminal's COM component (PAYPOINTAPILib), which no package registry
// serves and which has no COM host here. It holds only the members DagsAvslut calls. Like the
// terminal, it raises its events from a thread of its own, with texts built from what it was sent.
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace PAYPOINTAPILib
{
    public delegate void StatusEventHandler(short statusType);
    public delegate void ReturnEventHandler();

    public class paypoint
    {
        private const int ReconciliationCode = 12592;
        private string _ipAddress;
        private string _multiBaxNumber;

        public event StatusEventHandler OnStatus;
        public event ReturnEventHandler OnReturn;

        public string display { get; private set; }
        public string printNormal { get; private set; }

        /// <summary>
        /// Returns 0 when opened, 147 for an IP address that is not well-formed.
        /// </summary>
        public int open(string ipAddress)
        {
            IPAddress address;
            if (ipAddress == null || !IPAddress.TryParse(ipAddress, out address))
            {
                return 147;
            }
            _ipAddress = ipAddress;
            return 0;
        }

        public int close()
        {
            _ipAddress = null;
            return 0;
        }

        public void setMultiBaxNumber(string multiBaxNumber)
        {
            _multiBaxNumber = multiBaxNumber;
        }

        /// <summary>
        /// Returns 0 when the admin request is started; the result follows through the events.
        /// </summary>
        public int startAdmin(int adminCode)
        {
            if (adminCode != ReconciliationCode)
            {
                return 115;
            }
            display = string.Empty;
            printNormal = string.Empty;
            new Thread(() =>
            {
                display = "AVSTÄMNING PÅGÅR" + Environment.NewLine;
                StatusEventHandler status = OnStatus;
                if (status != null)
                {
                    status(1);
                }
                printNormal = "AVSTÄMNING" + Environment.NewLine +
                    (string.IsNullOrEmpty(_multiBaxNumber) ? "" : "Multi-BAX: " + _multiBaxNumber + Environment.NewLine) +
                    "Terminal: " + _ipAddress + Environment.NewLine +
                    "Tid: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + Environment.NewLine +
                    "Avstämning OK";
                ReturnEventHandler done = OnReturn;
                if (done != null)
                {
                    done();
                }
            }) { IsBackground = true }.Start();
            return 0;
        }
    }
}
