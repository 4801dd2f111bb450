/*
 * Runs a card terminal's day-end reconciliation from a WinForms window and takes one of three
 * paths, chosen by the saved TerminalType setting. On the BAXI path a BaxiCtrl is opened, and each
 * OnTerminalReady callback moves a small state machine kept in _operation: after Open the print
 * buffer is cleared, then the reconciliation command is sent, and at the end the terminal is
 * closed and printing is offered. Print is the shared output: every message goes to debug output,
 * and messages flagged for the console also go to the text box, a per-run temp file and
 * _printoutText, which printDocument1 pages out. InProgress locks the start controls while a BAXI
 * run is active, and closing the window checks it.
 */
using BBS.BAXI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;



namespace DagsAvslut
{
    public partial class ReconciliationForm : Form
    {
        private bool _inProgress;
        /// <summary>
        /// The BAXI control for the current run, or null when none is open; CloseTerminal sets it
        /// back to null.
        /// </summary>
        private BaxiCtrl _terminal;
        /// <summary>
        /// Holds the arguments of the latest OnLocalMode callback.
        /// </summary>
        private LocalModeEventArgs _lastResult;
        /// <summary>
        /// Four-digit operator id sent with every Administration command;
        /// nudMerchantNo_ValueChanged rebuilds it, e.g. 7 becomes "0007".
        /// </summary>
        private string _operatorId = "0000";
        /// <summary>
        /// Step that the next OnTerminalReady callback confirms; each command sets it before it is
        /// sent.
        /// </summary>
        private AttemptedOperation _operation;
        /// <summary>
        /// Temp log file of the current run; it must be set before any console-flagged Print,
        /// because WriteToFile appends to it.
        /// </summary>
        private string _printoutFileName;
        /// <summary>
        /// Report text built up by AddToPrintout; it is cleared at each start and used up page by
        /// page by printDocument1_PrintPage.
        /// </summary>
        private string _printoutText = "Some text to print.";

        public string OperatorId
        { get { return _operatorId; } }

        public ReconciliationForm()
        {
            InitializeComponent();
            UpdateSettings();
            // Adds the product version to the window title set by the designer.
            Text = this.Text + " " + System.Windows.Forms.Application.ProductVersion;
        }

        /// <summary>
        /// When UpgradeRequired is true, Upgrade copies in settings saved by an earlier application
        /// version; the flag is then cleared and saved, so this happens only once.
        /// </summary>
        private void UpdateSettings()
        {
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// The setter updates the controls only on a real change; while true, the start button and
        /// merchant number are disabled.
        /// </summary>
        public bool InProgress
        {
            get { return _inProgress; }

            private set
            {
                if (_inProgress != value)
                {
                    _inProgress = value;
                    buttonStart.Enabled = !_inProgress;
                    nudMerchantNo.Enabled = !_inProgress;
                }


            }

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // During a run, any answer other than Yes cancels the close and leaves the terminal
            // open.
            if (InProgress)
            {
                var result = DialogService.ShowQuestion(Properties.Resources.ReconciliationForm_ClosingMessage);

                if (result != System.Windows.Forms.DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }


            // Closes the terminal first, so no callback reaches a form that is closing.
            CloseTerminal();

            base.OnClosing(e);
        }

        /// <summary>
        /// Resets the output, picks a fresh log file, logs a start line and dispatches by terminal
        /// type. For BAXI the dispatch returns right after Open, so the old cursor comes back while
        /// the rest of the run still arrives through terminal events.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {

            // Initializing Cursor
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _printoutText = String.Empty;

            // Clear RichTextBox1.
            richTextBox1.Clear();

            var printoutDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            // Log files go into a subfolder of the user's temp folder, which is created if it is
            // missing.
            string printDirectory = Path.Combine(System.IO.Path.GetTempPath(), "Opus Dagsavslut");

            if (!Directory.Exists(printDirectory))
            {
                Directory.CreateDirectory(printDirectory);
            }

            int fileIndex = 0;

            

            // Finds the first unused index for today: if files _0 and _1 exist, fileIndex ends at
            // 2.
            while(File.Exists(GetOutputFilePath(printDirectory, System.DateTime.Now, fileIndex)))
            {
                fileIndex++;
            }

            _printoutFileName = GetOutputFilePath(printDirectory, System.DateTime.Now, fileIndex);

            // Nets and Bambora are checked explicitly; any other value takes the Verifone path.
            var terminalType = (TerminalType)Properties.Settings.Default.TerminalType;

            // Flagged false, so the start line goes only to debug output, not to the text box or
            // the file.
            Print(string.Format("Startar dagsavslut för " + terminalType.ToString() + ". Startat den {0}", printoutDate), false);

            if(terminalType == TerminalType.Nets)
            {
                PerformBaxiReconciliation();
            }
            else if(terminalType == TerminalType.Bambora)
            {
                PerformBamboraReconciliation();
            }
            else
            {
                PerformVerifoneReconciliation();
            }

            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Uses only the date part, so runs on the same day differ only by index, e.g. index 2
        /// gives a name ending "_2.txt".
        /// </summary>
        private string GetOutputFilePath(string directory, DateTime printoutDate, int fileIndex)
        {

            var date = printoutDate.ToString("yyyy-MM-dd");

            string fileName = "Opus dagsavslut " + date + "_" + fileIndex +".txt";

            return Path.Combine(directory, fileName);
        }


        /// <summary>
        /// Handlers are registered before Open so that the first callbacks reach the form. This
        /// code treats a return of 0 from Open as failure; any other value counts as started, and
        /// the rest of the chain is driven by OnTerminalReady.
        /// </summary>
        private void PerformBaxiReconciliation()
        {
            InProgress = true;
            _terminal = new BBS.BAXI.BaxiCtrl();
            RegisterEventHandlers(_terminal);

            Int32 retVal = _terminal.Open();
            
            Print("Return code from Open(): " + retVal, false);
            if (retVal == 0)
            {
                Print("Det gick inte att öppna betalterminalen. Kontrollera att inget annat program använder terminalen, samt att rätt Baxi.ini finns tillgänglig i programmets startmapp", true);
                // Reject details are read before CloseTerminal sets _terminal to null.
                Print("Method reject code: " + _terminal.MethodRejectCode, true);
                Print("Method reject info: " + _terminal.MethodRejectInfo, true);
                CloseTerminal();
                InProgress = false;
            }
        }

        /// <summary>
        /// Subscribes all seven terminal events; UnRegisterEventHandlers must list the same ones.
        /// </summary>
        private void RegisterEventHandlers(BBS.BAXI.BaxiCtrl terminal)
        {
            terminal.OnDisplayText += new BBS.BAXI.DisplayTextEventHandler(this.terminal_OnDisplayText);
            terminal.OnError += new BBS.BAXI.BaxiErrorEventHandler(this.terminal_OnError);
            terminal.OnLocalMode += new BBS.BAXI.LocalModeEventHandler(this.terminal_OnLocalMode);
            terminal.OnTerminalReady += new BBS.BAXI.TerminalReadyEventHandler(this.terminal_OnTerminalReady);
            terminal.OnPrintText += terminal_OnPrintText;
            terminal.OnStdRsp += new StdRspReceivedHandler(terminal_OnStdRsp);
            terminal.OnTLDReceived += new TLDReceivedHandler(terminal_OnTLDReceived);
        }

        /// <summary>
        /// TLD and standard-response data go only to debug output.
        /// </summary>
        private void terminal_OnTLDReceived(object sender, TLDReceivedArgs args)
        {
            Print("TLD received: " + args.TldData, false);
        }

        private void terminal_OnStdRsp(object sender, StdRspReceivedArgs args)
        {
            Print("StdResponse received: " + args.Response, false);
        }

        /// <summary>
        /// Removing new delegate instances detaches the earlier ones, because delegates with the
        /// same target and method compare equal.
        /// </summary>
        private void UnRegisterEventHandlers(BBS.BAXI.BaxiCtrl terminal)
        {
            terminal.OnDisplayText -= new BBS.BAXI.DisplayTextEventHandler(this.terminal_OnDisplayText);
            terminal.OnError -= new BBS.BAXI.BaxiErrorEventHandler(this.terminal_OnError);
            terminal.OnLocalMode -= new BBS.BAXI.LocalModeEventHandler(this.terminal_OnLocalMode);
            terminal.OnTerminalReady -= new BBS.BAXI.TerminalReadyEventHandler(this.terminal_OnTerminalReady);
            terminal.OnPrintText -= terminal_OnPrintText;
            terminal.OnStdRsp -= new StdRspReceivedHandler(terminal_OnStdRsp);
            terminal.OnTLDReceived -= new TLDReceivedHandler(terminal_OnTLDReceived);
        }

        /// <summary>
        /// Text the terminal wants printed goes to the text box, the log file and the printout.
        /// </summary>
        private void terminal_OnPrintText(object sender, PrintTextEventArgs args)
        {
            Print(args.PrintText, true);
        }

        /// <summary>
        /// Advances the BAXI chain: Open leads to ClearPrintBuffer, which leads to Reconciliation,
        /// which finishes the run. A value of _operation that matches no case does nothing.
        /// </summary>
        private void terminal_OnTerminalReady(object sender, TerminalReadyEventArgs args)
        {
            Print("Terminal ready", false);
            switch (_operation)
            {
                case AttemptedOperation.Open:
                    {
                        Print("Betalterminalen har öppnats" + Environment.NewLine, true);
                        ClearPrintBuffer();
                        break;
                    }
                case AttemptedOperation.ClearPrintBuffer:
                    {
                        Print("SkrivarBufferten har rensats.", false);
                        PerformReconciliation();
                        break;
                    }
                case AttemptedOperation.Reconciliation:
                    {
                        Print("Dagsavslut har slutförts" + Environment.NewLine, true);
                        Print("Avslutat datum: " + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"), true);
                        OnReconciliationSuccessfuleEnded(EventArgs.Empty);
                        break;
                    }
            }
        }

        /// <summary>
        /// In simple mode UpdateViewForSimpleOrMulti clears the combo text, so an empty id is
        /// passed.
        /// </summary>
        private void PerformVerifoneReconciliation()
        {
            VerifoneHelper helper = new VerifoneHelper();

            helper.PerformReconciliation(this, cboMultiIDs.Text);
        }

        /// <summary>
        /// Use this method separately to update UI and perform operations.
        /// </summary>
        private void OnReconciliationSuccessfuleEnded(EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // This is a worker thread so delegate the task.
                this.Invoke(new MethodInvoker(delegate{ OnReconciliationSuccessfuleEnded(e); }) );
            }
            else
            {
                // This is the UI thread so perform the task.
                CloseTerminal();
                // Reset to Open so that the first TerminalReady of the next run takes the Open
                // case.
                _operation = AttemptedOperation.Open;
                // The print dialog is shown before InProgress is cleared, so the start controls
                // stay disabled while it is open.
                PrintReceipt();
                InProgress = false;
                
            }
        }

        /// <summary>
        /// Invokes a printdialog to print the receipt.
        /// </summary>
        public void PrintReceipt()
        {
            // Prints only when the user confirms, using the printer chosen in the dialog.
            DialogResult result = this.printDialog1.ShowDialog(this);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.printDocument1.DocumentName = "Receipt";
                this.printDocument1.PrinterSettings = this.printDialog1.PrinterSettings;
                this.printDocument1.Print();
            }
        }

        /// <summary>
        /// Does nothing when no terminal is open, so calls from several run endings and from
        /// OnClosing are harmless. Handlers are detached before Close so that no further callbacks
        /// arrive.
        /// </summary>
        private void CloseTerminal()
        {
            if (_terminal != null)
            {
                Print("Cleaning up", false);
                UnRegisterEventHandlers(_terminal);
                _terminal.Close();
                _terminal = null;
                Print("Betalterminalen har stängts.", true);
            }
        }

        private void PerformReconciliation()
        {
            if (this.InvokeRequired)
            {
                // This is a worker thread so delegate the task.
                this.Invoke(new MethodInvoker(PerformReconciliation));
            }
            else
            {
                // This is the UI thread so perform the task.
                _operation = AttemptedOperation.Reconciliation;
                // The code packs '0' in the low byte and '1' in the high byte: 48 + 49*256 =
                // 12592. Unlike Open, a return of 0 here counts as success.
                bool success = _terminal.Administration(new AdministrationArgs(Convert.ToInt32('0') + Convert.ToInt32('1') * 256, _operatorId)) == 0;
                if (success)
                {
                    Print("Reconciliation command sent", false);
                }
                else
                {
                    EndRejectedRun("Betalterminalen avvisade kommandot för dagsavslut.");
                }

            }
        }

        /// <summary>
        /// Prints a message to richTextBox1.
        /// </summary>
        public void Print(string message, bool printToConsole = false)
        {
            // Every message reaches debug output; with printToConsole false it goes nowhere else.
            System.Diagnostics.Debug.WriteLine(message);
            message = message + Environment.NewLine;

            if (printToConsole)
            {
                PrintToConsole(message);
                AddToPrintout(message);
            }
        }

        /// <summary>
        /// The message already ends in a newline, WriteLine adds another and a third is added to
        /// the text, e.g. "X" is stored as "X\r\n\r\n", which leaves a blank line after each entry.
        /// </summary>
        private void AddToPrintout(string message)
        {
            WriteToFile(message);
            _printoutText += message;
            _printoutText += Environment.NewLine;
        }

        private void WriteToFile(string text)
        {
            // Opens and closes the file for each message, creating it if it is absent.
            using (StreamWriter writer = File.AppendText(_printoutFileName))
            {
                writer.WriteLine(text);
            }
        }

        /// <summary>
        /// Signature used to send PrintToConsole back to the UI thread.
        /// </summary>
        private delegate void StringDelegate(String message);

        public void PrintToConsole(string message)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.richTextBox1.InvokeRequired)
            {

                StringDelegate d = new StringDelegate(PrintToConsole);
                // Invoke waits until the UI thread has appended the text.
                this.Invoke(d,  new object[] { message });
            }
            else
            {

                richTextBox1.AppendText(message);
            }
        }

        private void ClearPrintBuffer()
        {
            if (this.InvokeRequired)
            {
                // This is a worker thread so delegate the task.
                this.Invoke(new MethodInvoker(ClearPrintBuffer));
            }
            else
            {
                // This is the UI thread so perform the task.
                _operation = AttemptedOperation.ClearPrintBuffer;
                // Packs '1' in both bytes: 49 + 49*256 = 12593; a return of 0 counts as success.
                bool success = _terminal.Administration(new AdministrationArgs(Convert.ToInt32('1') + Convert.ToInt32('1') * 256, _operatorId)) == 0;
                if (success)
                {
                    Print("ClearPrintBuffer command sent", false);
                }
                else
                {
                    EndRejectedRun("Betalterminalen avvisade kommandot att rensa skrivarbufferten.");
                }
            }
        }

        /// <summary>
        /// A refused command gets no TerminalReady, so the run ends here: the reject is reported,
        /// the terminal closed and the chain begins at Open again on the next start.
        /// </summary>
        private void EndRejectedRun(string message)
        {
            Print(message, true);
            // Reject details must be read before CloseTerminal sets _terminal to null.
            Print("Method reject code: " + _terminal.MethodRejectCode, true);
            Print("Method reject info: " + _terminal.MethodRejectInfo, true);
            CloseTerminal();
            _operation = AttemptedOperation.Open;
            InProgress = false;
        }

        /// <summary>
        /// Keeps the result and logs it to debug output only.
        /// </summary>
        private void terminal_OnLocalMode(object sender, LocalModeEventArgs args)
        {
            _lastResult = args;

            Print("onlocalmode", false);
            PrintLocalModeResult(args);
        }

        private void terminal_OnError(object sender, BaxiErrorEventArgs args)
        {
            Print("Ett fel uppstod: " + args.ErrorString, true);
        }

        private void terminal_OnDisplayText(object sender, DisplayTextEventArgs e)
        {
            // An extra newline is added, so display text is followed by a blank line.
            Print(e.DisplayText + Environment.NewLine, true);
        }

        private void nudMerchantNo_ValueChanged(object sender, EventArgs e)
        {
            // The designer caps the value at 10, so ids run from "0000" to "0010".
            _operatorId = nudMerchantNo.Value.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
        }


        private void PrintLocalModeResult(LocalModeEventArgs args)
        {
            System.Diagnostics.Debug.WriteLine(String.Format("   Result: {0}\n", args.Result));
        }

        /// <summary>
        /// Measures how many characters fit within the margins, draws them, drops them from
        /// _printoutText and asks for another page while text remains. For example, 3000 characters
        /// with 1200 fitting leave 1800 for page two. After a full print, _printoutText is empty.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            
            int charactersOnPage = 0;
            int linesPerPage = 0;

            // Sets the value of charactersOnPage to the number of characters  
            // of stringToPrint that will fit within the bounds of the page.
            e.Graphics.MeasureString(_printoutText, this.Font,
                e.MarginBounds.Size, StringFormat.GenericTypographic,
                out charactersOnPage, out linesPerPage);

            // Draws the string within the bounds of the page
            e.Graphics.DrawString(_printoutText, this.Font, Brushes.Black,
            e.MarginBounds, StringFormat.GenericTypographic);

            // Remove the portion of the string that has been printed.
            _printoutText = _printoutText.Substring(charactersOnPage);

            // Check to see if more pages are to be printed.
            e.HasMorePages = (_printoutText.Length > 0);
        }

        private void ReconciliationForm_Load(object sender, EventArgs e)
        {
            // -1 means no terminal type has been chosen; the settings dialog is forced, and if it
            // is still -1 afterwards the application exits.
            if(Properties.Settings.Default.TerminalType == -1)
            {
                frmSettings frmSetting = new frmSettings();
                try
                {
                    frmSetting.ShowDialog();
                    if(Properties.Settings.Default.TerminalType == -1)
                    {
                        DialogService.ShowInformation("Terminaltyp måste väljas. Programmet avslutas.");
                        System.Windows.Forms.Application.Exit();
                    }
                }
                finally
                {
                    if (null != frmSetting) frmSetting.Dispose();
                }
            }
            UpdateViewForSimpleOrMulti();
            
        }

        private void mnuConfigureSettings_Click(object sender, EventArgs e)
        {
            using (frmSettings frmSetting = new frmSettings())
            {

                frmSetting.ShowDialog();

            }
            // The settings may have changed, so the visible controls are rebuilt.
            UpdateViewForSimpleOrMulti();
        }

        /// <summary>
        /// Bambora shows a fixed drop-down list unless simple mode is set; Verifone shows a
        /// free-text box unless simple mode is set; any other type hides the combo and shows the
        /// merchant number controls.
        /// </summary>
        private void UpdateViewForSimpleOrMulti()
        {
            bool isBambora = Properties.Settings.Default.TerminalType == (int)TerminalType.Bambora;
            bool isVerifone = Properties.Settings.Default.TerminalType == (int)TerminalType.Verifone;

            bool enableMerchant = false;
            
            if (isBambora)
            {
                bool isSimple = Properties.Settings.Default.IsSimple;
                cboMultiIDs.Visible = ! isSimple;
                // Bambora uses a fixed list filled from settings. Verifone below uses a free-text
                // box, and its text is cleared in simple mode so no old id is sent.
                cboMultiIDs.DropDownStyle = ComboBoxStyle.DropDownList;
                FillComboItems();
            }
            else if(isVerifone)
            {
                bool isSimple = Properties.Settings.Default.VerifoneIsSimple;
                cboMultiIDs.Visible = ! isSimple;
                cboMultiIDs.DropDownStyle = ComboBoxStyle.Simple;
                if (isSimple)
                {
                    cboMultiIDs.Text = string.Empty;
                }

                enableMerchant = false;
            }
            else
            {
                cboMultiIDs.Visible = false;
                enableMerchant = true;
            }

            lblMerchantNo.Visible = enableMerchant;
            nudMerchantNo.Visible = enableMerchant;
            lblDescription.Visible = enableMerchant;

            
        }

        /// <summary>
        /// Splits the setting on ';', skips blank entries, turns '_' into spaces and selects the
        /// first entry. For example "A_1;;B" gives "A 1" and "B". An empty setting leaves the list
        /// empty with nothing selected.
        /// </summary>
        private void FillComboItems()
        {
            cboMultiIDs.Items.Clear();

            var ids = Properties.Settings.Default.BamboraCustomerId;

            if (!string.IsNullOrEmpty(ids))
            {
                string[] idsplit = ids.Split(';');

                foreach (var id in idsplit)
                {
                    if (!string.IsNullOrWhiteSpace(id))
                    {
                        cboMultiIDs.Items.Add(id.Replace('_', ' '));
                    }
                }

                if (cboMultiIDs.Items.Count > 0)
                {
                    cboMultiIDs.SelectedIndex = 0;
                }
            }

        }


        private void PerformBamboraReconciliation()
        {
            BamboraHelper bamboraHelp = new BamboraHelper();

            bamboraHelp.PerformReconciliation(this, cboMultiIDs.Text);

            // The Bambora helper is expected to add to _printoutText through Print. The print dialog
            // is offered only if some report text came back.
            if(_printoutText != string.Empty)
            {
                PrintReceipt();
            }

        }

        /// <summary>
        /// Sets only the button; InProgress and the merchant number are left unchanged.
        /// </summary>
        public void EnableButtonStart(bool enable)
        {
            buttonStart.Enabled = enable;
        }
    }
}
