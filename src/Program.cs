/*
 * Runs MainForm in a single-threaded apartment until its window closes.
 */
using System;
using System.Windows.Forms;

namespace LanviNo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
