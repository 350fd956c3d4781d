/*
 * Exposes a Save command that stores the inherited Settings, and a check that the four connection
 * fields are filled.
 */
using System.Security;
using System.Text;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenteDex.Framework.Infra.Security;
using FenteDex.Update.Client.Model;

namespace FenteDex.Update.Client.ViewModel
{
    public class ConfigController : BaseController
    {
        private RelayCommand commandSave;

        /// <summary>
        /// Returns false at the first empty field among server, user, password and catalog. It
        /// returns true only when all four hold text.
        /// </summary>
        private bool ValidateSettings()
        {
            var errorMessage = new StringBuilder();

            if (string.IsNullOrEmpty(Settings.ServerName))
                return false;

            if (string.IsNullOrEmpty(Settings.UserId))
                return false;

            if (string.IsNullOrEmpty(Settings.Pwd))
                return false;

            if (string.IsNullOrEmpty(Settings.InitialCatalog))
                return false;

            return true;
        }

        private string EncryptPwd(string pwd)
        {
            string plainPwd = string.Empty;

            try
            {
                plainPwd = Cripto.DoDecryption(pwd);
            }
            catch
            {
                plainPwd = pwd;
            }

            return Cripto.DoEncryption(plainPwd);
        }

        public ICommand Save
        {
            // The command is built once and reused, and Settings.Save encrypts the password before
            // storing it.
            get { return commandSave ?? (commandSave = new RelayCommand(() => { Settings.Save(); })); }
        }
    }
}
