/*
 * View model for the settings screen: it exposes the company and integration type choices, builds
 * the lists that feed them, and offers Save and Parametrization commands. Choosing a company
 * changes which integration types Services offers. Save is enabled only when CanSave passes the
 * credential, local and type-specific checks; _Save then stores the settings, tests the database
 * connection and persists only on success. Parametrization sends a message under a token chosen by
 * the integration type.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.Infra.Security;
using FenteDex.SynchService.ModelPdv;
using System.Collections.ObjectModel;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Configurações de conexão, e tipo de integração
    /// </summary>
    public class VM_Main : Manager
    {
        #region Propriedades

        private RelayCommand<object> _commandSave;
        private RelayCommand<object> _commandParametrization;

        /// <summary>
        /// Created once on first access; RelayCommand uses CanSave as its can-execute test.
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
                            _Save();
                        }, (param) => this.CanSave
                        );
                }
                return _commandSave;
            }
        }

        /// <summary>
        /// Has no can-execute test, so it is always enabled.
        /// </summary>
        public ICommand Parametrization
        {
            get
            {
                if (_commandParametrization == null)
                {
                    _commandParametrization =
                        new RelayCommand<object>((param) =>
                        {
                            parametrization();
                        }
                        );
                }
                return _commandParametrization;
            }
        }

        /// <summary>
        /// Reads and writes FileCommon.LocalTypeIntegration directly; nothing is persisted until
        /// _Save.
        /// </summary>
        public int ChoiceServices
        {
            get
            {
                return FileCommon.LocalTypeIntegration;
            }
            set
            {
                FileCommon.LocalTypeIntegration = value;
            }
        }

        /// <summary>
        /// Read-only view of the same value.
        /// </summary>
        public int ChoiceServicesIndex
        {
            get
            {
                return FileCommon.LocalTypeIntegration;
            }
        }

        /// <summary>
        /// Builds a new collection on each read: BeltaDex offers Replication, ExchangeFiles and
        /// DashBoard, and an unknown company code yields an empty list.
        /// </summary>
        public ObservableCollection<objDictionary> Services
        {
            get
            {
                //listar os tipos de integração de acordo com a empresa selecionada!

                switch (FileCommon.LocalCompanyIntegration)
                {
                    //BeltaDex
                    case (int)Resources.CompanyIntegration.BeltaDex:
                        return new ObservableCollection<objDictionary>
                    {
                        new objDictionary{ ID = (int)Resources.TypeService.Replication, Name = ((Resources.TypeService.Replication)).GetStringValue()},
                        new objDictionary{ ID = (int)Resources.TypeService.ExchangeFiles, Name = ((Resources.TypeService.ExchangeFiles)).GetStringValue()},
                        new objDictionary{ ID = (int)Resources.TypeService.DashBoard, Name = ((Resources.TypeService.DashBoard)).GetStringValue()}
                    };
                    //Solravik
                    //Sankhya
                    case (int)Resources.CompanyIntegration.SOLRAVIK:
                    // SOLRAVIK and Sankhya offer file exchange and web service but no replication or
                    // dashboard.
                    case (int)Resources.CompanyIntegration.Sankhya:
                        return new ObservableCollection<objDictionary>
                    {
                        new objDictionary{ ID = (int)Resources.TypeService.ExchangeFiles, Name = ((Resources.TypeService.ExchangeFiles)).GetStringValue()},
                        new objDictionary{ ID = (int)Resources.TypeService.ExchangeWebService, Name = ((Resources.TypeService.ExchangeWebService)).GetStringValue()}
                    };
                    default:

                        return new ObservableCollection<objDictionary>();
                }
            }

        }

        public int ChoiceCompanies
        {
            get
            {
                return FileCommon.LocalCompanyIntegration;
            }
            set
            {
                //Usado para habilitar / desablitar tipos de integração
                //SOLRAVIK e SANKHYA não tem replicação
                FileCommon.LocalCompanyIntegration = value;

                // Raised so a bound list re-reads Services after the company changes.
                OnPropertyChanged("Services");

                OnPropertyChanged("FileCommon.LocalCompanyIntegration");
            }
        }

        public int ChoiceCompaniesIndex
        {
            get
            {
                return FileCommon.LocalCompanyIntegration;
            }
        }

        /// <summary>
        /// Fixed list built anew on each read, in the order BeltaDex, Sankhya, SOLRAVIK.
        /// </summary>
        public ObservableCollection<objDictionary> Companies
        {
            get
            {
                return new ObservableCollection<objDictionary>
                {
                    new objDictionary{ ID = (int)Resources.CompanyIntegration.BeltaDex, Name = ((Resources.CompanyIntegration.BeltaDex)).GetStringValue()},
                    new objDictionary{ ID = (int)Resources.CompanyIntegration.Sankhya, Name = ((Resources.CompanyIntegration.Sankhya)).GetStringValue()},
                    new objDictionary{ ID = (int)Resources.CompanyIntegration.SOLRAVIK, Name = ((Resources.CompanyIntegration.SOLRAVIK)).GetStringValue()}
                };
            }

        }

        #endregion

        #region Metodos

        /// <summary>
        /// Salva as modificações
        /// </summary>
        private void _Save()
        {
            // Copies the in-memory settings into Properties.CommonFile.Default, refreshes the
            // connection strings, opens a test connection and calls Save only after it succeeds;
            // any failure stops the service and sends an ErrorHandlingMessage instead of the
            // success notification.
            var senha = string.Empty;

            try
            {
                Cursor = Cursors.Wait;
                OnPropertyChanged("Cursor");
                try
                {
                    // A failed decryption is taken to mean the stored password is still plain
                    // text; either way the value is encrypted once below, so an already encrypted
                    // password is not encrypted twice.
                    senha = Cripto.DoDecryption(FileCommon.CredentialPassword);
                }
                catch (Exception)
                {
                    senha = FileCommon.CredentialPassword;
                }

                // Written back to FileCommon before the test, so the in-memory password stays
                // encrypted even if the save later fails.
                FileCommon.CredentialPassword = Cripto.DoEncryption(senha);

                Properties.CommonFile.Default.Credential_Server = FileCommon.CredentialServer;
                Properties.CommonFile.Default.Credential_UserId = FileCommon.CredentialUserId;
                Properties.CommonFile.Default.Credential_Password = FileCommon.CredentialPassword;
                Properties.CommonFile.Default.Credential_DataBase = FileCommon.CredentialDataBase;

                Properties.CommonFile.Default.Local_IntervalImport = FileCommon.LocalInterval;
                Properties.CommonFile.Default.Local_CompanyIntegration = FileCommon.LocalCompanyIntegration;
                Properties.CommonFile.Default.Local_TypeIntegration = FileCommon.LocalTypeIntegration;
                Properties.CommonFile.Default.Local_UrlWsUs = FileCommon.LocalUrlWsUs;

                Properties.CommonFile.Default.Setting_WSDateInitial = FileCommon.SettingWsDateInitial;
                Properties.CommonFile.Default.Setting_WsTankTracker = FileCommon.SettingWsTankTracker;

                //Atualiza as strings de conexão
                ChangeStringConection();

                //testa a conexão com o banco de dados
                DBModel ctxTest = new DBModel();
                // Opening throws when the server or credentials are wrong, which sends control to
                // the catch and skips Save.
                ctxTest.Database.Connection.Open();

                //se não existir o banco interrompe
                if (!ctxTest.Database.Exists())
                {
                    throw new InvalidOperationException("Base de dados inexistente.");
                }


                // Reached only after the connection opened and the database exists, so settings
                // that fail the test are never persisted.
                Properties.CommonFile.Default.Save();

                Messenger.Default.Send(new NotificationMessage("Salvo com sucesso!"), this);
            }
            catch (Exception ex)
            {
                //interromper serviço
                Common.ParaServico(ConstNameService);

                // The service is stopped before the error is reported, so a bad configuration also
                // halts synchronization.
                Messenger.Default.Send(new ErrorHandlingMessage("Verifique as configuração de conexão! \nSegue a descrição de Erro:\n - " + ex.Message, "FenteDex"), this);
            }
            finally
            {
                // Runs on both paths so the busy cursor is always restored.
                Cursor = Cursors.Arrow;
                OnPropertyChanged("Cursor");
            }
        }

        /// <summary>
        /// ExchangeWebService and DashBoard share the "ParametrizationWs" token, and an integration
        /// type missing from the switch sends nothing.
        /// </summary>
        private void parametrization()
        {
            Cursor = Cursors.AppStarting;
            OnPropertyChanged("Cursor");
            switch (FileCommon.LocalTypeIntegration)
            {
                //Arquivos
                case (int)Resources.TypeService.ExchangeFiles:
                    // A new Messenger instance is the payload; receivers are told apart only by
                    // the token string.
                    Messenger.Default.Send(new Messenger(), "ParametrizationFile");
                    break;
                //Excanhgedados WS
                case (int)Resources.TypeService.ExchangeWebService:
                    //Genericos
                    Messenger.Default.Send(new Messenger(), "ParametrizationWs");
                    break;
                //Excanhgedados WS
                case (int)Resources.TypeService.DashBoard:
                    //Genericos
                    Messenger.Default.Send(new Messenger(), "ParametrizationWs");
                    break;
                //Replication WS
                case (int)Resources.TypeService.Replication:
                    Messenger.Default.Send(new Messenger(), "ReplicationWs");
                    break;

            }

            // Set back in the same call, so the AppStarting cursor shows only while the message is
            // being sent.
            Cursor = Cursors.Arrow;
            OnPropertyChanged("Cursor");
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Checks credentials and local settings first, then the settings that match the
        /// integration type; DashBoard is validated like ExchangeWebService, and a type missing
        /// from the switch needs only the first two checks.
        /// </summary>
        private bool CanSave
        {
            get
            {
                //Verifica as configurações de banco de dados
                if (!FileCommon.IsValidCredential)
                    return false;

                //Verifica as configurações locais de SS
                if (!FileCommon.IsValidLocal)
                    return false;

                //Verifica de acordo com o tipo de integração
                switch (FileCommon.LocalTypeIntegration)
                {
                    case (int)Resources.TypeService.ExchangeFiles:
                        if (!FileCommon.IsValidSettingExchangeFiles)
                            return false;
                        break;
                    case (int)Resources.TypeService.ExchangeWebService:
                    case (int)Resources.TypeService.DashBoard:
                        if (!FileCommon.IsValidSettingExchangeWebService)
                            return false;
                        break;
                    case (int)Resources.TypeService.Replication:
                        if (!FileCommon.IsValidSettingReplication)
                            return false;
                        break;
                }

                return true;


            }
        }
        #endregion
    }
}
