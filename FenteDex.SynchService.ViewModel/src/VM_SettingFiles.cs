/*
 * Lets the user pick the import and export folders for file-based integration and keep them. The
 * two folder commands open a FolderBrowserDialog, write the chosen path into FileCommon, and then
 * raise a "FileCommon" change notification so bound fields read it again. Save copies both paths
 * from FileCommon into the application settings and saves them. Save is enabled only while
 * FileCommon reports the exchange-file settings as valid. Each outcome is reported through the
 * MVVM Light messenger rather than shown directly.
 */
using System;
using System.Windows.Input;
using System.Windows.Forms;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Configurações para os arquivos de integração
    /// </summary>
    public class VM_SettingFiles : Manager
    {
        private RelayCommand<object> _commandSave;
        private RelayCommand<object> _commandSearchFileImport;
        private RelayCommand<object> _commandSearchFileExport;

        #region Construtores
        public VM_SettingFiles()
        {
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Created on first access and cached, so every binding gets the same instance; whether it
        /// can run is decided by CanSave each time CanExecute is asked.
        /// </summary>
        public ICommand Save
        {
            get
            {
                if (_commandSave == null)
                {
                    _commandSave =
                        new RelayCommand<object>((param) =>
                        {
                            save();
                        }, (param) => this.CanSave
                        );
                }
                return _commandSave;
            }
        }

        /// <summary>
        /// No CanExecute predicate is given, so the folder picker is always available, even while
        /// the current settings are invalid.
        /// </summary>
        public ICommand SearchFileImport
        {
            get
            {
                if (_commandSearchFileImport == null)
                {
                    _commandSearchFileImport =
                        new RelayCommand<object>((param) =>
                        {
                            searchFileImport();
                        });
                }
                return _commandSearchFileImport;
            }
        }

        public ICommand SearchFileExport
        {
            get
            {
                if (_commandSearchFileExport == null)
                {
                    _commandSearchFileExport =
                        new RelayCommand<object>((param) =>
                        {
                            searchFileExport();
                        });
                }
                return _commandSearchFileExport;
            }
        }

        /// <summary>
        /// Salva as modificações
        /// </summary>
        private void save()
        {
            // Only the two folder paths are assigned here and other settings keep their values,
            // but Save() persists the whole settings object.
            try
            {
                Properties.CommonFile.Default.Setting_FilesExport = FileCommon.SettingFilesExport;
                Properties.CommonFile.Default.Setting_FilesImport = FileCommon.SettingFilesImport;

                Properties.CommonFile.Default.Save();

                Messenger.Default.Send(new NotificationMessage("Salvo com sucesso as configurações de Integração!"), this);

            }
            catch (Exception ex)
            {
                // Appending ex uses its ToString(), so the user sees the exception type and stack
                // trace, not just the message.
                Messenger.Default.Send(new ErrorHandlingMessage("Ocorreu um erro ao salvar!\nDescrição: " + ex, "FenteDex"), this);
            }

        }

        private void searchFileImport()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                FileCommon.SettingFilesImport = folderBrowserDialog.SelectedPath;
            }

            // Raised even when the dialog is cancelled; the binding then just reads the unchanged
            // value again.
            OnPropertyChanged("FileCommon");

        }

        /// <summary>
        /// Works like searchFileImport, but for the export folder; a cancelled dialog keeps the
        /// previous path.
        /// </summary>
        private void searchFileExport()
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                FileCommon.SettingFilesExport = folderBrowserDialog.SelectedPath;
            }

            OnPropertyChanged("FileCommon");

        }
        #endregion

        #region Propriedades
        private bool CanSave
        {
            get
            {
                // The command stays disabled until the exchange folder settings are valid.
                if (!FileCommon.IsValidSettingExchangeFiles)
                    return false;

                return true;
            }
        }
        #endregion
    }
}
