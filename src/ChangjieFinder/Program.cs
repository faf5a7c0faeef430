/*
 * Starts the program by running the main window on a single-threaded apartment thread.
 */
using System;
using System.Windows.Forms;

namespace ChangjieFinder
{
    static class Program
    {
        /// <summary>
        /// 程式進入點：開啟主視窗。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
