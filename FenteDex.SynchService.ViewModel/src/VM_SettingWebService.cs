/*
 * Saves the web-service integration settings taken from FileCommon: the export and import URLs,
 * the user and the password. The Save command is enabled only while FileCommon reports these
 * settings as valid. When it runs, it encrypts the password, writes the four values into the
 * application settings and saves them. It then reports success, or the full exception text,
 * through the MVVM Light messenger. Unlike the replication screen, nothing is tested before
 * saving.
 */
using System;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;

using FenteDex.Framework.Infra.Mensagens;


namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Configurações para Integração via Web Service 
    /// </summary>
    public class VM_SettingWebService : Manager
    {
        #region Propriedades
        private RelayCommand<object> commandSave;
        #endregion

        #region Construtores
        public VM_SettingWebService()
        {
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Cached after first access, so bindings keep one command instance.
        /// </summary>
        public ICommand Save
        {
            get
            {
                if (commandSave == null)
                {
                    commandSave =
                        new RelayCommand<object>((param) =>
                        {
                            _Save();
                        }, (param) => this.CanSave
                        );
                }
                return commandSave;
            }
        }

        private void _Save()
        {
            var senha = string.Empty;
            try
            {

                try
                {
                    // The stored value may be plain text or already encrypted; if decryption fails
                    // it is taken as plain text, so the value is encrypted exactly once.
                    senha = Cripto.DoDecryption(FileCommon.SettingWsPassword);
                }
                catch (Exception)
                {
                    senha = FileCommon.SettingWsPassword;
                }

                Properties.CommonFile.Default.Setting_WSExport = FileCommon.SettingWsExport;
                Properties.CommonFile.Default.Setting_WSImport = FileCommon.SettingWsImport;
                Properties.CommonFile.Default.Setting_WSUser = FileCommon.SettingWsUser;
                // FileCommon.SettingWsPassword is not updated; only the saved setting holds the
                // encrypted form.
                Properties.CommonFile.Default.Setting_WSPassword = Cripto.DoEncryption(senha);

                Properties.CommonFile.Default.Save();

                Messenger.Default.Send(new NotificationMessage("Salvo com sucesso as configurações de Integração!"), this);

            }
            catch (Exception ex)
            {
                // Concatenating ex calls its ToString(), so the message includes the exception
                // type and stack trace.
                Messenger.Default.Send(new ErrorHandlingMessage("Ocorreu um erro ao salvar!\nDescrição: " + ex, "FenteDex"), this);
            }

        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Only the web-service settings are checked, so the database credentials and local
        /// settings do not affect this command.
        /// </summary>
        private bool CanSave
        {
            get
            {
                if (!FileCommon.IsValidSettingExchangeWebService)
                    return false;

                return true;
            }
        }
        #endregion
    }
}
