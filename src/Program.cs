/*
 * Starts the Windows Forms application on a single-threaded apartment thread and runs MainFrm as
 * the main window until that window closes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace RenleTia
{
    internal static class Program
    {
        [STAThread]
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MainFrm());
        }
    }
}
