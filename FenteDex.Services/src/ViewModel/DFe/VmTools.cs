/*
 * Backs a tools screen for electronic fiscal documents: four commands forward a window-opening
 * request through the MvvmLight messenger, and two confirmed commands install or remove
 * certificate chains in the Windows certificate stores. The install and remove work runs on a
 * background task and walks the same six store pairs (Root, AuthRoot and CertificateAuthority,
 * under CurrentUser and LocalMachine). Every progress line goes through
 * UpdatedControlProgressClains, which marshals it to the UI dispatcher so the bound ProgressClains
 * text grows as work advances. A successful install stamps the update date and flag in the DFe
 * settings file, and a successful removal clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;

namespace FenteDex.Services.ViewModel.DFe
{
    /// <summary>
    /// View model for the tools screen; the Cursor property, OnPropertyChanged, SendMessage,
    /// CallbackReceived, IsUF_CFe_SAT and the settings helpers come from BaseController.
    /// </summary>
    public class VmTools : BaseController
    {
        #region Variables

        /// <summary>
        /// Holds the most recently started install or remove task; each confirmed run replaces the
        /// reference, and this class only assigns and starts it.
        /// </summary>
        Task taskExecute;

        private RelayCommand<object> cmd_DFe_AssistenteXml;
        private RelayCommand<object> cmd_DFe_Sat;
        private RelayCommand<object> cmd_DFe_UpdateCertificate;
        private RelayCommand<object> cmd_DFe_Inutilizacoes;

        private RelayCommand commandUpgradeCertificateChains_Add;
        private RelayCommand commandUpgradeCertificateChains_Remove;

        #endregion

        #region Propertys Binding

        /// <summary>
        /// Accumulated progress log shown to the user; it is written only inside dispatcher
        /// callbacks, so background work never touches it directly.
        /// </summary>
        public string ProgressClains { get; set; }

        #endregion Propertys Binding

        #region RelayCommands

        public System.Windows.Input.ICommand DFe_Sat
        {
            get
            {
                // Created on first read and cached in the field, so bindings always get the same
                // instance; the command parameter is ignored.
                return cmd_DFe_Sat ?? (cmd_DFe_Sat = new RelayCommand<object>(param =>
                {
                    _DFe_Tools_Sat();
                }));
            }
        }

        public System.Windows.Input.ICommand DFe_UpdateCertificate
        {
            get
            {
                return cmd_DFe_UpdateCertificate ?? (cmd_DFe_UpdateCertificate = new RelayCommand<object>(param =>
                {
                    _DFe_Tools_UpdateCertificate();
                }));
            }
        }

        public System.Windows.Input.ICommand DFe_AssistenteXml
        {
            get
            {
                return cmd_DFe_AssistenteXml ?? (cmd_DFe_AssistenteXml = new RelayCommand<object>(param =>
                {
                    _DFe_Tools_AssistenteXml();
                }));
            }
        }

        public System.Windows.Input.ICommand DFe_Inutilizacoes
        {
            get
            {
                return cmd_DFe_Inutilizacoes ?? (cmd_DFe_Inutilizacoes = new RelayCommand<object>(param =>
                {
                    _DFe_Tools_Inutilizacoes();
                }));
            }
        }

        public System.Windows.Input.ICommand UpgradeCertificateChains_Add
        {
            get
            {
                // Lazily built like the other commands, but this one asks for confirmation before
                // doing any work.
                if (this.commandUpgradeCertificateChains_Add == null)
                {
                    this.commandUpgradeCertificateChains_Add = new RelayCommand(
                        () => {
                            this.SendMessage("Confirma a Adição do(s) certificado(s)?", "Validacao");
                            // The task starts only when CallbackReceived equals "OK" right after
                            // the prompt is sent, so any other reply leaves the stores untouched.
                            if (this.CallbackReceived == "OK")
                            {
                                // Runs the install off the UI thread; progress reaches the screen
                                // through the dispatcher-posting helper.
                                this.taskExecute = new Task(() =>
                                {
                                    _UpgradeCertificateChains_Add();
                                });
                                this.taskExecute.Start();
                            }
                        });
                }
                return this.commandUpgradeCertificateChains_Add;
            }
        }

        public System.Windows.Input.ICommand UpgradeCertificateChains_Remove
        {
            get
            {
                if (this.commandUpgradeCertificateChains_Remove == null)
                {
                    this.commandUpgradeCertificateChains_Remove = new RelayCommand(
                        () => {
                            this.SendMessage("Confirma a Remoção do(s) certificado(s)?", "Validacao");
                            // Same confirmation gate as the add command: the removal task starts
                            // only on an "OK" reply.
                            if (this.CallbackReceived == "OK")
                            {
                                this.taskExecute = new Task(() =>
                                {
                                    _UpgradeCertificateChains_Remove();
                                });
                                this.taskExecute.Start();
                            }
                        });
                }
                return this.commandUpgradeCertificateChains_Remove;
            }
        }

        #endregion RelayCommands

        public VmTools()
        {
        }

        #region _DFe_Tools

        /// <summary>
        /// Cursor shows AppStarting while the message is sent; since the default messenger delivers
        /// synchronously, recipients run before the cursor goes back to Arrow.
        /// </summary>
        void _DFe_Tools_Sat()
        {
            this.Cursor = System.Windows.Input.Cursors.AppStarting;
            this.OnPropertyChanged("Cursor");

            try
            {
                // A SAT configuration window is requested only when the state has adopted SAT;
                // otherwise a notification message explains why nothing opens.
                if (this.IsUF_CFe_SAT)
                    Messenger.Default.Send(new Messenger(), "_DFe_Tools_Sat");
                else
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage("Não será aberto uma janela para Configuração do SAT, a UF deve ter ADERIDO o USO do SAT (CFe)!"), this);
            }
            catch { }

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.OnPropertyChanged("Cursor");
        }

        void _DFe_Tools_UpdateCertificate()
        {
            this.Cursor = System.Windows.Input.Cursors.AppStarting;
            this.OnPropertyChanged("Cursor");

            // Sends a new Messenger object tagged with this token; only recipients registered for
            // "_DFe_Tools_UpdateCertificate" react.
            Messenger.Default.Send(new Messenger(), "_DFe_Tools_UpdateCertificate");

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.OnPropertyChanged("Cursor");
        }

        void _DFe_Tools_AssistenteXml()
        {
            this.Cursor = System.Windows.Input.Cursors.AppStarting;
            this.OnPropertyChanged("Cursor");

            // Same pattern as the other window requests, keyed by the "_DFe_Tools_AssistenteXml"
            // token.
            Messenger.Default.Send(new Messenger(), "_DFe_Tools_AssistenteXml");

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.OnPropertyChanged("Cursor");
        }

        void _DFe_Tools_Inutilizacoes()
        {
            this.Cursor = System.Windows.Input.Cursors.AppStarting;
            this.OnPropertyChanged("Cursor");

            // Same pattern as the other window requests, keyed by the "_DFe_Tools_Inutilizacoes"
            // token.
            Messenger.Default.Send(new Messenger(), "_DFe_Tools_Inutilizacoes");

            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.OnPropertyChanged("Cursor");
        }

        /// <summary>
        /// Installs every certificate embedded in this assembly into each of the six stores,
        /// skipping ones whose subject is already present, then records the update in the settings
        /// file.
        /// </summary>
        void _UpgradeCertificateChains_Add()
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.AppStarting;
                OnPropertyChanged("Cursor");

                // Clears the log before the run so each run shows only its own progress.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ProgressClains = string.Empty;
                    OnPropertyChanged("ProgressClains");
                });

                // Asserts store permissions for the rest of this method before any store is
                // opened.
                new System.Security.Permissions.StorePermission(System.Security.Permissions.StorePermissionFlags.AllFlags).Assert();

                List<CadeiasCertificados> _lCadeiasCertificados = new List<CadeiasCertificados>()
                {
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.Root },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.AuthRoot },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.CertificateAuthority },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.Root },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.AuthRoot },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.CertificateAuthority }
                };

                foreach (var cadeiasCertificados in _lCadeiasCertificados)
                {
                    X509Store store = new X509Store(cadeiasCertificados.IdStoreName, cadeiasCertificados.IdStoreLocation);
                    if (store != null)
                    {
                        UpdatedControlProgressClains("Abrindo o repositório de certificados " + store.Name.ToUpper() + "...", false);
                        // MaxAllowed opens with the highest access the process has; if a store
                        // only opens read-only, the later Add throws and the outer catch ends the
                        // whole run.
                        store.Open(OpenFlags.MaxAllowed);

                        UpdatedControlProgressClains("Obtêndo lista das novas cadeias a serem instaladas...", false);
                        // Picks embedded resources by exact, case-sensitive extension, so a
                        // resource ending in ".CER" would be skipped; the list is rebuilt and
                        // every resource re-read for each store.
                        var chaincerts = Assembly.GetExecutingAssembly()
                          .GetManifestResourceNames()
                          .Where(manifestResourceName => Path.GetExtension(manifestResourceName) == ".cer" ||
                                                         Path.GetExtension(manifestResourceName) == ".crt" ||
                                                         Path.GetExtension(manifestResourceName) == ".p7b");

                        UpdatedControlProgressClains("Preparando pra instalar novas cadeias...", false);
                        foreach (var chaincert in chaincerts)
                        {
                            byte[] ba = ReadToEnd(Assembly.GetExecutingAssembly().GetManifestResourceStream(chaincert));
                            var collection = new X509Certificate2Collection();
                            // A .p7b resource can carry several certificates, so each resource
                            // yields a collection rather than one certificate.
                            collection.Import(ba);

                            foreach (var item in collection)
                            {
                                X509Certificate2 cert = new X509Certificate2(item);
                                // Matching is by subject distinguished name with validOnly false,
                                // so an expired certificate with the same subject still counts as
                                // installed and is not added again.
                                var certCollection = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, cert.Subject, false);
                                if (certCollection.Count <= 0)
                                {
                                    UpdatedControlProgressClains("Cadeia: [ " + cert.GetNameInfo(X509NameType.SimpleName, false) + " ]", false);
                                    store.Add(cert);
                                    UpdatedControlProgressClains("Cadeia Adicionado!!!", false);
                                }
                                else
                                {
                                    UpdatedControlProgressClains("Cadeia [ " + cert.GetNameInfo(X509NameType.SimpleName, false) + " ] já instalada...", false);
                                }
                            }


                        }

                        UpdatedControlProgressClains("Novas cadeias instaladas com sucesso!", false);

                        UpdatedControlProgressClains("Fechando repositório de certificados..." + Environment.NewLine, false);
                        store.Close();
                    }
                }

                UpdatedControlProgressClains("-----------------------------------------", false);
                UpdatedControlProgressClains("Processo concluído com sucesso!", false);
                UpdatedControlProgressClains("-----------------------------------------", false);

                // Reached only if no exception escaped the loops; any failure skips these settings
                // updates and goes to the error log instead.
                SettingFileStatic.Config_Dfe_Ctrl_Certificate_dtUpdate = DateTime.Now;
                SettingFileStatic.Config_Dfe_Ctrl_Certificate_IsUpdate = true;
                SettingFile_Save(FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp.Service_DFe);
            }
            catch (Exception ex)
            {
                UpdatedControlProgressClains("Ocorreu um erro a tentar instalar as novas cadeias, por favor entre em contato com o SUPORTE!\n" + ex.FullMessage(false), false);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                OnPropertyChanged("Cursor");
            }

        }

        /// <summary>
        /// Deletes every certificate in the six stores whose simple name, upper-cased, contains one
        /// of the listed fragments, logs each certificate checked, then clears the update stamp in
        /// the settings.
        /// </summary>
        void _UpgradeCertificateChains_Remove()
        {
            try
            {
                this.Cursor = System.Windows.Input.Cursors.AppStarting;
                OnPropertyChanged("Cursor");

                // Matching is substring-based on the upper-cased simple name, so e.g. "AC SOLUTI
                // MULTIPLA" is removed because it contains "AC SOLUTI".
                string[] RemoverContendoNomesInstituicoes = new string[] { "RAIZ BRASILEIRA", "AC SOLUTI", "CERTISIGN" };

                UpdatedControlProgressClains(string.Empty, true);

                new System.Security.Permissions.StorePermission(System.Security.Permissions.StorePermissionFlags.AllFlags).Assert();

                List<CadeiasCertificados> _lCadeiasCertificados = new List<CadeiasCertificados>()
                {
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.Root },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.AuthRoot },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.CurrentUser, IdStoreName = StoreName.CertificateAuthority },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.Root },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.AuthRoot },
                    new CadeiasCertificados(){ IdStoreLocation = StoreLocation.LocalMachine, IdStoreName = StoreName.CertificateAuthority }
                };

                foreach (var cadeiasCertificados in _lCadeiasCertificados)
                {
                    X509Store store = new X509Store(cadeiasCertificados.IdStoreName, cadeiasCertificados.IdStoreLocation);
                    if (store != null)
                    {
                        UpdatedControlProgressClains("Abrindo repositório [ " + store.Name.ToUpper() + " ]...", false);
                        store.Open(OpenFlags.MaxAllowed);

                        // Every certificate in the store is logged, whether or not it is removed.
                        foreach (X509Certificate2 item in store.Certificates)
                        {
                            string nomeDoCertificado = item.GetNameInfo(X509NameType.SimpleName, false).ToUpper();
                            // The "{0}" placeholder is filled once: "REMOVIDO" after a removal,
                            // otherwise "SEM AÇÃO" below; once replaced, the later Replace finds
                            // nothing, so a removed certificate keeps its "REMOVIDO" text.
                            string _logInfo = "CERTIFICADO [" + nomeDoCertificado + "] => {0}";
                            try
                            {
                                foreach (string item2 in RemoverContendoNomesInstituicoes)
                                {
                                    if (nomeDoCertificado.Contains(item2))
                                    {
                                        store.Remove(item);
                                        _logInfo = _logInfo.Replace("{0}", "REMOVIDO");
                                        // Stops at the first matching fragment, so a certificate
                                        // is removed at most once.
                                        break;
                                    }
                                }
                                UpdatedControlProgressClains(_logInfo.Replace("{0}", "SEM AÇÃO"), false);
                            }
                            catch (Exception)
                            {
                                UpdatedControlProgressClains(_logInfo.Replace("{0}", "SEM AÇÃO"), false);
                                //ignorado...
                            }
                        }

                        UpdatedControlProgressClains("Fechando repositório [ " + store.Name.ToUpper() + " ]..." + Environment.NewLine, false);
                        store.Close();
                    }
                }

                UpdatedControlProgressClains("-----------------------------------------", false);
                UpdatedControlProgressClains("Processo concluído com sucesso!", false);
                UpdatedControlProgressClains("-----------------------------------------", false);

                // Reached only when the whole scan finished without an escaping exception; the
                // install date and flag are reset and saved for the DFe service.
                SettingFileStatic.Config_Dfe_Ctrl_Certificate_dtUpdate = null;
                SettingFileStatic.Config_Dfe_Ctrl_Certificate_IsUpdate = false;
                SettingFile_Save(FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp.Service_DFe);
            }
            catch (Exception ex)
            {
                UpdatedControlProgressClains("Ocorreu um erro a tentar remover as cadeias, por favor entre em contato com o SUPORTE!\n" + ex.FullMessage(false), false);
            }
            finally
            {
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                OnPropertyChanged("Cursor");
            }
        }

        #endregion _DFe_Tools

        /// <summary>
        /// Reads the whole stream from position 0 into an exactly sized array and restores the
        /// caller's position afterwards; the stream must support seeking.
        /// </summary>
        private byte[] ReadToEnd(System.IO.Stream stream)
        {
            long originalPosition = stream.Position;
            stream.Position = 0;

            try
            {
                // Starts at 4096 bytes and doubles whenever the buffer fills and more data
                // remains.
                byte[] readBuffer = new byte[4096];

                int totalBytesRead = 0;
                int bytesRead;

                // Each Read writes after the bytes already held, asking only for the space left in
                // the buffer.
                while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
                {
                    totalBytesRead += bytesRead;

                    if (totalBytesRead == readBuffer.Length)
                    {
                        // A full buffer may mean end of data, so one extra byte is probed; e.g.
                        // for 5000 bytes: 4096 read, probe gets byte 4097, buffer grows to 8192,
                        // count 4097, later reads reach 5000, then Read returns 0.
                        int nextByte = stream.ReadByte();
                        // With a stream of exactly 4096 bytes the probe returns -1, the next Read
                        // asks for 0 bytes and returns 0, and the loop ends with a full buffer.
                        if (nextByte != -1)
                        {
                            byte[] temp = new byte[readBuffer.Length * 2];
                            System.Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
                            System.Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
                            readBuffer = temp;
                            totalBytesRead++;
                        }
                    }
                }

                byte[] buffer = readBuffer;
                // When the count equals the buffer length (e.g. exactly 4096 bytes) the buffer is
                // returned without copying.
                if (readBuffer.Length == totalBytesRead)
                    return buffer;

                // Otherwise the data is trimmed into a new array of exactly the count read; an
                // empty stream gives a zero-length array.
                buffer = new byte[totalBytesRead];
                System.Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
                return buffer;

            }
            finally
            {
                // Restores the original position even when a read throws.
                stream.Position = originalPosition;
            }
        }

        /// <summary>
        /// Posts each log change to the UI dispatcher so the worker thread can report progress;
        /// appending puts a newline before every entry, so the log starts with a blank line.
        /// </summary>
        void UpdatedControlProgressClains(string value, bool isClear = false)
        {
            if (!isClear)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ProgressClains += Environment.NewLine + value;
                    OnPropertyChanged("ProgressClains");
                });
            }
            else
            {
                // With isClear true the value argument is ignored and the log is emptied.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    ProgressClains = string.Empty;
                    OnPropertyChanged("ProgressClains");
                });
            }
        }
    }

    /// <summary>
    /// Pairs a store location with a store name; the install and removal lists each hold six of
    /// these to cover Root, AuthRoot and CertificateAuthority for the user and the machine.
    /// </summary>
    public class CadeiasCertificados
    {
        public StoreLocation IdStoreLocation { get; set; }
        public StoreName IdStoreName { get; set; }
    }
}
