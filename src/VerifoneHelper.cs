/*
 * Runs an end-of-day settlement on a Verifone terminal through the PAYPOINTAPILib paypoint
 * component. PerformReconciliation disables the form's Start button and starts an administrative
 * request, then returns without waiting. The outcome arrives later through the OnStatus and
 * OnReturn handlers, which use the form's Invoke to run their work on the form's thread. Status
 * updates append the terminal's display text. The return handler reads the receipt buffer, prints
 * the receipt and reports success when the buffer is non-empty, and in every case enables Start
 * again and closes the terminal.
 */
using System;
using System.Globalization;

namespace DagsAvslut
{
    partial class VerifoneHelper
    {
        private PAYPOINTAPILib.paypoint _terminal = null;
        private CultureInfo _currentUICultureInfo;
        private ReconciliationForm _mainForm;

        /// <summary>
        /// Filled from the terminal's printNormal buffer when the request returns; cleared at the
        /// start of each reconciliation.
        /// </summary>
        private string _receipt = "";

        /// <summary>
        /// Returns as soon as the request is started. Start stays disabled until TreatOnReturn or
        /// an error path enables it again.
        /// </summary>
        internal void PerformReconciliation(ReconciliationForm form, string customerID)
        {
            _mainForm = form;
            _receipt = "";
            if (OpenTerminal())
            {
                // Start stays disabled until the terminal returns, or until the request fails to
                // start.
                _mainForm.EnableButtonStart(false);
                CheckCulture();

                try
                {
                    // A null or empty customerID sends no multi-bax number. Any other value is
                    // passed exactly as given, without trimming or splitting.
                    if (!String.IsNullOrEmpty(customerID))
                    {
                        _terminal.setMultiBaxNumber(customerID);
                    }

                    // A return value of 0 means the request was started and a later OnReturn will
                    // finish the settlement.
                    int val = _terminal.startAdmin(12592);
                    // A non-zero return means the request was never started, so no OnReturn is
                    // expected: the terminal is closed and Start enabled again here.
                    if (val != 0)
                    {
                        DialogService.ShowError("Error calling startTransaction: " + GetErrorText(val));
                        CloseTerminal();
                        _mainForm.EnableButtonStart(true);
                    }
                }
                catch (Exception ex)
                {
                    // An exception gets the same recovery as a failed start: the terminal is
                    // closed and Start is enabled again.
                    DialogService.ShowError("Ett fel inträffade vid dagsavslut för Verifone: " + ex.Message);
                    CloseTerminal();
                    _mainForm.EnableButtonStart(true);
                }
            }
        }

        /// <summary>
        /// The delegate signatures match TreatOnReturn and TreatOnStatus so the handlers can be
        /// passed to the form's Invoke.
        /// </summary>
        private delegate void onReturnDelegate();

        private delegate void onStatusDelegate(short statusType);

        /// <summary>
        /// Enables Start first, then clears the status lines so the receipt replaces the terminal
        /// display text. It then shows the success message and prints the receipt.
        /// </summary>
        private void HandleSettleResponse()
        {
            _mainForm.EnableButtonStart(true);
            _mainForm.richTextBox1.Clear();
            _mainForm.Print(_receipt, true);
            DialogService.ShowInformation("Dagsavslut för Verifone lyckades!");
            _mainForm.PrintReceipt();
        }

        private void CheckCulture()
        {
            if (_currentUICultureInfo != CultureInfo.CurrentUICulture)
            {
                _currentUICultureInfo = CultureInfo.CurrentUICulture;
            }
        }

        /// <summary>
        /// Translates non-zero startAdmin return codes. Unlisted codes fall to a generic line, e.g.
        /// 131 gives "Error 131 occured.".
        /// </summary>
        private string GetErrorText(int code)
        {
            switch (code)
            {
                case 100:
                    return "100: Com port not found";
                case 101:
                    return "101: Error during open of com port";
                case 102:
                    return "102: Error during setup of com port";
                case 103:
                    return "103: Error during setting up config parameters";
                case 104:
                    return "104: Error during setting config parameters";
                case 105:
                    return "105: Error during setting event mask to be monitored by communication device";
                case 106:
                    return "106: Startup of communication thread failed";
                case 107:
                    return "107: Com port not initialised";
                case 108:
                    return "108: Illegal application version (must be 6 characters)";
                case 109:
                    return "109: Com port initialised before";
                case 110:
                    return "110: Close called when in bank mode";
                case 111:
                    return "111: Illegal transaction type";
                case 112:
                    return "112: Illegal mode value";
                case 113:
                    return "113: Illegal amount";
                case 114:
                    return "114: Trying to start new transaction in bank mode";
                case 115:
                    return "115: Illegal administration code";
                case 116:
                    return "116: Cancel called before for this transaction";
                case 117:
                    return "117: No response received on previous request";
                case 118:
                    return "118: Illegal com port";
                case 119:
                    return "119: Protocol is not running";
                case 120:
                    return "120: Error during sending of data";
                case 121:
                    return "121: Error during receiving of data";
                case 122:
                    return "122: Error during reading of data";
                case 123:
                    return "123: Communication with payment terminal is lost";
                case 124:
                    return "124: Timeout waiting for ACK from payment terminal";
                case 125:
                    return "125: NACK received from terminal, maximum number of retries reached";
                case 126:
                    return "126: General error";
                case 127:
                    return "127: Communication error (f.ex. parity error, framing error etc.)";
                case 128:
                    return "128: Cancel called when not in bank mode";
                case 129:
                    return "129: Error starting Ethernet protocol thread";
                case 130:
                    return "130: Ethernet protocol not running";
                case 144:
                    return "144: For communication via ECR: an IP connection is open in the component (i.e. the terminal is communicating with host), so the terminal is not ready for a new transaction.";
                case 147:
                    return "147: Illegal IP address (wrong format) provided";
                case 150:
                    return "150: The characters in the additional transaction data are not in the legal range";
                case 151:
                    return "151: Data for delete authorisation is not set";
                case 152:
                    return "152: Error in manual card data";
                case 153:
                    return "153: Input parameter has illegal format";
                case 155:
                    return "155: Search for USB connected terminal failed";
                case 156:
                    return "156: Function fails because component is open (i.e.  function has been called) open";
                case 157:
                    return "157: Protocol not supported";
                case 158:
                    return "158: No tokens in LocalModeData";
                case 159:
                    return "159: Token not found";
                case 160:
                    return "160: Error setting communication timeouts";
                default:
                    return "Error " + code + " occured.";
            }
        }

        //Receive messages from terminal and post them to the calling form
        /// <summary>
        /// Message treatment
        /// </summary>
        /// <param name="statusType"></param>
        private void PointIntegrationModule_OnStatus(short statusType)
        {
            // Invoke runs TreatOnStatus on the form's thread, so the form's controls are only
            // touched from that thread.
            onStatusDelegate DelegatedProc = new onStatusDelegate(TreatOnStatus);
            _mainForm.Invoke(DelegatedProc, statusType);
        }

        //Receive end transaction from terminal and post them to the calling form
        /// <summary>
        /// End treatment
        /// </summary>
        private void PointIntegrationModule_OnReturn()
        {
            onReturnDelegate DelegatedProc = new onReturnDelegate(TreatOnReturn);
            _mainForm.Invoke(DelegatedProc);
        }

        private void TreatOnStatus(short statusType)
        {
            // Only status type 1 appends the terminal's display text, with no separator added;
            // every other status type is ignored.
            if (statusType == 1)
            {
                _mainForm.richTextBox1.AppendText(_terminal.display);
            }
        }

        private void TreatOnReturn()
        {
            // The normal print buffer holds the settlement receipt; an empty value is treated as
            // no settlement result, so no success message is shown and Start is enabled again.
            _receipt = _terminal.printNormal;
            if (!String.IsNullOrEmpty(_receipt))
            {
                HandleSettleResponse();
            }
            else
            {
                _mainForm.EnableButtonStart(true);
            }

            //Close the dll
            CloseTerminal();
        }
    }
}
