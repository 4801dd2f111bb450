/*
 * Runs day-end settlements against the stub terminals from the main window and checks what reaches
 * the screen, the report file and the printer. The Nets and Verifone stubs answer from background
 * threads, so tests whose run gets the terminal's answer wait for the run's end or a Print dialog
 * before asserting. The Bambora stub answers before its request returns. Dialogs are answered by
 * the handler given to User, often Dismiss.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DagsAvslut.Properties;
using Xunit;

namespace DagsAvslut.Tests
{
    public class SettlementTests
    {
        private static void Start(ReconciliationForm main)
        {
            User.Find<Button>(main, "buttonStart").PerformClick();
        }

        private static string Report(ReconciliationForm main)
        {
            return File.ReadAllText(User.Field<string>(main, "_printoutFileName"));
        }

        private static void Dismiss(Form form)
        {
            // Message boxes get OK, and any other form, such as the Print dialog, gets Cancel.
            User.Press(form, User.MessageOf(form) != null ? "OK" : "Cancel");
        }

        [Fact]
        public void NetsSettlementReachesScreenFileAndPaper()
        {
            User.FreshSettings((int)TerminalType.Nets);
            int pages = 0;
            using (new User(form => User.Press(form, "OK")))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                User.Field<PrintDocument>(main, "printDocument1").PrintPage += (sender, e) => pages++;
                // The stub prints the operator ID in its report, so merchant number 7 must come
                // out as "Operatör: 0007", padded to four digits.
                User.Find<NumericUpDown>(main, "nudMerchantNo").Value = 7;
                Start(main);
                // The stub raises its events on its own thread, so the run is over only once
                // InProgress falls.
                User.WaitFor(() => !main.InProgress);

                foreach (string line in new[] { "Betalterminalen har öppnats", "AVSTÄMNING PÅGÅR", "Operatör: 0007", "Dagsavslut har slutförts", "Betalterminalen har stängts." })
                {
                    Assert.Contains(line, main.richTextBox1.Text);
                    Assert.Contains(line, Report(main));
                }
                Assert.Null(User.Field<BBS.BAXI.BaxiCtrl>(main, "_terminal"));
                Assert.True(User.Find<Button>(main, "buttonStart").Enabled);
                Assert.Equal(1, pages);
            }
        }

        [Fact]
        public void NetsWithoutBaxiIniFailsAndTheNextRunWritesTheNextFile()
        {
            User.FreshSettings((int)TerminalType.Nets);
            // The Nets stub's Open fails with reject code 7 when this file is missing, and the
            // finally block puts it back for the other tests.
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Baxi.ini");
            File.Move(ini, ini + ".away");
            try
            {
                using (ReconciliationForm main = User.OpenMainWindow())
                {
                    Start(main);
                    string first = User.Field<string>(main, "_printoutFileName");
                    string firstReport = Report(main);
                    Start(main);
                    string second = User.Field<string>(main, "_printoutFileName");

                    Assert.Contains("Det gick inte att öppna betalterminalen.", firstReport);
                    Assert.Contains("Method reject code: 7", firstReport);
                    Assert.Contains("Method reject info: Baxi.ini not found", firstReport);
                    Assert.True(User.Find<Button>(main, "buttonStart").Enabled);
                    Assert.Equal(firstReport, File.ReadAllText(first));
                    // The number after the last underscore counts up per run: a first file ending
                    // _3 must be followed by one ending _4, with the part before it unchanged.
                    Func<string, int> index = name => int.Parse(Path.GetFileNameWithoutExtension(name).Split('_').Last());
                    Assert.Equal(index(first) + 1, index(second));
                    Assert.Equal(first.Substring(0, first.LastIndexOf('_')), second.Substring(0, second.LastIndexOf('_')));
                }
            }
            finally
            {
                File.Move(ini + ".away", ini);
            }
        }

        [Fact]
        public void ClosingDuringANetsRunAsksAndNoKeepsItGoing()
        {
            User.FreshSettings((int)TerminalType.Nets);
            // This handler answers No to the quit question and Cancel to any other form.
            using (User user = new User(form => User.Press(form, User.MessageOf(form) != null ? "No" : "Cancel")))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                Start(main);
                // The stub's settlement sleeps 1.5 seconds before reporting, so this Close lands
                // while the run is going, and answering No must keep the form alive.
                main.Close();
                Assert.False(main.IsDisposed);
                User.WaitFor(() => !main.InProgress);

                Assert.Equal(new[] { "Är du säker på att du vill avsluta?" }, user.Messages);
                Assert.True(main.Visible);
                Assert.Contains("Dagsavslut har slutförts", main.richTextBox1.Text);
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BamboraSettlementShowsAndFilesTheReceipt(bool simple)
        {
            User.FreshSettings((int)TerminalType.Bambora);
            Settings.Default.IsSimple = simple;
            Settings.Default.BamboraIPAddressOrComPort = "127.0.0.1";
            Settings.Default.BamboraCustomerId = "1_Centrum;2_Väst;";
            Settings.Default.Save();
            using (User user = new User(Dismiss))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                if (!simple)
                {
                    User.Find<ComboBox>(main, "cboMultiIDs").SelectedIndex = 1;
                }
                Start(main);

                Assert.Equal(new[] { "Dagsavslut för Bambora lyckades!" }, user.Messages);
                Assert.Equal("Print", user.Titles.Last());
                foreach (string text in new[] { main.richTextBox1.Text, Report(main) })
                {
                    Assert.Contains("DAGSAVSLUT\n", text);
                    Assert.Contains("\n_____________________________\n", text);
                    // The stub's receipt carries ESC codes, and these checks need them rendered:
                    // ESC q as the underscore line, ESC B as the spaces around the 2, and no ESC
                    // left over.
                    Assert.DoesNotContain("\u001b", text);
                    // The stub writes the location line only when the settle request names a
                    // location it knows, so simple mode must send none.
                    Assert.Equal(!simple, text.Contains("Försäljningsställe: 2 Väst\n"));
                }
            }
        }

        [Theory]
        [InlineData("kassa", "Failed to initialize Bambora.Connect2T.\nTerminal is connected at IP kassa, port 1337\n")]
        [InlineData("127.0.0.1", "Terminal message: 104\n104 - illegal field")]
        public void BamboraErrorsEndInTheFailureMessage(string address, string error)
        {
            User.FreshSettings((int)TerminalType.Bambora);
            Settings.Default.IsSimple = false;
            Settings.Default.BamboraIPAddressOrComPort = address;
            // Location 9 is expected not to be among those the stub reads from SalesLocations.txt,
            // so a well-formed address draws its 104 answer. kassa fails earlier, when the stub
            // Connection rejects it as not an IP address.
            Settings.Default.BamboraCustomerId = "9_Okänd;";
            Settings.Default.Save();
            using (User user = new User(Dismiss))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                Start(main);

                // The terminal's error comes first, then the general failure message, and no Print
                // dialog follows.
                Assert.Equal(2, user.Messages.Count);
                Assert.StartsWith(error, user.Messages[0]);
                Assert.Equal("Dagsavslut för Bambora har avslutats med fel.", user.Messages[1]);
                Assert.DoesNotContain("Print", user.Titles);
            }
        }

        [Fact]
        public void VerifoneSettlementShowsTheDisplayThenTheReport()
        {
            User.FreshSettings((int)TerminalType.Verifone);
            Settings.Default.VerifoneIsSimple = false;
            Settings.Default.VerifoneIPAddress = "127.0.0.1";
            Settings.Default.Save();
            List<string> screen = new List<string>();
            using (User user = new User(Dismiss))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                // Every intermediate text is kept, since the terminal's display text is shown only
                // until the report replaces it.
                main.richTextBox1.TextChanged += (sender, e) => screen.Add(main.richTextBox1.Text);
                // The multi ID typed here reaches the Verifone stub as its Multi-BAX number, which
                // the stub's report prints.
                User.Find<ComboBox>(main, "cboMultiIDs").Text = "42";
                Start(main);
                // The Verifone stub reports from its own thread, and the Print dialog shows that
                // the report is out.
                User.WaitFor(() => user.Titles.Contains("Print"));

                Assert.Contains(screen, text => text.Contains("AVSTÄMNING PÅGÅR"));
                Assert.DoesNotContain("AVSTÄMNING PÅGÅR", main.richTextBox1.Text);
                Assert.Contains("Multi-BAX: 42", main.richTextBox1.Text);
                Assert.Contains("Multi-BAX: 42", Report(main));
                Assert.Equal(new[] { "Dagsavslut för Verifone lyckades!" }, user.Messages);
                Assert.True(User.Find<Button>(main, "buttonStart").Enabled);
            }
        }

        [Fact]
        public void VerifoneAddressThatIsNoIpAddressGivesError147()
        {
            User.FreshSettings((int)TerminalType.Verifone);
            Settings.Default.VerifoneIPAddress = "kassa";
            Settings.Default.Save();
            using (User user = new User(Dismiss))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                Start(main);

                // The Verifone stub's open returns 147 for a string that is not an IP address, and
                // the helper shows the text for that code.
                Assert.Equal(new[] { "147: Illegal IP address (wrong format) provided" }, user.Messages);
                Assert.True(User.Find<Button>(main, "buttonStart").Enabled);
            }
        }

        [Fact]
        public void ALongReportIsPrintedOverSeveralPages()
        {
            User.FreshSettings((int)TerminalType.Verifone);
            Settings.Default.VerifoneIPAddress = "kassa";
            Settings.Default.Save();
            int pages = 0;
            using (new User(form => User.Press(form, "OK")))
            using (ReconciliationForm main = User.OpenMainWindow())
            {
                // The bad address makes the run fail at once, which leaves the form idle for the
                // hand-fed lines.
                Start(main);
                for (int line = 1; line <= 100; line++)
                {
                    main.Print("Rad " + line, true);
                }
                // This is subscribed only now, so only the pages of this long report are counted.
                User.Field<PrintDocument>(main, "printDocument1").PrintPage += (sender, e) => pages++;
                main.PrintReceipt();

                Assert.True(pages > 1);
                Assert.Equal("", User.Field<string>(main, "_printoutText"));
            }
        }
    }
}
