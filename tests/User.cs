using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DagsAvslut.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DagsAvslut.Tests
{
    /// <summary>
    /// Plays the user of the program's windows: each modal window that opens (with everyWindow,
    /// each window) is handed once to the test's answer on its own thread; the title of every
    /// window and the text of every message box are kept. What the answer throws is thrown again
    /// by Dispose.
    /// </summary>
    sealed class User : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Titles = new List<string>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private readonly Action<Form> _answer;
        private readonly bool _everyWindow;
        private readonly System.Threading.Timer _watch;
        private Exception _failure;

        public User(Action<Form> answer, bool everyWindow = false)
        {
            _answer = answer;
            _everyWindow = everyWindow;
            _watch = new System.Threading.Timer(Look, null, 100, 100);
        }

        /// <summary>
        /// Saves every setting at its default, as on a new install, but for the terminal type.
        /// </summary>
        public static void FreshSettings(int terminalType)
        {
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                Settings.Default[property.Name] = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString((string)property.DefaultValue);
            }
            Settings.Default.TerminalType = terminalType;
            Settings.Default.Save();
        }

        public static ReconciliationForm OpenMainWindow()
        {
            ReconciliationForm main = new ReconciliationForm();
            main.Show();
            WaitFor(() => main.Visible);
            return main;
        }

        /// <summary>
        /// The text of a message box, else null.
        /// </summary>
        public static string MessageOf(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return text == null ? null : (string)text.GetValue(form);
        }

        public static void Press(Form form, string buttonText)
        {
            Find<Button>(form, b => b.Text == buttonText).PerformClick();
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                if (found != null && match(found))
                {
                    return found;
                }
                found = Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Pumps the test thread's messages until the condition holds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private void Look(object state)
        {
            Form[] forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return;
            }
            foreach (Form form in forms)
            {
                lock (_seen)
                {
                    if (!form.Visible || !form.IsHandleCreated || !(form.Modal || _everyWindow) || !_seen.Add(form))
                    {
                        continue;
                    }
                }
                form.BeginInvoke(new MethodInvoker(() => Answer(form)));
            }
        }

        /// <summary>
        /// A form that a modal window covers is disabled; it is answered once that window is gone.
        /// </summary>
        private void Answer(Form form)
        {
            if (!form.Enabled)
            {
                lock (_seen)
                {
                    _seen.Remove(form);
                }
                return;
            }
            string message = MessageOf(form);
            lock (Messages)
            {
                Titles.Add(form.Text);
                if (message != null)
                {
                    Messages.Add(message);
                }
            }
            try
            {
                _answer(form);
            }
            catch (Exception ex)
            {
                _failure = _failure ?? ex;
            }
        }

        public void Dispose()
        {
            _watch.Dispose();
            if (_failure != null)
            {
                throw new Exception("The answer failed", _failure);
            }
        }
    }
}
