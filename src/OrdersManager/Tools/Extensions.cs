/*
 * Small shared helpers: hashing text to a hex digest, running an action on a control's UI thread,
 * showing a message box through an open form, turning on a grid's hidden double buffering, and an
 * ordinal substring test that can ignore case. ShowMessageOnMainThread builds on
 * InvokeOnUiThreadIfRequired, so a message raised on a worker thread appears on the thread that
 * owns that form.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace OrdersManager.Tools
{
    public static class Extensions
    {
        public const string Delimeter = "|";

        /// <summary>
        /// SHA-256 of the UTF-8 bytes, as lowercase hex without separators.
        /// </summary>
        public static string CalculateSHA256Hash(string text)
        {
            // A new SHA256 is made and disposed on each call, and "x2" writes each of the 32
            // digest bytes as two hex digits, giving 64 characters.
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        public static void InvokeOnUiThreadIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }

        public static void ShowMessageOnMainThread(string message)
        {
            // Application.OpenForms keeps opening order, so this is the earliest form still open;
            // with none open, the box is shown on the calling thread.
            var mainForm = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (mainForm == null)
                MessageBox.Show(message);
            else
                mainForm.InvokeOnUiThreadIfRequired(() => MessageBox.Show(message));
        }

        public static void DoubleBuffered(this DataGridView dgv, bool setting = true)
        {
            // DoubleBuffered is protected on Control, so it is set by reflection to cut flicker
            // while the grid repaints.
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dgv, setting, null);
        }

        public static bool Contains(this string source, string value, bool ignoreCase)
        {
            return source.IndexOf(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0;
        }
    }
}
