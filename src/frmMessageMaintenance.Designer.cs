namespace DagsAvslut
{
    partial class frmMessageMaintenance
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.lblTerminalType = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTerminalType
            // 
            this.lblTerminalType.AutoSize = true;
            this.lblTerminalType.Location = new System.Drawing.Point(12, 9);
            this.lblTerminalType.Name = "lblTerminalType";
            this.lblTerminalType.Size = new System.Drawing.Size(305, 13);
            this.lblTerminalType.TabIndex = 1;
            this.lblTerminalType.Text = "Förbereder dagsavslut och kontrollerar terminalens inställningar...";
            // 
            // frmMessageMaintenance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 31);
            this.Controls.Add(this.lblTerminalType);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessageMaintenance";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bambora meddelande";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblTerminalType;
    }
}
