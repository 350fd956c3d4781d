using System;
using System.Windows.Forms;
using FenteDex.Admin.Security;

namespace FenteDex.Admin.TechAdmin
{
    /// <summary>
    /// The back office's start (not in the first commit): the login, then the main form with the
    /// logged-in user. A cancelled login ends the program.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (var login = new Login())
                if (login.Logon())
                    Application.Run(new MainForm(login));
        }
    }
}
