using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace OrdersManager.Tests
{
    /// <summary>
    /// Runs the program's windows in a test as the program runs them, on a UI thread of their own, with the modal
    /// dialogs they open answered as a user would answer them.
    /// </summary>
    internal static class Ui
    {
        private class UiContext : SynchronizationContext
        {
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state) => Queue.Add(() => d(state));
        }

        /// <summary>
        /// Runs body on a thread of its own that handles the windows' messages and body's continuations in turn, like
        /// the program's UI thread: the progress windows are updated through Invoke, which waits for that thread.
        /// (Mono's WindowsFormsSynchronizationContext sends every continuation to the first thread that made a control.)
        /// </summary>
        public static void Run(Func<Task> body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                WindowsFormsSynchronizationContext.AutoInstall = false;
                var context = new UiContext();
                SynchronizationContext.SetSynchronizationContext(context);
                try
                {
                    var task = body();
                    while (!task.IsCompleted)
                    {
                        Application.DoEvents();
                        if (context.Queue.TryTake(out var next, 10))
                            next();
                    }
                    error = task.Exception?.InnerException;
                }
                catch (Exception e)
                {
                    // Thrown out of a window's handler, where it would end the program.
                    error = e;
                }
            });
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Hands every open window to answer every 50 ms, so that the dialogs a window opens with ShowDialog or
        /// MessageBox.Show are filled in and closed. Dispose the timer to stop.
        /// </summary>
        public static System.Windows.Forms.Timer Answer(Action<Form> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    answer(form);
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Closes each message box that is shown, as its OK button would, and adds its text to shown. Dispose the timer
        /// to stop.
        /// </summary>
        public static System.Windows.Forms.Timer CloseMessages(List<string> shown) => Answer(form =>
        {
            // The text of Mono's message box form; other windows have no such field.
            if (form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) is string text)
            {
                shown.Add(text);
                form.Close();
            }
        });

        /// <summary>
        /// A window's control that the window keeps in a private field of that name.
        /// </summary>
        public static T Field<T>(Form form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Waits, handling the windows' messages, until done is true; fails after 20 s.
        /// </summary>
        public static async Task Until(Func<bool> done)
        {
            for (int i = 0; !done(); i++)
            {
                if (i == 1000)
                    throw new TimeoutException();
                await Task.Delay(20);
            }
        }
    }
}
