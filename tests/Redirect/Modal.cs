using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.Redirect
{
    /// <summary>
    /// Plays the user in the modal windows that a panel opens (its dialogs, message boxes and
    /// file dialogs): a WinForms timer, which keeps ticking inside their message loops, hands the
    /// topmost window of this thread to the next step once that step accepts it. A window that no
    /// step accepts for a minute is cancelled and noted in Messages, so a test fails instead of
    /// hanging; a minute, so that a window that closes on its own (the upload progress window) is
    /// not cancelled while it still works, even on a busy machine.
    /// </summary>
    internal sealed class Modal : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Queue<KeyValuePair<Predicate<Form>, Action<Form>>> _steps = new Queue<KeyValuePair<Predicate<Form>, Action<Form>>>();
        private readonly Timer _timer = new Timer { Interval = 50 };
        private int _idleTicks;
        private bool _posted;

        /// <summary>The texts of the message boxes answered so far, and any window nobody answered.</summary>
        public readonly List<string> Messages = new List<string>();

        public Modal()
        {
            // Mono's WindowsFormsSynchronizationContext posts (a BackgroundWorker's progress and
            // completion) to one control made on the first thread that used it; xunit may run this
            // test on another thread, where a window waiting for such a post would never close.
            FieldInfo marshal = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            if (((Control)marshal.GetValue(null)).InvokeRequired)
            {
                Control control = new Control();
                control.CreateControl();
                marshal.SetValue(null, control);
            }
            this._timer.Tick += this.Tick;
            this._timer.Start();
        }

        /// <summary>Steps left over; 0 once every window expected has come.</summary>
        public int Pending => this._steps.Count;

        /// <summary>Acts on the next window of type T.</summary>
        public Modal On<T>(Action<T> act) where T : Form
        {
            this._steps.Enqueue(new KeyValuePair<Predicate<Form>, Action<Form>>(f => f is T, f => act((T)f)));
            return this;
        }

        /// <summary>Notes the text of the next message box and closes it with the answer.</summary>
        public Modal Answer(DialogResult answer)
        {
            this._steps.Enqueue(new KeyValuePair<Predicate<Form>, Action<Form>>(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                // Mono's message box draws its text itself and keeps it in this field.
                this.Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                f.DialogResult = answer;
            }));
            return this;
        }

        /// <summary>Accepts the next file dialog with the file name it was given.</summary>
        public Modal AcceptFile()
        {
            this._steps.Enqueue(new KeyValuePair<Predicate<Form>, Action<Form>>(f => f.AcceptButton != null && f.GetType().FullName.Contains("CommonDialog"), f => ((Button)f.AcceptButton).PerformClick()));
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => !f.InvokeRequired && f.Visible && f.Modal);
            if (top == null)
                return;
            if (this._posted)
                return;
            if (this._steps.Count > 0 && this._steps.Peek().Key(top))
            {
                this._idleTicks = 0;
                // Mono does not tick a timer again while its Tick runs, so the action runs after
                // this Tick returns: then the window the action opens gets ticks of its own.
                Action<Form> act = this._steps.Dequeue().Value;
                this._posted = true;
                top.BeginInvoke((MethodInvoker)(() =>
                {
                    this._posted = false;
                    act(top);
                }));
            }
            else if (++this._idleTicks > 1200)
            {
                this._idleTicks = 0;
                this.Messages.Add("unanswered: " + top.GetType().Name + " " + top.Text);
                top.DialogResult = DialogResult.Cancel;
            }
        }

        public void Dispose()
        {
            this._timer.Dispose();
        }

        /// <summary>A private field of a form or panel, as the designer named it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        /// <summary>Raises a control's event the way a user's action does (OnDoubleClick, OnKeyDown).</summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, Any).Invoke(control, new object[] { e });
        }
    }
}
