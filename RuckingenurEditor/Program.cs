using System;
using System.Windows.Forms;
namespace RuckingenurEditor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the main editor form on this thread until it closes. Windows Forms needs the
            // STAThread attribute here.
            Application.Run(new frmMain());
        }
    }
}
