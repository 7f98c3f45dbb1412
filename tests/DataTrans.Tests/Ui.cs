/*
 * One background STA thread runs every queued action in order and owns a WinForms timer. Every 100
 * ms that timer closes forms named MessageBoxForm, recording their text, and offers other open
 * forms to OnDialog. Tests post work through Run, which blocks until the action ends and rethrows
 * its exception on the test thread. Messages and OnDialog are shared by all tests and cleared by
 * Reset. Call, Get and Click reach non-public instance members by reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataTrans.Tests
{
    /// <summary>
    /// Runs the window on one UI thread, answers its message boxes and dialogs, and reaches
    /// its private handlers the way the designer wires them.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// The queue is unbounded, so Add never blocks, and the UI thread takes actions in the
        /// order they were added.
        /// </summary>
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static System.Windows.Forms.Timer _timer;

        /// <summary>Texts of the message boxes shown since the last Reset.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Handles any other dialog that opens, on each tick until it returns true; it
        /// posts clicks with BeginInvoke so that a message box they raise is answered too.</summary>
        public static Func<Form, bool> OnDialog;

        static Ui()
        {
            // The static constructor starts this thread once, on the first use of Ui.
            Thread thread = new Thread(() =>
            {
                // An exception thrown inside a UI event handler is recorded as a message rather
                // than ending the run, so AssertShown reports it in its failure text.
                Application.ThreadException += (s, e) =>
                {
                    lock (Messages)
                    {
                        Messages.Add("exception: " + e.Exception);
                    }
                };
                // The timer is created on the UI thread, so its ticks arrive only while that
                // thread pumps messages. This happens inside a modal dialog's loop or during
                // DoEvents, and it is how a dialog opened by a queued action gets answered.
                _timer = new System.Windows.Forms.Timer { Interval = 100 };
                _timer.Tick += (s, e) => AnswerDialogs();
                _timer.Start();
                // This loop blocks waiting for actions and never ends; the thread stops only with
                // the process.
                foreach (Action action in Queue.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // Background, so the test host can exit while this thread waits.
            thread.IsBackground = true;
            // STA is required for WinForms windows and common dialogs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Reset()
        {
            lock (Messages)
            {
                Messages.Clear();
            }
            OnDialog = null;
        }

        public static void Run(Action action)
        {
            Exception error = null;
            // Set in finally, so the waiting test thread is released even when the action throws.
            ManualResetEventSlim done = new ManualResetEventSlim();
            Queue.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    done.Set();
                }
            });
            // Run must never be called from inside a queued action: the UI thread would wait on an
            // action that only it can run.
            done.Wait();
            if (error != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the original stack trace.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Pumps the UI thread's messages until the condition holds.</summary>
        public static void PumpUntil(Func<bool> condition, int timeoutMs = 120000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // PumpUntil must run on the UI thread, because DoEvents pumps only the calling
            // thread's messages.
            while (!condition())
            {
                Assert.True(sw.ElapsedMilliseconds < timeoutMs, "timed out waiting on the window");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static void AnswerDialogs()
        {
            // The list is copied first, so forms that close during the loop do not alter the
            // collection being walked.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    lock (Messages)
                    {
                        // Reads the form's non-public msgbox_text field.
                        Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    }
                    // Setting DialogResult on a modal form closes it, which answers OK.
                    form.DialogResult = DialogResult.OK;
                }
                else if (!(form is FrmMain) && OnDialog != null && OnDialog(form))
                {
                    OnDialog = null;
                }
            }
        }

        public static void AssertShown(string text)
        {
            lock (Messages)
            {
                Assert.True(Messages.Any(m => m.Contains(text)), "no message box with [" + text + "] among: " + string.Join(" | ", Messages));
            }
        }

        public static bool Shown(string text)
        {
            lock (Messages)
            {
                return Messages.Any(m => m.Contains(text));
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                // The lookup is by name only, so an overloaded name throws
                // AmbiguousMatchException.
                return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // Never reached, since Throw always throws; it lets the catch block end without
                // returning a value.
                throw;
            }
        }

        /// <summary>Clicks a control's handler as the designer wires it.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, form, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        public static Control Find(Control parent, string name)
        {
            // Searches all descendants and takes the first match; when nothing matches, the
            // indexer throws.
            return parent.Controls.Find(name, true)[0];
        }
    }
}
