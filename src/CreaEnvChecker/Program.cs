/*
 * Enables visual styles, selects GDI-based text rendering for controls, then runs MainForm on this
 * STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace CreaEnvChecker
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
