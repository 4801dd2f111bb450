/*
 * Starts the whole program through its entry point with no terminal type chosen, as on a first
 * start. It checks that the settings dialog comes first and decides whether the main window opens.
 */
using System.Reflection;
using System.Windows.Forms;
using DagsAvslut.Properties;
using Xunit;

namespace DagsAvslut.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            User.FreshSettings(-1);
        }

        private static void RunProgram()
        {
            // Invoking with null arguments works only for an entry point that takes no parameters.
            typeof(ReconciliationForm).Assembly.EntryPoint.Invoke(null, null);
        }

        [Fact]
        public void FirstStartAsksForTheTerminalThenOpensTheMainWindow()
        {
            string title = null;
            using (new User(form =>
            {
                if (form is frmSettings)
                {
                    // OK on the untouched dialog must store Nets, as asserted below, and closing
                    // the main window ends the run.
                    User.Press(form, "OK");
                }
                else if (form is ReconciliationForm)
                {
                    title = form.Text;
                    form.Close();
                }
            }, true))
            {
                RunProgram();
            }
            Assert.StartsWith("Dagsavslut ", title);
            Assert.Equal((int)TerminalType.Nets, Settings.Default.TerminalType);
            Assert.False(Settings.Default.UpgradeRequired);
        }

        [Fact]
        public void FirstStartClosedWithoutAChoiceExits()
        {
            using (User user = new User(form =>
            {
                if (form is frmSettings)
                {
                    User.Press(form, "Avbryt");
                }
                else if (User.MessageOf(form) != null)
                {
                    User.Press(form, "OK");
                }
            }))
            {
                RunProgram();
                Assert.Contains("Terminaltyp måste väljas. Programmet avslutas.", user.Messages);
            }
            // Avbryt leaves the type unchosen, stored as -1, and the program quits with a message.
            Assert.Equal(-1, Settings.Default.TerminalType);
        }
    }
}
