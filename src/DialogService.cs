/*
 * Wraps MessageBox.Show in four helpers that differ only in buttons and icon. Each one uses the
 * same caption, built from the application's product name and version, so every dialog carries one
 * title. ShowQuestion is the only helper offering Yes/No, so it is the only result worth testing
 * against anything but OK.
 */
using System.Windows.Forms;

namespace DagsAvslut
{
    static class DialogService
    {
        public static DialogResult ShowQuestion(string text)
        {
            return MessageBox.Show(text, 
                GenerateCaption(), 
                MessageBoxButtons.YesNo, 
                MessageBoxIcon.Question);
        }

        public static DialogResult ShowError(string text)
        {
            return MessageBox.Show(text,
                GenerateCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }

        public static DialogResult ShowInformation(string text)
        {
            return MessageBox.Show(text,
                GenerateCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }

        public static DialogResult ShowWarning(string text)
        {
            return MessageBox.Show(text,
                GenerateCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
        }

        static string GenerateCaption()
        {
            return string.Format(
                "{0} {1}",
                Application.ProductName,
                Application.ProductVersion);
        }
    }
}
