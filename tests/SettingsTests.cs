/*
 * Drives the settings dialog from the main window's menu and checks what it saves and how the main
 * window changes. Each test hands User a handler that fills in the dialogs that come up and
 * presses their buttons, then clicks the settings entry. The Bambora cases reach the stub
 * terminal, whose answers decide whether OK is taken or the mode is switched.
 */
using System.Linq;
using System.Windows.Forms;
using DagsAvslut.Properties;
using Xunit;

namespace DagsAvslut.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each one starts from fresh settings with
        /// Nets chosen.
        /// </summary>
        public SettingsTests()
        {
            User.FreshSettings((int)TerminalType.Nets);
        }

        private static void ChangeSettings(ReconciliationForm main)
        {
            ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems[0].PerformClick();
        }

        [Fact]
        public void OkSavesEveryFieldAndTheViewFollows()
        {
            string portLabel = null;
            using (new User(form =>
            {
                User.Find<ComboBox>(form, "cboTerminalType").SelectedIndex = (int)TerminalType.Verifone;
                User.Find<ComboBox>(form, "cboBamboraTerminal").SelectedIndex = 1;
                // This is read while the dialog is open, because choosing the second Bambora
                // terminal kind must relabel the address field for a COM port.
                portLabel = User.Find<Label>(form, "lblBamboraIPAddressOrComPort").Text;
                User.Find<TextBox>(form, "txtBamboraIPAddressOrComPort").Text = "3";
                User.Find<RadioButton>(form, "rbBamboraMulti").Checked = true;
                User.Find<TextBox>(form, "txtVerifoneIPAddress").Text = "127.0.0.1";
                User.Find<RadioButton>(form, "rbVerifoneMulti").Checked = true;
                User.Press(form, "OK");
            }))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                // Nets settings still show the merchant number before the change, and it must be
                // hidden after Verifone multi is saved.
                Assert.True(User.Find<NumericUpDown>(main, "nudMerchantNo").Visible);
                ChangeSettings(main);

                Assert.Equal("COM port:", portLabel);
                Assert.Equal((int)TerminalType.Verifone, Settings.Default.TerminalType);
                Assert.Equal(1, Settings.Default.BamboraTerminal);
                Assert.Equal("3", Settings.Default.BamboraIPAddressOrComPort);
                Assert.False(Settings.Default.IsSimple);
                Assert.Equal("127.0.0.1", Settings.Default.VerifoneIPAddress);
                Assert.False(Settings.Default.VerifoneIsSimple);
                ComboBox multi = User.Find<ComboBox>(main, "cboMultiIDs");
                Assert.True(multi.Visible);
                // For Verifone multi the ID box is a free-text Simple combo, and the Verifone
                // settlement test types 42 into it.
                Assert.Equal(ComboBoxStyle.Simple, multi.DropDownStyle);
                Assert.False(User.Find<NumericUpDown>(main, "nudMerchantNo").Visible);
            }
        }

        [Fact]
        public void CancelSavesNothing()
        {
            using (new User(form =>
            {
                User.Find<ComboBox>(form, "cboTerminalType").SelectedIndex = (int)TerminalType.Verifone;
                User.Find<TextBox>(form, "txtVerifoneIPAddress").Text = "127.0.0.1";
                User.Press(form, "Avbryt");
            }))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                ChangeSettings(main);
            }
            // This is checked after both usings: pressing Avbryt must leave the Nets type and the
            // empty Verifone address of fresh settings untouched.
            Assert.Equal((int)TerminalType.Nets, Settings.Default.TerminalType);
            Assert.Equal("", Settings.Default.VerifoneIPAddress);
        }

        [Fact]
        public void BamboraWithoutAnswerKeepsTheDialogOpen()
        {
            bool stillOpen = false;
            using (User user = new User(form =>
            {
                // The settings dialog and the error box raised by its OK both reach this handler,
                // and the else branch dismisses the box.
                if (form is frmSettings)
                {
                    User.Find<ComboBox>(form, "cboTerminalType").SelectedIndex = (int)TerminalType.Bambora;
                    // An empty address is not a well-formed IP address, so the stub Connection
                    // throws and the terminal cannot be asked.
                    User.Find<TextBox>(form, "txtBamboraIPAddressOrComPort").Text = "";
                    User.Press(form, "OK");
                    // If the dialog is still visible with no DialogResult, OK was refused, and
                    // Avbryt then closes it without saving.
                    stillOpen = form.Visible && form.DialogResult == DialogResult.None;
                    User.Press(form, "Avbryt");
                }
                else
                {
                    User.Press(form, "OK");
                }
            }))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                ChangeSettings(main);
                Assert.Equal(new[] { "Kan inte hämta inställningar från terminalen.\nVänligen försök igen." }, user.Messages);
            }
            Assert.True(stillOpen);
            Assert.Equal((int)TerminalType.Nets, Settings.Default.TerminalType);
        }

        [Fact]
        public void BamboraModeIsTakenFromTheTerminalAndItsLocationsAreStored()
        {
            bool switched = false;
            using (User user = new User(form =>
            {
                if (form is frmSettings)
                {
                    User.Find<ComboBox>(form, "cboTerminalType").SelectedIndex = (int)TerminalType.Bambora;
                    User.Find<TextBox>(form, "txtBamboraIPAddressOrComPort").Text = "127.0.0.1";
                    User.Find<RadioButton>(form, "rbBamboraSimple").Checked = true;
                    User.Press(form, "OK");
                    // When the terminal reports multi, the single-location choice is refused and
                    // rbBamboraMulti is checked instead; the stub reports multi when
                    // SalesLocations.txt beside the program lists any location. The second OK then
                    // saves.
                    switched = form.Visible && form.DialogResult == DialogResult.None && User.Find<RadioButton>(form, "rbBamboraMulti").Checked;
                    User.Press(form, "OK");
                }
                else
                {
                    User.Press(form, "OK");
                }
            }))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                ChangeSettings(main);

                Assert.True(switched);
                Assert.Equal(new[] { "Terminalen är inställd för multi.\nInställningen i dagsavlut kommer att ändras till multi.\nVänligen försök igen." }, user.Messages);
                // Locations are stored as id_name pairs, each ended by a semicolon, and are listed
                // in the combo as "id name" with the first one selected.
                Assert.Equal("1_Centrum;2_Väst;", Settings.Default.BamboraCustomerId);
                ComboBox multi = User.Find<ComboBox>(main, "cboMultiIDs");
                Assert.True(multi.Visible);
                Assert.Equal(new[] { "1 Centrum", "2 Väst" }, multi.Items.Cast<string>());
                Assert.Equal("1 Centrum", multi.Text);
            }
        }
    }
}
