/*
 * Sets outgoing connections to TLS 1.2 and turns on visual styles, then runs the
 * OrdersManager.Main form as the application's message loop.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace AppStartup
{
    static class Program
    {
        /// <summary>
        /// Punkt wejścia głównego programu.
        /// </summary>
        [STAThread]
        static void Main()
        {
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            Application.EnableVisualStyles();
            // Must run before any form is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OrdersManager.Main());
        }
    }
}
