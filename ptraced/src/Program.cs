using System;
using System.Windows.Forms;

namespace ptraced
{
    static class Program
    {
        /// <summary>
        /// Opens the trace files named on the command line.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var mainForm = new MainForm();
            mainForm.OpenTraceFiles(args);
            Application.Run(mainForm);
        }
    }
}
