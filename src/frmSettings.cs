/*
 * Dialog that edits the terminal settings in Properties.Settings.Default and saves them. The
 * constructor loads the stored values into the controls, and choosing a terminal type shows only
 * the matching Bambora or Verifone panel. When OK is pressed with Bambora chosen, the terminal is
 * asked for its sales locations, which must agree with the simple or multi choice before anything
 * is saved; the same list produces the stored customer id. The _bamboraSettingsOK flag carries a
 * failed check from the click handler to FormClosing, which then keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DagsAvslut {
	public class frmSettings : Form {

		private System.Windows.Forms.Label lblTerminalType;
		private System.Windows.Forms.ComboBox cboTerminalType;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpBambora;
		private System.Windows.Forms.TextBox txtBamboraIPAddressOrComPort;
		private System.Windows.Forms.Label lblBamboraIPAddressOrComPort;
		private System.Windows.Forms.ComboBox cboBamboraTerminal;
		private System.Windows.Forms.TableLayoutPanel tableBambora;
		private System.Windows.Forms.GroupBox grpBamboraMode;
		private System.Windows.Forms.RadioButton rbBamboraMulti;
		private System.Windows.Forms.RadioButton rbBamboraSimple;
        private System.Windows.Forms.TableLayoutPanel tableVerifone;
        private System.Windows.Forms.GroupBox grpVerifoneMode;
		private System.Windows.Forms.RadioButton rbVerifoneMulti;
		private System.Windows.Forms.RadioButton rbVerifoneSimple;
		private System.Windows.Forms.GroupBox grpVerifone;
		private System.Windows.Forms.TextBox txtVerifoneIPAddress;
		private System.Windows.Forms.Label lblVerifoneIPAddress;

		/// <summary>
		/// Loaded from settings, rebuilt only by a successful VerifyBamboraSettings and written
		/// back on save, so a non-Bambora save keeps the stored value.
		/// </summary>
		string _bamboraCustomerID = "";
		/// <summary>
		/// False only between a failed verification and the next FormClosing, which resets it.
		/// </summary>
		bool _bamboraSettingsOK = true;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public frmSettings() {
			InitializeComponent();
			// Handlers are wired by InitializeComponent, so setting SelectedIndex here fires
			// cboTerminalType_SelectedIndexChanged and sets which panel is visible.
			FillComboTerminalType();
			FillBamboraSimpleOrMulti();
			// Setting SelectedIndex fires cboBamboraTerminal_SelectedIndexChanged, which sets the
			// address label to match the stored terminal.
			FillComboBamboraTerminal();
			FillBamboraSettings();
			FillVerifoneSettings();

			//Shrink the form since it otherwise takes too much space (and it may appear off-centered).
			this.Height -= 110;

			//Align controls vertically
			tableVerifone.Top = tableBambora.Top;
		}

		private void FillVerifoneSettings() {
			txtVerifoneIPAddress.Text = DagsAvslut.Properties.Settings.Default.VerifoneIPAddress;
			bool isSimple = DagsAvslut.Properties.Settings.Default.VerifoneIsSimple;
			if (isSimple) {
				rbVerifoneSimple.Checked = true;
			}
			else {
				rbVerifoneMulti.Checked = true;
			}
		}

		private void FillBamboraSettings() {
			_bamboraCustomerID = DagsAvslut.Properties.Settings.Default.BamboraCustomerId;
			txtBamboraIPAddressOrComPort.Text = DagsAvslut.Properties.Settings.Default.BamboraIPAddressOrComPort;
		}

		private void FillComboTerminalType() {
			cboTerminalType.Items.Add("Nets");
			cboTerminalType.Items.Add("Bambora");
			cboTerminalType.Items.Add("Verifone");

			int terminalType = DagsAvslut.Properties.Settings.Default.TerminalType;
			// Only 0 to 2 are taken as stored. The default -1, or any other value, falls back to
			// index 0 (Nets).
			if (terminalType > -1 && terminalType <= 2) {				
				cboTerminalType.SelectedIndex = terminalType;
			}
			else {
				cboTerminalType.SelectedIndex = 0;
			}
		}

		private void FillComboBamboraTerminal() {
			cboBamboraTerminal.Items.Add("ICT250");
			cboBamboraTerminal.Items.Add("IPP350");

			int terminal = DagsAvslut.Properties.Settings.Default.BamboraTerminal;
			// Only 0 or 1 is accepted. The default -1 selects index 0.
			if (terminal > -1 && terminal <= 1) {
				cboBamboraTerminal.SelectedIndex = terminal;
			}
			else {
				cboBamboraTerminal.SelectedIndex = 0;
			}
		}

		private void FillBamboraSimpleOrMulti() {
			bool isSimple = DagsAvslut.Properties.Settings.Default.IsSimple;
			if (isSimple) {
				rbBamboraSimple.Checked = true;
			}
			else {
				rbBamboraMulti.Checked = true;
			}
		}

		/// <summary>
		/// The handler sets DialogResult OK itself, after the check, so the dialog tries to close
		/// only then (Mono closes as soon as a button's DialogResult is set). On a failed Bambora
		/// check, frmSettings_FormClosing cancels the close and nothing is saved.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e) {
			if (cboTerminalType.SelectedIndex == (int)TerminalType.Bambora) {
				bool settingsOk = VerifyBamboraSettings(txtBamboraIPAddressOrComPort.Text);
				if (!settingsOk) {
					DialogResult = DialogResult.OK;
					return;
				}
			}

			// The index is stored as is, because the item order matches the TerminalType values.
			DagsAvslut.Properties.Settings.Default.TerminalType = cboTerminalType.SelectedIndex;
			// The values of both panels are saved whichever terminal type is chosen, so switching
			// type later keeps them.
			DagsAvslut.Properties.Settings.Default.IsSimple = rbBamboraSimple.Checked;
			DagsAvslut.Properties.Settings.Default.BamboraCustomerId = _bamboraCustomerID;
			DagsAvslut.Properties.Settings.Default.BamboraIPAddressOrComPort = txtBamboraIPAddressOrComPort.Text;
			DagsAvslut.Properties.Settings.Default.BamboraTerminal = cboBamboraTerminal.SelectedIndex;
			DagsAvslut.Properties.Settings.Default.VerifoneIPAddress = txtVerifoneIPAddress.Text;
			DagsAvslut.Properties.Settings.Default.VerifoneIsSimple = rbVerifoneSimple.Checked;
			DagsAvslut.Properties.Settings.Default.Save();
			DialogResult = DialogResult.OK;
		}

		private void cboTerminalType_SelectedIndexChanged(object sender, EventArgs e) {
			// Hiding both first means that Nets, or any index other than the two tested below,
			// shows neither panel.
			tableBambora.Hide();
			tableVerifone.Hide();

			if (cboTerminalType.SelectedIndex == (int)TerminalType.Bambora) {
				tableBambora.Show();
			}
			else if (cboTerminalType.SelectedIndex == (int)TerminalType.Verifone) {
				tableVerifone.Show();
			}
		}

		private void cboBamboraTerminal_SelectedIndexChanged(object sender, EventArgs e) {
			// Only the label changes. The same text box is passed to GetSalesLocations for both
			// models.
			if (cboBamboraTerminal.SelectedIndex == 0) {	//ICT250
				lblBamboraIPAddressOrComPort.Text = "IP adress:";
			}
			else {											//IPP350
				lblBamboraIPAddressOrComPort.Text = "COM port:";
			}
		}
        
        private bool VerifyBamboraSettings(string ipAddressOrComPort) {
            // Cleared first so that every early return below leaves it false, which makes
            // FormClosing cancel the close.
            _bamboraSettingsOK = false;

			Cursor.Current = Cursors.WaitCursor;
            BamboraHelper bamboraHelper = new BamboraHelper();
            List<Bambora.Connect2T.StringMap> saleslocations = bamboraHelper.GetSalesLocations(ipAddressOrComPort);
			Cursor.Current = Cursors.Default;

			if (saleslocations == null) {
				DialogService.ShowError("Kan inte hämta inställningar från terminalen.\nVänligen försök igen.");
				return false;
			}

			// An empty list means the terminal runs simple, and a non-empty list means multi. On a
			// mismatch the radio button is switched to match the terminal and false is returned,
			// so the user has to press OK again to save.
			if (saleslocations.Count == 0 && rbBamboraMulti.Checked == true) {
				DialogService.ShowError("Terminalen är inställd för enkel.\nInställningen i dagsavlut kommer att ändras till enkel.\nVänligen försök igen.");
				rbBamboraSimple.Checked = true;
				return false;
			}

			if (saleslocations.Count > 0 && rbBamboraSimple.Checked == true) {
				DialogService.ShowError("Terminalen är inställd för multi.\nInställningen i dagsavlut kommer att ändras till multi.\nVänligen försök igen.");
				rbBamboraMulti.Checked = true;
				return false;
			}

			// Reset so that a valid simple setup stores an empty customer id.
			_bamboraCustomerID = "";
			if (saleslocations != null && saleslocations.Count > 0) {
				string customerId = "";
				foreach(Bambora.Connect2T.StringMap location in saleslocations){
					// Each location is added as key_value followed by ";". Only trailing
					// whitespace of the newest value is trimmed, because earlier parts end in ";".
					// For example, (A, "1 ") and (B, "2") give "A_1;B_2;".
					customerId += location.key + "_" + location.value;
					customerId = customerId.TrimEnd() + ";";
				}
				_bamboraCustomerID = customerId;
			}

			_bamboraSettingsOK = true;
			return true;
		}

		private void frmSettings_FormClosing(object sender, FormClosingEventArgs e) {
			// Resetting after the check lets a later Cancel or close box close the dialog
			// normally.
			e.Cancel = !_bamboraSettingsOK;
			_bamboraSettingsOK = true;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lblTerminalType = new System.Windows.Forms.Label();
			this.cboTerminalType = new System.Windows.Forms.ComboBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpBambora = new System.Windows.Forms.GroupBox();
			this.cboBamboraTerminal = new System.Windows.Forms.ComboBox();
			this.txtBamboraIPAddressOrComPort = new System.Windows.Forms.TextBox();
			this.lblBamboraIPAddressOrComPort = new System.Windows.Forms.Label();
			this.tableBambora = new System.Windows.Forms.TableLayoutPanel();
			this.grpBamboraMode = new System.Windows.Forms.GroupBox();
			this.rbBamboraMulti = new System.Windows.Forms.RadioButton();
			this.rbBamboraSimple = new System.Windows.Forms.RadioButton();
			this.tableVerifone = new System.Windows.Forms.TableLayoutPanel();
			this.grpVerifoneMode = new System.Windows.Forms.GroupBox();
			this.rbVerifoneMulti = new System.Windows.Forms.RadioButton();
			this.rbVerifoneSimple = new System.Windows.Forms.RadioButton();
			this.grpVerifone = new System.Windows.Forms.GroupBox();
			this.txtVerifoneIPAddress = new System.Windows.Forms.TextBox();
			this.lblVerifoneIPAddress = new System.Windows.Forms.Label();
			this.grpBambora.SuspendLayout();
			this.tableBambora.SuspendLayout();
			this.grpBamboraMode.SuspendLayout();
			this.tableVerifone.SuspendLayout();
			this.grpVerifoneMode.SuspendLayout();
			this.grpVerifone.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTerminalType
			// 
			this.lblTerminalType.AutoSize = true;
			this.lblTerminalType.Location = new System.Drawing.Point(11, 22);
			this.lblTerminalType.Name = "lblTerminalType";
			this.lblTerminalType.Size = new System.Drawing.Size(64, 13);
			this.lblTerminalType.TabIndex = 0;
			this.lblTerminalType.Text = "Terminaltyp:";
			// 
			// cboTerminalType
			// 
			this.cboTerminalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTerminalType.FormattingEnabled = true;
			this.cboTerminalType.Location = new System.Drawing.Point(103, 19);
			this.cboTerminalType.Name = "cboTerminalType";
			this.cboTerminalType.Size = new System.Drawing.Size(137, 21);
			this.cboTerminalType.TabIndex = 1;
			this.cboTerminalType.SelectedIndexChanged += new System.EventHandler(this.cboTerminalType_SelectedIndexChanged);
			// 
			// btnSave
			// 
			this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSave.Location = new System.Drawing.Point(344, 263);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 9;
			this.btnSave.Text = "OK";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(438, 263);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Avbryt";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// grpBambora
			// 
			this.grpBambora.Controls.Add(this.cboBamboraTerminal);
			this.grpBambora.Controls.Add(this.txtBamboraIPAddressOrComPort);
			this.grpBambora.Controls.Add(this.lblBamboraIPAddressOrComPort);
			this.grpBambora.Location = new System.Drawing.Point(253, 3);
			this.grpBambora.Name = "grpBambora";
			this.grpBambora.Size = new System.Drawing.Size(243, 94);
			this.grpBambora.TabIndex = 7;
			this.grpBambora.TabStop = false;
			this.grpBambora.Text = "Bambora inställningar";
			// 
			// cboBamboraTerminal
			// 
			this.cboBamboraTerminal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBamboraTerminal.FormattingEnabled = true;
			this.cboBamboraTerminal.Location = new System.Drawing.Point(14, 19);
			this.cboBamboraTerminal.Name = "cboBamboraTerminal";
			this.cboBamboraTerminal.Size = new System.Drawing.Size(220, 21);
			this.cboBamboraTerminal.TabIndex = 6;
			this.cboBamboraTerminal.SelectedIndexChanged += new System.EventHandler(this.cboBamboraTerminal_SelectedIndexChanged);
			// 
			// txtBamboraIPAddressOrComPort
			// 
			this.txtBamboraIPAddressOrComPort.Location = new System.Drawing.Point(14, 64);
			this.txtBamboraIPAddressOrComPort.Name = "txtBamboraIPAddressOrComPort";
			this.txtBamboraIPAddressOrComPort.Size = new System.Drawing.Size(220, 20);
			this.txtBamboraIPAddressOrComPort.TabIndex = 7;
			// 
			// lblBamboraIPAddressOrComPort
			// 
			this.lblBamboraIPAddressOrComPort.AutoSize = true;
			this.lblBamboraIPAddressOrComPort.Location = new System.Drawing.Point(14, 48);
			this.lblBamboraIPAddressOrComPort.Name = "lblBamboraIPAddressOrComPort";
			this.lblBamboraIPAddressOrComPort.Size = new System.Drawing.Size(54, 13);
			this.lblBamboraIPAddressOrComPort.TabIndex = 2;
			this.lblBamboraIPAddressOrComPort.Text = "IP-adress:";
			// 
			// tableBambora
			// 
			this.tableBambora.ColumnCount = 2;
            this.tableBambora.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.tableBambora.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableBambora.Controls.Add(this.grpBambora, 1, 0);
			this.tableBambora.Controls.Add(this.grpBamboraMode, 0, 0);
			this.tableBambora.Location = new System.Drawing.Point(14, 46);
			this.tableBambora.Name = "tableBambora";
			this.tableBambora.RowCount = 1;
            this.tableBambora.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableBambora.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableBambora.Size = new System.Drawing.Size(503, 100);
			this.tableBambora.TabIndex = 12;
			// 
			// grpBamboraMode
			// 
			this.grpBamboraMode.Controls.Add(this.rbBamboraMulti);
			this.grpBamboraMode.Controls.Add(this.rbBamboraSimple);
			this.grpBamboraMode.Location = new System.Drawing.Point(3, 3);
			this.grpBamboraMode.Name = "grpBamboraMode";
			this.grpBamboraMode.Size = new System.Drawing.Size(243, 63);
			this.grpBamboraMode.TabIndex = 8;
			this.grpBamboraMode.TabStop = false;
			this.grpBamboraMode.Text = "Enkel eller multi";
			// 
			// rbBamboraMulti
			// 
			this.rbBamboraMulti.AutoSize = true;
			this.rbBamboraMulti.Location = new System.Drawing.Point(95, 41);
			this.rbBamboraMulti.Name = "rbBamboraMulti";
			this.rbBamboraMulti.Size = new System.Drawing.Size(47, 17);
			this.rbBamboraMulti.TabIndex = 6;
			this.rbBamboraMulti.TabStop = true;
			this.rbBamboraMulti.Text = "Multi";
			this.rbBamboraMulti.UseVisualStyleBackColor = true;
			// 
			// rbBamboraSimple
			// 
			this.rbBamboraSimple.AutoSize = true;
			this.rbBamboraSimple.Location = new System.Drawing.Point(95, 18);
			this.rbBamboraSimple.Name = "rbBamboraSimple";
			this.rbBamboraSimple.Size = new System.Drawing.Size(52, 17);
			this.rbBamboraSimple.TabIndex = 5;
			this.rbBamboraSimple.TabStop = true;
			this.rbBamboraSimple.Text = "Enkel";
			this.rbBamboraSimple.UseVisualStyleBackColor = true;
			// 
			// tableVerifone
			// 
			this.tableVerifone.ColumnCount = 2;
			this.tableVerifone.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
			this.tableVerifone.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableVerifone.Controls.Add(this.grpVerifoneMode, 0, 0);
			this.tableVerifone.Controls.Add(this.grpVerifone, 1, 0);
			this.tableVerifone.Location = new System.Drawing.Point(14, 152);
			this.tableVerifone.Name = "tableVerifone";
			this.tableVerifone.RowCount = 1;
			this.tableVerifone.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableVerifone.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableVerifone.Size = new System.Drawing.Size(503, 100);
			this.tableVerifone.TabIndex = 13;
			// 
			// grpVerifoneMode
			// 
			this.grpVerifoneMode.Controls.Add(this.rbVerifoneMulti);
			this.grpVerifoneMode.Controls.Add(this.rbVerifoneSimple);
			this.grpVerifoneMode.Location = new System.Drawing.Point(3, 3);
			this.grpVerifoneMode.Name = "grpVerifoneMode";
			this.grpVerifoneMode.Size = new System.Drawing.Size(243, 63);
			this.grpVerifoneMode.TabIndex = 16;
			this.grpVerifoneMode.TabStop = false;
			this.grpVerifoneMode.Text = "Enkel eller multi";
			// 
			// rbVerifoneMulti
			// 
			this.rbVerifoneMulti.AutoSize = true;
			this.rbVerifoneMulti.Location = new System.Drawing.Point(95, 41);
			this.rbVerifoneMulti.Name = "rbVerifoneMulti";
			this.rbVerifoneMulti.Size = new System.Drawing.Size(47, 17);
			this.rbVerifoneMulti.TabIndex = 6;
			this.rbVerifoneMulti.TabStop = true;
			this.rbVerifoneMulti.Text = "Multi";
			this.rbVerifoneMulti.UseVisualStyleBackColor = true;
			// 
			// rbVerifoneSimple
			// 
			this.rbVerifoneSimple.AutoSize = true;
			this.rbVerifoneSimple.Location = new System.Drawing.Point(95, 18);
			this.rbVerifoneSimple.Name = "rbVerifoneSimple";
			this.rbVerifoneSimple.Size = new System.Drawing.Size(52, 17);
			this.rbVerifoneSimple.TabIndex = 5;
			this.rbVerifoneSimple.TabStop = true;
			this.rbVerifoneSimple.Text = "Enkel";
			this.rbVerifoneSimple.UseVisualStyleBackColor = true;
			// 
			// grpVerifone
			// 
			this.grpVerifone.Controls.Add(this.txtVerifoneIPAddress);
			this.grpVerifone.Controls.Add(this.lblVerifoneIPAddress);
			this.grpVerifone.Location = new System.Drawing.Point(253, 3);
			this.grpVerifone.Name = "grpVerifone";
			this.grpVerifone.Size = new System.Drawing.Size(243, 63);
			this.grpVerifone.TabIndex = 17;
			this.grpVerifone.TabStop = false;
			this.grpVerifone.Text = "Verifone inställningar";
			// 
			// txtVerifoneIPAddress
			// 
			this.txtVerifoneIPAddress.Location = new System.Drawing.Point(14, 35);
			this.txtVerifoneIPAddress.Name = "txtVerifoneIPAddress";
			this.txtVerifoneIPAddress.Size = new System.Drawing.Size(220, 20);
			this.txtVerifoneIPAddress.TabIndex = 7;
			// 
			// lblVerifoneIPAddress
			// 
			this.lblVerifoneIPAddress.AutoSize = true;
			this.lblVerifoneIPAddress.Location = new System.Drawing.Point(14, 19);
			this.lblVerifoneIPAddress.Name = "lblVerifoneIPAddress";
			this.lblVerifoneIPAddress.Size = new System.Drawing.Size(54, 13);
			this.lblVerifoneIPAddress.TabIndex = 2;
			this.lblVerifoneIPAddress.Text = "IP-adress:";
			// 
			// frmSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(525, 298);
			this.Controls.Add(this.tableVerifone);
			this.Controls.Add(this.tableBambora);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.cboTerminalType);
			this.Controls.Add(this.lblTerminalType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSettings";
			this.Text = "Dagsavslut Inställningar";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSettings_FormClosing);
			this.grpBambora.ResumeLayout(false);
			this.grpBambora.PerformLayout();
			this.tableBambora.ResumeLayout(false);
			this.grpBamboraMode.ResumeLayout(false);
			this.grpBamboraMode.PerformLayout();
			this.tableVerifone.ResumeLayout(false);
			this.grpVerifoneMode.ResumeLayout(false);
			this.grpVerifoneMode.PerformLayout();
			this.grpVerifone.ResumeLayout(false);
			this.grpVerifone.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
