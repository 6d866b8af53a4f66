/*
 * The application's entry point: it turns on visual styles and runs Form1 on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace _ring_woodham
{
    internal static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
