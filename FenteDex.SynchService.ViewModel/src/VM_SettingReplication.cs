/*
 * Edits the replication settings held in FileCommon: server, database, user and password, plus the
 * export and import web service URLs. Save writes them into the application settings with the
 * password encrypted once, and it does not check them first. TestConection, which is enabled under
 * the same condition, checks the setup from end to end in this order. It opens the local database
 * and reads the local company's CNPJ. It then registers a connection named after that CNPJ on the
 * export web service, using the replication credentials, and asks the same service for the company
 * under that name. Success or failure is reported as a message through the MVVM Light messenger.
 */
using System;

using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.ServiceModel;


using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.SynchService.ModelPdv;
using FenteDex.Framework.Infra.Security;

namespace FenteDex.SynchService.ViewModel
{
    public class VM_SettingReplication : Manager
    {
        #region Propriedades

        private RelayCommand<object> commandSave;
        private RelayCommand<object> commandTestConection;
        #endregion

        #region Construtores

        public VM_SettingReplication()
        {
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Created once on first access; the predicate keeps the command disabled whenever CanSave
        /// is false.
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

        public ICommand TestConection
        {
            get
            {
                if (commandTestConection == null)
                {
                    commandTestConection =
                        new RelayCommand<object>((param) =>
                        {
                            // Uses the same condition as Save, so both commands are enabled and
                            // disabled together.
                            _TestConection();
                        }, (param) => this.CanSave
                        );
                }
                return commandTestConection;
            }
        }

        /// <summary>
        /// Persists the current FileCommon values only and does not run the connection test, so
        /// credentials that cannot connect can still be saved.
        /// </summary>
        private void _Save()
        {
            var senha = string.Empty;
            try
            {
                try
                {
                    senha = Cripto.DoDecryption(FileCommon.SettingRpPassword);
                }
                catch (Exception)
                {
                    senha = FileCommon.SettingRpPassword;
                }

                Properties.CommonFile.Default.Setting_RplServer = FileCommon.SettingRpServer;
                Properties.CommonFile.Default.Setting_RplDataBase = FileCommon.SettingRpDataBase;
                Properties.CommonFile.Default.Setting_RplUserId = FileCommon.SettingRpUserId;
                // Encrypting the decrypted or plain value means the setting ends up encrypted
                // once. FileCommon.SettingRpPassword itself is left as it was.
                Properties.CommonFile.Default.Setting_RplPassword = Cripto.DoEncryption(senha);
                Properties.CommonFile.Default.Setting_Rpl_WSExport = FileCommon.SettingRpWsExport;
                Properties.CommonFile.Default.Setting_Rpl_WSImport = FileCommon.SettingRpWsImport;

                // Save() writes every property of the settings object, so values assigned there
                // earlier but not yet saved are persisted as well.
                Properties.CommonFile.Default.Save();

                Messenger.Default.Send(new NotificationMessage("Salvo com sucesso as configurações de Integração!"), this);

            }
            catch (FaultException ex)
            {
                Messenger.Default.Send(new ErrorHandlingMessage("Ocorreu um erro ao salvar!\nDescrição: " + ex, "FenteDex"), this);
            }
            catch (Exception ex)
            {
                Messenger.Default.Send(new ErrorHandlingMessage("Ocorreu um erro ao salvar!\nDescrição: " + ex, "FenteDex"), this);
            }

        }

        /// <summary>
        /// Works on the values currently in FileCommon, whether they have been saved or not, and
        /// writes no settings itself.
        /// </summary>
        private void _TestConection()
        {
            string senha = string.Empty;
            try
            {
                try
                {
                    senha = Cripto.DoDecryption(FileCommon.SettingRpPassword);
                }
                catch (Exception)
                {
                    senha = FileCommon.SettingRpPassword;
                }

                // The local database connection strings are rebuilt first, because the CNPJ below
                // is read from the local database.
                ChangeStringConection();

                //testa a conexão com o banco de dados
                DBModel ctxTest = new DBModel();
                // Any failure in this local check stops the test before anything is sent to the
                // web service.
                ctxTest.Database.Connection.Open();

                //se não existir o banco interrompe
                if (!ctxTest.Database.Exists())
                {
                    throw new InvalidOperationException("Base de dados inexistente.");
                }

                // First() throws when no company is registered, and a null CNPJ throws here too;
                // both end in the generic error message.
                string cnpj = ctxTest.Empresa.First().CNPJ.RemoveIlegalChars();

                // The connection is named ConstConnName plus the CNPJ, the same name the Get call
                // below sends as nameCnn.
                CredentialsServiceInfo informacoesConexao = new CredentialsServiceInfo
                                                                                                                    {
                                                                                                                        ConnectionStringName = ConstConnName + cnpj,
                                                                                                                        DataBase = FileCommon.SettingRpDataBase,
                                                                                                                        DataSource = FileCommon.SettingRpServer,
                                                                                                                        Password = senha,
                                                                                                                        UserId = FileCommon.SettingRpUserId
                                                                                                                    };

                // AdicionaNovaConexao no WS
                RestHelper.PostResponse<CredentialsServiceInfo>(FileCommon.SettingRpWsExport, "AddOrUpdateConnection", informacoesConexao, "", false);

                //obtem a empresa
                var listEmpresa = RestHelper.GetResponse<IList>(FileCommon.SettingRpWsExport, "Empresa/Get?nameCnn=", ConstConnName + cnpj + "&ext=json");

                //Cato o primeiro(deve conter apenas 1)
                string nextEmpresa = string.Empty;
                // Each item overwrites nextEmpresa, so if the service returns several companies
                // only the last one is checked. The test passes when that item deserializes to an
                // Empresa, and its CNPJ is not compared with the local one.
                foreach (var item in listEmpresa)
                {
                    nextEmpresa = item.ToString();
                }


                // An empty list leaves nextEmpresa empty; the test relies on deserialization
                // giving null in that case.
                if (Resources.DeserializerJson_Content<Empresa>(nextEmpresa) == null)
                {
                    // Thrown as a plain Exception, so it falls into the second catch and the user
                    // gets the communication-error text.
                    throw new Exception("Nenhuma empresa encontrada...");
                }

                // Reached only after the local database check, the connection registration and the
                // company lookup have all succeeded.
                Messenger.Default.Send(new NotificationMessage("Comunicação efetuada com sucesso!"), this);

            }
            catch (FaultException ex)
            {
                // FaultException gets the connection-error wording; every other failure, including
                // the no-company case and local database errors, goes to the next handler.
                Messenger.Default.Send(new ErrorHandlingMessage("Erro ao tentar conectar, checar configurações e tentar novamente!\nDescrição: " + ex, "FenteDex"), this);
            }
            catch (Exception ex)
            {
                Messenger.Default.Send(new ErrorHandlingMessage("Ocorreu um erro ao tentar comunicar!!!\nChecar configurações e tentar novamente.\n\nDescrição: \n" + ex, "FenteDex"), this);

            }
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// True only when FileCommon.IsValidSettingReplication holds; no other setting affects
        /// these two commands.
        /// </summary>
        private bool CanSave
        {
            get
            {
                if (!FileCommon.IsValidSettingReplication)
                    return false;

                return true;
            }
        }
        #endregion
    }
}
