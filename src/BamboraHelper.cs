/*
 * Runs an end-of-day settlement on a Bambora card terminal through the Connect2T library, and can
 * also fetch the terminal's sales locations. Each entry point opens a new Connection, sends one
 * request, then blocks on an AutoResetEvent until RequestCallback sets it from the library's
 * callback. RequestCallback stores the settle result, the receipt text and the sales locations in
 * fields that the waiting method reads once the wait ends, so each event must exist before its
 * request is sent. CloseTerminal then disposes the connection and both events. A successful
 * settlement prints the stored receipt on the ReconciliationForm.
 */
using Bambora.Connect2T;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace DagsAvslut
{
    /// <summary>
    /// State for one terminal session lives in instance fields that the calling thread and the
    /// library callbacks both touch, and each entry point resets it, so an instance handles one
    /// session at a time.
    /// </summary>
    class BamboraHelper
    {
        #region variables
        private Connection _terminal = null;
        /// <summary>
        /// Set by RequestCallback when the end-of-transaction dialog arrives; Settle waits on it
        /// for up to five minutes.
        /// </summary>
        private AutoResetEvent _callbackSettleReady;
        /// <summary>
        /// Set by RequestCallback when the sales location list arrives; GetSalesLocations waits on
        /// it for up to ten seconds.
        /// </summary>
        private AutoResetEvent _callbackSalesLocations;
        private CultureInfo _currentUICultureInfo;
        /// <summary>
        /// SendRequest resets this to Unknown and a SettleResponse overwrites it, so Approved only
        /// ever sees a result from the current request.
        /// </summary>
        private TransactionResult _transactionResult;
        /// <summary>
        /// Set by VerifyResult when any incoming message has a non-zero Result, and cleared by
        /// OpenTerminal; a single bad message makes Settle fail even if the result was Approved.
        /// </summary>
        private bool _terminalError;

        private List<StringMap> _salesLocations = null;
        private bool _runMaintenance;
        private ReconciliationForm _mainForm;

        /// <summary>
        /// Filled by HandleReceiptResponse and printed by HandleSettleResponse; it is cleared at
        /// the start of each reconciliation so an old receipt is never printed.
        /// </summary>
        private string _receipt = "";

        #endregion

        /// <summary>
        /// Runs the settlement on the calling thread, which blocks for up to five minutes plus the
        /// two-second close delay, then shows one dialog with the outcome; exceptions from Settle
        /// are shown as an error dialog and are not rethrown.
        /// </summary>
        internal void PerformReconciliation(ReconciliationForm form, string customerID)
        {
            _mainForm = form;
            _receipt = "";

            try
            {
                if (Settle(customerID))
                {
                    DialogService.ShowInformation("Dagsavslut för Bambora lyckades!");
                }
                else
                {
                    DialogService.ShowError("Dagsavslut för Bambora har avslutats med fel.");
                }
            }
            catch (Exception ex)
            {
                DialogService.ShowError("Ett fel inträffade vid dagsavslut för Bambora: " + ex.Message);
            }
        }

        #region Settlement
        /// <summary>
        /// Settlement transaction
        /// </summary>
        private bool Settle(string customerID)
        {
            // Stays false unless the connection opens, the end dialog arrives in time, no terminal
            // error was flagged and the result is Approved.
            bool requestSucceeded = false;
            if (OpenTerminal())
            {
                CheckCulture();

                // The maintenance message form is shown only for the length of the wait and is
                // closed whether or not the wait timed out.
                frmMessageMaintenance frmMaintenance = new frmMessageMaintenance();
                frmMaintenance.Show();

                SettleRequest request = new SettleRequest();
                request.SendReceipt = true;
                request.ExtraSettleInformation = true;
                request.EnableExternalNetworking = true;
                request.EnableDialog = '1';
                // In simple mode no SalesLocationID is sent. Otherwise the first word of
                // customerID is used, e.g. "12 Shop" gives "12".
                if (!Properties.Settings.Default.IsSimple)
                {
                    request.SalesLocationID = CustomerIDFromString(customerID);
                }

                // The event is created before the request is sent, so a fast DialogRequest
                // callback finds a live event to set.
                _callbackSettleReady = new AutoResetEvent(false);
                SendRequest(request);

                // Waits at most five minutes; if the end-of-transaction dialog never arrives, the
                // settlement counts as failed.
                if (_callbackSettleReady.WaitOne(300000))
                {
                    // _terminalError may have been set by any message in this session, for example
                    // a receipt request with a non-zero Result, and it cancels an otherwise
                    // approved settlement.
                    if (!_terminalError)
                    {
                        if (Approved())
                        {
                            HandleSettleResponse();
                            requestSucceeded = true;
                        }
                    }
                }
                frmMaintenance.Close();
            }
            // This runs even when OpenTerminal failed; CloseTerminal skips any field that is null.
            CloseTerminal();
            return requestSucceeded;
        }

        #endregion

        #region Connection

        /// <summary>
        /// A value that parses as an integer is used as a serial port number at 115200 baud, e.g.
        /// "3" gives ComPort 3. Any other value, such as a host name, is used as an Ethernet host
        /// on TCP port 1337. A null argument falls back to the BamboraIPAddressOrComPort setting.
        /// </summary>
        private TerminalConfig GetTerminalConfig(string ipAddressOrComPort)
        {
            TerminalConfig config = new TerminalConfig();
            int comPort;
            if (ipAddressOrComPort == null)
            {
                ipAddressOrComPort = Properties.Settings.Default.BamboraIPAddressOrComPort;
            }

            if (Int32.TryParse(ipAddressOrComPort, out comPort))
            {
                config.CommunicationType = CommunicationType.Com;
                config.ComPort = comPort;
                config.Baudrate = 115200;
            }
            else
            {
                config.CommunicationType = CommunicationType.Ethernet;
                config.Ip = ipAddressOrComPort;
                config.Port = 1337;
            }

            return config;
        }

        /// <summary>
        /// Open the connection to the terminal given by the ipadress in settings
        /// </summary>
        private bool OpenTerminal(string ipAddressOrComPort = null, bool showErrorMessages = true)
        {
            // Flags and the last sales locations are reset per connection because callbacks from
            // an earlier session would otherwise leave them set.
            _terminalError = false;
            _runMaintenance = false;
            _salesLocations = null;

            TerminalConfig config = GetTerminalConfig(ipAddressOrComPort);
            string connectionSetup;

            // Only the construction and the log settings are guarded. On failure the message names
            // the endpoint that was tried, is skipped when showErrorMessages is false (as
            // GetSalesLocations passes), and the method returns false.
            try
            {
                if (config.CommunicationType == CommunicationType.Ethernet)
                {
                    // All three callbacks are registered here; every message from the terminal
                    // arrives through one of them.
                    _terminal = new Connection(config.Ip, config.Port, RequestCallback, ErrorCallback, NetworkInformationCallback);
                }
                else
                {
                    _terminal = new Connection(config.ComPort, config.Baudrate, RequestCallback, ErrorCallback, NetworkInformationCallback);
                }

                _terminal.LogPrefix = "Bambora_Dagsavslut_";
                _terminal.LogPath = @"C:\OpusLogFiles";
            }
            catch (Exception ex)
            {
                if (config.CommunicationType == CommunicationType.Com)
                {
                    connectionSetup = "COM port " + config.ComPort + ", baudrate " + config.Baudrate;
                }
                else
                {
                    connectionSetup = "IP " + config.Ip + ", port " + config.Port;
                }

                if (showErrorMessages)
                {
                    DialogService.ShowError("Failed to initialize Bambora.Connect2T." + Environment.NewLine +
                        "Terminal is connected at " + connectionSetup + Environment.NewLine +
                        ex.Message);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Delegate of RequestCallback
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void RequestCallback(object source, MessageReceivedArgs e)
        {
            // Each message first goes through VerifyResult, which may set _terminalError and show
            // a dialog. It is then dispatched on its type name, and unknown types are ignored.
            Response response = e.GetData();

            VerifyResult(response);

            System.Console.WriteLine("RequestCallback typ: " + response.GetMessageType.ToString());

            switch (response.GetMessageType)
            {
                case "SettleResponse":
                    // A SettleResponse does not wake Settle, which only wakes on the
                    // end-of-transaction dialog, so the result recorded here counts only if it
                    // arrives before that dialog.
                    _runMaintenance = response.MaintenanceStatus > 0;
                    _transactionResult = GetTransactionResult(response.TransactionResult);
                    break;

                case "GetSalesLocationsResponse":
                    _salesLocations = response.SalesLocations;
                    _callbackSalesLocations.Set();
                    break;

                // Each receipt request replaces _receipt, so after several receipts the last one
                // is the one printed.
                case "ReceiptRequest":
                    HandleReceiptResponse(response);
                    break;

                case "DialogRequest":
                    if (EndOfTransactionReceived(response))
                    {
                        _callbackSettleReady.Set();
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Values 0 to 3 are cast straight to the enum. Null or any other value becomes Unknown,
        /// e.g. 5 gives Unknown.
        /// </summary>
        private TransactionResult GetTransactionResult(int? result)
        {
            if (result == null || result.Value < 0 || result.Value > 3)
            {
                return TransactionResult.Unknown;
            }
            else
            {
                return (TransactionResult)result.Value;
            }
        }

        private void HandleSettleResponse()
        {
            // Prints whatever receipt was captured; this is an empty string if no ReceiptRequest
            // arrived during the session.
            _mainForm.Print(_receipt, true);
        }

        /// <summary>
        /// Reads an amount in hundredths, e.g. "12345" gives 123.45. Blank input, or input that
        /// fails to parse, gives 0.
        /// </summary>
        private decimal GetAmount(string strAmount)
        {
            if (String.IsNullOrWhiteSpace(strAmount))
            {
                return 0M;
            }

            var value = 0;
            Int32.TryParse(strAmount, out value);
            return Math.Round(value / 100M, 2);
        }

        private int GetCount(string strCount)
        {
            var value = 0;
            // If parsing fails, TryParse sets value to 0, so bad input gives a count of 0.
            Int32.TryParse(strCount, out value);
            return value;
        }

        /// <summary>
        /// Returns the name of the CurrencyCode member whose numeric value equals the parsed code.
        /// A zero, negative, unparsable or unmatched code gives "CUR".
        /// </summary>
        private string GetCurrency(string currencyCode)
        {
            var value = 0;
            Int32.TryParse(currencyCode, out value);

            if (value > 0)
            {
                var currencyCodes = Enum.GetValues(typeof(CurrencyCode));
                foreach (CurrencyCode code in currencyCodes)
                {
                    if ((int)code == value)
                    {
                        return code.ToString();
                    }
                }
            }

            return "CUR";
        }

        /// <summary>
        /// Expects at least twelve digits in YYMMDDhhmmss order, with the year taken as 2000 plus
        /// the first two digits, so 07 gives 2007. The seconds are parsed but dropped by the output
        /// format. Shorter or non-numeric input throws.
        /// </summary>
        private string GetFormattedDate(string timestamp)
        {
            var year = 2000 + int.Parse(timestamp.Substring(0, 2));
            var month = int.Parse(timestamp.Substring(2, 2));
            var day = int.Parse(timestamp.Substring(4, 2));
            var hour = int.Parse(timestamp.Substring(6, 2));
            var minute = int.Parse(timestamp.Substring(8, 2));
            var second = int.Parse(timestamp.Substring(10, 2));

            var dateTime = new DateTime(year, month, day, hour, minute, second);
            return dateTime.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Delegate of ErrorCallback
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void ErrorCallback(object source, MessageReceivedArgs e)
        {
            DisplayCallback(e);
        }

        /// <summary>
        /// Delegate of NetworkInformationCallback
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void NetworkInformationCallback(object source, MessageReceivedArgs e)
        {
            DisplayCallback(e);
        }

        private void DisplayCallback(MessageReceivedArgs e)
        {
            Response response = e.GetData();
            string str;

            // An error dialog is shown for a non-zero Result; zero (success) and null are
            // ignored.
            if (response.Result.GetValueOrDefault() != 0)
            {
                // Shows the raw message info and result code. Unlike VerifyResult, it looks up no
                // error text and does not set _terminalError.
                str = "MessageInfo: " + e.GetMessageInfo() + "\nResult = " + response.Result + "\n";
                DialogService.ShowError(str);
            }
        }

        /// <summary>
        /// Check if the CurrentUICulture has chenged
        /// </summary>
        private void CheckCulture()
        {
            if (_currentUICultureInfo != CultureInfo.CurrentUICulture)
            {
                _currentUICultureInfo = CultureInfo.CurrentUICulture;
            }
        }

        /// <summary>
        /// Sends a request to the terminal
        /// </summary>
        private void SendRequest(Transaction request)
        {
            // Resetting the result before sending keeps an Approved value from an earlier request
            // from being counted for this one.
            _transactionResult = TransactionResult.Unknown;
            _terminal.SendRequest(request);
        }

        private bool Approved()
        {
            return _transactionResult == TransactionResult.Approved;
        }

        /// <summary>
        /// Close the connection to terminal
        /// </summary>
        private void CloseTerminal()
        {
            // Always blocks the caller for two seconds, even when no connection was opened.
            Thread.Sleep(2000);

            // The connection is disposed whether or not it still reports as connected.
            if (_terminal != null)
            {
                _terminal.Dispose();
                _terminal = null;
            }

            // The events are disposed and set to null so the next session creates fresh ones and a
            // second call skips them.
            if (_callbackSettleReady != null)
            {
                _callbackSettleReady.Dispose();
                _callbackSettleReady = null;
            }

            if (_callbackSalesLocations != null)
            {
                _callbackSalesLocations.Dispose();
                _callbackSalesLocations = null;
            }

        }

        #endregion

        #region Error handling


        /// <summary>
        /// A null or zero Result counts as success. Any other value sets _terminalError and shows
        /// the code with its text, e.g. 218 shows "Terminal message: 218" followed by "218 –
        /// terminal busy".
        /// </summary>
        private bool VerifyResult(Response response)
        {
            if (!response.Result.HasValue || response.Result.GetValueOrDefault() == 0)
            {
                return true;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Terminal message: " + response.Result);
                sb.Append(GetErrorText(response.Result));

                _terminalError = true;
                DialogService.ShowError(sb.ToString());
                return false;
            }
        }

        /// <summary>
        /// Codes not listed fall to a generic line, e.g. 999 gives "Error 999 occured."; a null
        /// code concatenates as empty text.
        /// </summary>
        private string GetErrorText(int? code)
        {
            switch (code)
            {
                case 0:
                    return "0 - successful";
                case 100:
                    return "100 - general (unspecified) error";
                case 101:
                    return "101 - service not responding";
                case 102:
                    return "102 - service timeout";
                case 103:
                    return "103 - broken message";
                case 104:
                    return "104 - illegal field";
                case 105:
                    return "105 - missing field";
                case 106:
                    return "106 - field format error ";
                case 107:
                    return "107 - unsupported protocol version (for 2.2 and later)";
                case 108:
                    return "108 - no printer";
                case 200:
                    return "200 - cancelled";
                case 201:
                    return "201 - parameter update error";
                case 202:
                    return "202 – software update error";
                case 203:
                    return "203 – software update will reboot";
                case 204:
                    return "204 – settlement required";
                case 205:
                    return "205 – password error";
                case 206:
                    return "206 – failed to get transaction";
                case 207:
                    return "207 – parameters invalid";
                case 208:
                    return "208 – general configuration error";
                case 209:
                    return "209 – no communication";
                case 210:
                    return "210 – card not read (READ CARD command)";
                case 211:
                    return "211 – card not allowed (READ CARD command)";
                case 212:
                    return "212 – token already acquired";
                case 213:
                    return "213 – token already released";
                case 214:
                    return "214 – token limit reached";
                case 215:
                    return "215 – acquired tokens exist, please finalize or release.";
                case 216:
                    return "216 – token locked";
                case 217:
                    return "217 – amount too high";
                case 218:
                    return "218 – terminal busy";
                case 219:
                    return "219 – terminal blocked ";
                case 220:
                    return "220 – printer out of paper";
                case 300:
                    return "300 – network error";
                case 301:
                    return "301 – network timeout";
                case (int)ErrorCodes.NoResponse:
                    return "No response from terminal during initilization.";
                default:
                    return "Error " + code + " occured.";
            }
        }
        #endregion

        /// <summary>
        /// Returns null when the connection cannot be opened, with errors not shown. It returns an
        /// empty list when no response arrives within ten seconds, and otherwise the list the
        /// terminal sent.
        /// </summary>
        public List<StringMap> GetSalesLocations(string ipAddressOrComPort)
        {
            List<StringMap> shopList = new List<StringMap>();
            if (OpenTerminal(ipAddressOrComPort, false))
            {
                CheckCulture();

                GetSalesLocationsRequest request = new GetSalesLocationsRequest();
                _callbackSalesLocations = new AutoResetEvent(false);
                SendRequest(request);

                // The timeout result is not checked; whether _salesLocations was filled decides
                // the outcome.
                _callbackSalesLocations.WaitOne(10000);
                if (_salesLocations != null)
                {
                    shopList = _salesLocations;
                }
            }
            else
            {
                shopList = null;
            }

            CloseTerminal();
            return shopList;

        }

        /// <summary>
        /// Returns the text before the first space in the untrimmed value, or the trimmed value
        /// when no space appears after the first character. E.g. "12 Shop" gives "12", while " 12"
        /// has its space at index 0 and gives the trimmed "12".
        /// </summary>
        private string CustomerIDFromString(string value)
        {
            var customerID = value.Trim();
            if (value.IndexOf(" ") > 0)
            {
                customerID = value.Substring(0, value.IndexOf(" "));
            }

            return customerID;
        }

        /// <summary>
        /// Scans the response's public properties by reflection and stores the first non-null
        /// ReceiptData after formatting. If there is none, _receipt is left unchanged.
        /// </summary>
        private void HandleReceiptResponse(Response response)
        {
            var propertyInfos = response.GetType().GetProperties();

            foreach (var propertyInfo in propertyInfos)
            {
                var value = propertyInfo.GetValue(response, null);
                if (value != null)
                {


                    if (propertyInfo.Name == "ReceiptData")
                    {
                        _receipt = FormatReceipt((String)value);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// ESC q becomes a line of underscores and ESC B becomes a space. Any other ESC is removed
        /// together with the character after it. E.g. ESC, 'a', 'X' gives "X": the ESC sets the
        /// counter to 2 and decrements it to 1, 'a' takes it to 0, and 'X' is kept.
        /// </summary>
        private string FormatReceipt(string receipt)
        {
            char ESC = (char)27;
            receipt = receipt.Replace(ESC + "q", "_____________________________");
            receipt = receipt.Replace(ESC + "B", " ");

            var printString = "";
            var skipCount = 0;
            foreach (var c in receipt)
            {
                if (c == ESC)
                {
                    skipCount = 2;
                }

                if (skipCount == 0)
                {
                    printString += c;
                }
                else
                {
                    skipCount--;
                }
            }

            return printString;
        }

        /// <summary>
        /// Reads DialogId and DialogType by reflection, so it accepts any Transaction that exposes
        /// them. Both must match for a true result, and Equals with an int literal is true only for
        /// a boxed int of that value.
        /// </summary>
        private bool EndOfTransactionReceived(Transaction transaction)
        {
            bool dialogIdMatches = false;
            bool dialogTypeMatches = false;
            var propertyInfos = transaction.GetType().GetProperties();

            foreach (var propertyInfo in propertyInfos)
            {
                var value = propertyInfo.GetValue(transaction, null);
                if (value != null)
                {
                    if (propertyInfo.Name == "DialogId")
                    {
                        if (value.Equals(139))
                        {
                            dialogIdMatches = true;
                        }
                    }
                    if (propertyInfo.Name == "DialogType")
                    {
                        if (value.Equals(8))
                        {
                            dialogTypeMatches = true;
                        }
                    }
                }
            }
            return dialogIdMatches && dialogTypeMatches;
        }
    }
}
