using System;
using System.Windows.Forms;

namespace GartaVan
{
    static class Program
    {
        /// <summary>
        /// The application's entry point. The scanner's buttons start it with arguments
        /// (see the mainForm constructor).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainForm(args));
        }
    }
}
