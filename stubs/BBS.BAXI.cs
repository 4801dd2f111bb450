// Stand-in for the Nets terminal SDK (BBS.BAXI), which no package registry serves. It holds only
// the members DagsAvslut calls. Like the terminal, it answers from a thread of its own, and its
// texts are built from the commands it is sent.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace BBS.BAXI
{
    public delegate void DisplayTextEventHandler(object sender, DisplayTextEventArgs e);
    public delegate void BaxiErrorEventHandler(object sender, BaxiErrorEventArgs e);
    public delegate void LocalModeEventHandler(object sender, LocalModeEventArgs e);
    public delegate void TerminalReadyEventHandler(object sender, TerminalReadyEventArgs e);
    public delegate void PrintTextEventHandler(object sender, PrintTextEventArgs e);
    public delegate void StdRspReceivedHandler(object sender, StdRspReceivedArgs e);
    public delegate void TLDReceivedHandler(object sender, TLDReceivedArgs e);

    public class DisplayTextEventArgs : EventArgs { public string DisplayText { get; set; } }
    public class BaxiErrorEventArgs : EventArgs { public string ErrorString { get; set; } }
    public class LocalModeEventArgs : EventArgs { public int Result { get; set; } }
    public class TerminalReadyEventArgs : EventArgs { }
    public class PrintTextEventArgs : EventArgs { public string PrintText { get; set; } }
    public class StdRspReceivedArgs : EventArgs { public string Response { get; set; } }
    public class TLDReceivedArgs : EventArgs { public string TldData { get; set; } }

    public class AdministrationArgs
    {
        public AdministrationArgs(int adminCode, string operatorId)
        {
            AdminCode = adminCode;
            OperatorID = operatorId;
        }

        public int AdminCode { get; private set; }
        public string OperatorID { get; private set; }
    }

    public class BaxiCtrl : IDisposable
    {
        private const int ClearPrintBufferCode = '1' + '1' * 256;
        private const int ReconciliationCode = '0' + '1' * 256;
        private bool _open;

        // OnError, OnLocalMode, OnStdRsp and OnTLDReceived are not raised by a day-end settlement.
#pragma warning disable 67
        public event DisplayTextEventHandler OnDisplayText;
        public event BaxiErrorEventHandler OnError;
        public event LocalModeEventHandler OnLocalMode;
        public event TerminalReadyEventHandler OnTerminalReady;
        public event PrintTextEventHandler OnPrintText;
        public event StdRspReceivedHandler OnStdRsp;
        public event TLDReceivedHandler OnTLDReceived;
#pragma warning restore 67

        public int MethodRejectCode { get; private set; }
        public string MethodRejectInfo { get; private set; }

        /// <summary>
        /// Returns 1 and then reports ready; 0, with the reject code and text, when Baxi.ini is
        /// missing from the program's start folder.
        /// </summary>
        public int Open()
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Baxi.ini");
            if (!File.Exists(ini))
            {
                MethodRejectCode = 7;
                MethodRejectInfo = "Baxi.ini not found: " + ini;
                return 0;
            }
            _open = true;
            Answer(() => Raise(OnTerminalReady, new TerminalReadyEventArgs()));
            return 1;
        }

        /// <summary>
        /// Returns 0 when the command is taken; the terminal answers later.
        /// </summary>
        public int Administration(AdministrationArgs args)
        {
            if (args.AdminCode != ClearPrintBufferCode && args.AdminCode != ReconciliationCode)
            {
                MethodRejectCode = 2;
                MethodRejectInfo = "Unknown admin code " + args.AdminCode;
                return 1;
            }
            Answer(() =>
            {
                if (args.AdminCode == ReconciliationCode)
                {
                    Raise(OnDisplayText, new DisplayTextEventArgs { DisplayText = "AVSTÄMNING PÅGÅR" });
                    // A settlement takes a while on a real terminal, as the host is contacted.
                    Thread.Sleep(1500);
                    Raise(OnPrintText, new PrintTextEventArgs { PrintText = Report(args.OperatorID) });
                }
                Raise(OnTerminalReady, new TerminalReadyEventArgs());
            });
            return 0;
        }

        public void Close()
        {
            _open = false;
        }

        public void Dispose()
        {
            Close();
        }

        private static string Report(string operatorId)
        {
            return "AVSTÄMNING" + Environment.NewLine +
                "Operatör: " + operatorId + Environment.NewLine +
                "Tid: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + Environment.NewLine +
                "Avstämning OK";
        }

        private void Raise(Delegate handler, EventArgs args)
        {
            if (_open && handler != null)
            {
                handler.DynamicInvoke(this, args);
            }
        }

        private static void Answer(Action answer)
        {
            new Thread(() => answer()) { IsBackground = true }.Start();
        }
    }
}
