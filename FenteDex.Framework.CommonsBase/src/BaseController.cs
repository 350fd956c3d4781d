/*
 * Gives controllers a shared base that lazily loads and caches the settings file, the issuing
 * company record, its state and its digital certificate, and keeps flags in the Windows registry.
 * The settings, company, web-service URL list and certificate warning schedule live in static
 * fields, so every instance in the process shares them, while the state and the certificate are
 * cached per instance. The connection string is rebuilt from the settings on each read. Each read
 * of Certificado checks the expiry date, emails warnings on scheduled days and throws once the
 * certificate has expired. FileSettingOpen reloads the settings and, when the file on disk starts
 * with a NUL character, downloads a replacement from the remote services and retries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using FenteDex.Framework.CommonsBase.Commons;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Commons;
using FenteDex.Framework.Infra.Commons.VMs.Controllers;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.Infra.ServicesInfo;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseController : VmBase
    {
        #region Constants

        // MSG
        protected const string strMsgNotConectionDB = "Não foi possível conectar ao banco de dados.";
        protected const string CONST_NaoDisponivel = "Não Disponível";
        protected const string CONST_NameService = "FenteDex";
        protected const int ConstTimeWaitSvc = 10;

        /// SETTING FILE KEYs
        protected const string ConstS084_Field_Email_ServidorSmtp = "Email_ServidorSmtp";
        protected const string ConstS084_Field_Email_Porta = "Email_Porta";
        protected const string ConstS084_Field_Email_IsConexaoSeguraSSL = "Email_IsConexaoSeguraSSL";
        protected const string ConstS084_Field_Email_Usuario = "Email_Usuario";
        protected const string ConstS084_Field_Email_Senha = "Email_Senha";

        protected const string ConstS084_Field_SatCodigoAtivacao = "SatCodigoAtivacao";
        protected const string ConstS084_Field_SatAssinaturaViniculo = "CFeSign";
        /// UPDATE SERVICE
        protected const string ConstS084_Field_UpdateService_SQLServer = "SQL Server";
        protected const string ConstS084_Field_UpdateService_PendenciasFilaDFe = "PendenciasFilaDFe";
        protected const string ConstS084_Field_UpdateService_ProvedorEMail = "ProvedorEMail";
        protected const string ConstS084_Field_UpdateService_CertificadoDigital = "CertificadoDigital";
        protected const string ConstS084_Field_UpdateService_DtHrSrvTS = "DataHoraSrvFenteDex";
        protected const string ConstS084_Field_UpdateService_Concentradores = "Concentradores";
        protected const string ConstS084_Field_UpdateService_BuildBeltaDex = "BuildBeltaDex";

        #endregion Constants

        #region Variaveis e Instancias

        /// <summary>
        /// Static, so one settings object is shared by every controller; it is filled lazily
        /// through SettingFileStatic or SettingFileView.
        /// </summary>
        private static FileSettings _settingFile = null;
        private static ServiceInfo _serviceInfo = null;
        private static string _infAditionalBck;
        /// <summary>
        /// Cached list of remote service endpoints, built once from the settings by SrvTS and never
        /// rebuilt while the process runs.
        /// </summary>
        private static List<Proxy_WsUrl> _srvTs = null;

        /// <summary>
        /// Static company cache, filled on the first read of GetEmpresa; FileSettingOpen also
        /// treats a non-null value as a sign that a NUL-prefixed settings file is corrupt.
        /// </summary>
        private static Empresa _Empresa = null;
        /// <summary>
        /// Unlike the company, the state and the certificate are cached per instance, so each new
        /// controller looks them up again.
        /// </summary>
        private C005_UF _UfEmpresa = null;
        private X509Certificate2 _certificado = null;

        /// <summary>
        /// Next date on which an expiry warning is due; the default DateTime means no warning has
        /// been scheduled yet, so the first read of Certificado only schedules and sends nothing.
        /// </summary>
        protected static DateTime certificateVerification;
        /// <summary>
        /// Gates the expiry emails; Certificado sets it to false after the "expires today" mail, so
        /// no more warnings follow until other code sets it again.
        /// </summary>
        protected static bool mailCertificateExpiration;

        #endregion Variaveis e Instancias

        #region Propriedades

        public bool IsHomologacao
        {
            get
            {
                // Lowercases the connection string and checks whether it contains any of the
                // listed host names, so the match ignores case.
                return
                new[]
                {
                    "homolog.example",
                    "srv-homolog.example",
                    "ntb-dev.example"
                }.Any(ConnectionString.ToLower().Contains);
            }
        }

        public bool IsDebug
        {
            get
            {
                return Debugger.IsAttached;
            }
        }

        public Empresa GetEmpresa
        {
            get
            {
                // The context is opened before the cache check, so a database context is created
                // even when the cached company is returned.
                using (var ctx = GetContextModel())
                {
                    if (_Empresa != null) return _Empresa;
                    // The table must hold at least one row; only the first row is used as the
                    // issuing company.
                    if (!ctx.Empresa.Any())
                        throw new InvalidDataException("Dados do EMITENTE não encontrados!");

                    _Empresa = ctx.Empresa.FirstOrDefault();
                    // Loading the company also writes its CNPJ, stripped of illegal characters,
                    // symbols and diacritics, to the registry, where FileSettingOpen reads it back
                    // to request a settings file.
                    CnpjEmpresa_Regedit = _Empresa.CNPJ.RemoveIlegalChars().RemoveSymbolsDiacritics();

                    return _Empresa;
                }
            }
        }

        public C005_UF GetUfEmpresa
        {
            get
            {
                using (var ctx = GetContextModel())
                {
                    if (_UfEmpresa != null) return _UfEmpresa;
                    if (String.IsNullOrEmpty(GetEmpresa.Cidade)) throw new Exception("Munícipio do emitente da NF-e não cadastrado.");
                    // The municipality is matched on both the company's city name and its UF, so a
                    // city name that exists in several states resolves to the right one.
                    var nMunicipioEmitente = ctx.C002_Municipios.FirstOrDefault(m => m.C002_Nome == GetEmpresa.Cidade && m.C002_UF == GetEmpresa.UF);
                    if (nMunicipioEmitente == null) throw new Exception("Munícipio do emitente da NF-e não encontrado.");
                    return (_UfEmpresa = nMunicipioEmitente.C005_UF);
                }
            }
        }

        public bool IsUF_CFe_SAT
        {
            get
            {
                return
                new[]
                {
                    new { UF = "SP" },
                }.Any(p => p.UF == GetEmpresa?.UF);
            }
        }

        public static bool IsContingenciaOffLineFenteDex_NFe
        {
            // The flag is stored as a string; only "1" reads as true, so a missing value or any
            // other text reads as false.
            get { return (Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaNFeFenteDex") == "1" ? true : false); }
            set
            {
                // The value is written only if the parent key exists or could be created;
                // otherwise the assignment is silently dropped. The same pattern applies to every
                // registry-backed property below.
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaNFeFenteDex", (value ? "1" : "0").ToString(), RegistryValueKind.String);
            }
        }

        public static bool IsContingenciaOffLineFenteDex_NFCe
        {
            get { return (Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaNFCeFenteDex") == "1" ? true : false); }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaNFCeFenteDex", (value ? "1" : "0").ToString(), RegistryValueKind.String);
            }
        }

        public static bool IsContingenciaOffLineFenteDex_MDFe
        {
            get { return (Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaMDFeFenteDex") == "1" ? true : false); }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaMDFeFenteDex", (value ? "1" : "0").ToString(), RegistryValueKind.String);
            }
        }

        public static bool IsContingenciaOffLineFenteDex_CTe
        {
            get { return (Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaCTeFenteDex") == "1" ? true : false); }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaCTeFenteDex", (value ? "1" : "0").ToString(), RegistryValueKind.String);
            }
        }

        public static bool IsContingenciaOffLineFenteDex_CFe
        {
            get { return (Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaCFeFenteDex") == "1" ? true : false); }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "ContingenciaCFeFenteDex", (value ? "1" : "0").ToString(), RegistryValueKind.String);
            }
        }

        public static FileSettings SettingFileStatic
        {
            get
            {
                // Reloads only while the cache is empty, so later edits to the file on disk are
                // not seen until the cache is replaced.
                if (_settingFile == null) ReloadSetting();
                return _settingFile;
            }
            set
            {
                // Assigning null saves the current settings and then keeps the existing object,
                // rather than clearing the cache.
                if (value == null)
                {
                    SettingFile_Save();
                    value = _settingFile;
                }
                _settingFile = value;
            }
        }

        /// <summary>
        /// Instance view of the same static settings object as SettingFileStatic, with the same
        /// load-on-read and save-on-null behaviour.
        /// </summary>
        public FileSettings SettingFileView
        {
            get
            {
                if (_settingFile == null) ReloadSetting();
                return _settingFile;
            }
            set
            {
                if (value == null)
                {
                    SettingFile_Save();
                    value = _settingFile;
                }
                _settingFile = value;
            }
        }

        public static List<Proxy_WsUrl> SrvTS
        {
            get
            {
                // Splits the semicolon-separated URL setting into one entry per segment, each
                // starting as not running; for example "a;b" yields two entries, A and B, both
                // with IsRunning false.
                if (_srvTs is null)
                    _srvTs = SettingFileStatic.Cred_UrlWs
                        .Split(';')
                        .Select(a => new Proxy_WsUrl
                        {
                            Url = a,
                            IsRunning = false
                        })
                        .ToList();
                return _srvTs;
            }
        }

        public string ConnectionString
        {
            get
            {
                // Built on each read from the current settings, so a replaced settings object
                // takes effect on the next call; IsHomologacao inspects this text.
                string strConn = $"Server={SettingFileStatic.Cred_ServerName};" +
                    $"Initial Catalog={SettingFileStatic.Cred_Database};" +
                    $"Persist Security Info=False;" +
                    $"User ID={SettingFileStatic.Cred_User};" +
                    $"Password={SettingFileStatic.Cred_Password};" +
                    $"MultipleActiveResultSets=True;" +
                    $"Encrypt=False;" +
                    $"TrustServerCertificate=False;" +
                    $"App=TS - Service";
                return strConn;
            }
        }

        public string Path_DW_Certificate
        {
            get
            {
                // Each of these folder properties returns a folder under the application base
                // directory and creates it on every read, so callers can write to the path
                // straight away.
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Certificates");
                Utility_Folder.CreatePath(folder);
                return folder;
            }
        }

        public string Path_DW_Devolucoes
        {
            get
            {
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devolucoes");
                Utility_Folder.CreatePath(folder);
                return folder;
            }
        }

        public string Path_DW_Logs
        {
            get
            {
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOGs");
                Utility_Folder.CreatePath(folder);
                return folder;
            }
        }

        public static string CnpjEmpresa_Regedit
        {
            get { return Regedit.GetValue(@"SOFTWARE\FenteDex\Service", "Cnpj"); }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "Service"))
                    Regedit.SetValue(@"SOFTWARE\FenteDex\Service", "Cnpj", value.ToString(), RegistryValueKind.String);
            }
        }

        private DateTime dtExpirationDW
        {
            get
            {
                // The expiry date is stored encrypted in a separate registry key from the service
                // flags.
                string regedit = Regedit.GetValue(@"SOFTWARE\FenteDex\DigitalWalletClient", "DataExpiracao");
                if (String.IsNullOrEmpty(regedit))
                {
                    // An absent value is treated as already expired by returning yesterday.
                    return DateTime.Now.AddDays(-1);
                }
                regedit = Cripto.DoDecryption(regedit);
                // In a custom format "/" becomes the current culture's date separator, so the
                // stored text may contain "-"; replacing it lets ParseExact accept either form,
                // for example "05-03-25" parses as 5 March 2025.
                regedit = regedit.Replace("-", "/");
                return DateTime.ParseExact(regedit, "dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                if (Regedit.CreateKeys(@"SOFTWARE\FenteDex", "DigitalWalletClient"))
                {
                    string encryption = Cripto.DoEncryption(value.ToString("dd/MM/yy"));
                    Regedit.SetValue(@"SOFTWARE\FenteDex\DigitalWalletClient", "DataExpiracao", encryption, RegistryValueKind.String);
                }
            }
        }

        private X509Certificate2 Certificado_A1_or_A3_MMC
        {
            get
            {
                // Looks the certificate up in the store by company name and CNPJ; the third
                // argument is the negation of the A3 local-system setting.
                var cert = Certificates.FindCertificateBySubjectName(GetEmpresa.RazaoSocial.RemoveIlegalChars(), GetEmpresa.CNPJ.RemoveIlegalChars(), !SettingFileStatic.Config_Dfe_IsLocalSystemA3);
                if (cert == null) throw new CertificateException($"Não foi possível encontrar um certificado VÁLIDO para:\n{GetEmpresa.RazaoSocial} ( {GetEmpresa.CNPJ} )\n\nPor favor entre em contato com o suporte!");
                if (!String.IsNullOrEmpty(SettingFileStatic.Config_Dfe_PinCertificadoA3))
                {
                    // A configured A3 PIN is applied to the private key before the certificate is
                    // returned, so signing does not prompt for it.
                    Certificates.SetPinPrivateKey(cert, SettingFileStatic.Config_Dfe_PinCertificadoA3);
                }
                // Records that the certificate came from the store rather than from the company
                // record.
                this.IsCertificateBD = false;
                return cert;
            }
        }

        protected bool IsCertificateBD { get; private set; }

        protected X509Certificate2 Certificado
        {
            get
            {
                // Only the first read loads the certificate; the expiry check below runs on every
                // read.
                if (_certificado == null)
                {
                    // A certificate stored in the company record takes priority; the store lookup
                    // is used only when no bytes are saved there.
                    if (GetEmpresa.DigitalCertificate != null)
                    {
                        // Loaded with the stored password and marked exportable, so the private
                        // key can be exported later.
                        var certificado = new X509Certificate2(GetEmpresa.DigitalCertificate, GetEmpresa.DigitalCertificate_Senha,
                                                              X509KeyStorageFlags.Exportable);

                        if (certificado == null)
                            throw new CertificateException("Não foi possível selecionar o certificado, confira a senha atribuida ao certificado.\n\nPor favor entre em contato com o suporte!");

                        _certificado = certificado;

                        this.IsCertificateBD = true;
                    }
                    else
                    {
                        _certificado = this.Certificado_A1_or_A3_MMC;
                    }
                }
                // VALIDAR A DATA DE EXPIRACAO DO CERTIFICADO
                DateTime expirationDate = _certificado.GetExpirationDate();
                // Whole days left, comparing dates only; for example, expiring tomorrow gives 1
                // and expiring today gives 0.
                int days = expirationDate.Date.Subtract(DateTime.Now.Date).Days;

                // Runs before the schedule is recomputed, so it tests the date set by the previous
                // read; it needs a scheduled date, an unexpired certificate and warnings still
                // enabled.
                if (BaseController.certificateVerification != new DateTime() && days >= 0 && BaseController.mailCertificateExpiration)
                {
                    DateTime Hoje = BaseController.certificateVerification.Date;
                    if (Hoje.Equals(DateTime.Now.Date))
                    {
                        try
                        {
                            Hoje = expirationDate.Date;
                            // On the expiry day itself a final mail is sent and warnings are
                            // switched off.
                            if (Hoje.Equals(DateTime.Now.Date))
                            {
                                SendEmail(enum_DFe_AdministrativeEmails.Na, "expira hoje", "Certificado Digital", "", "", false);
                                BaseController.mailCertificateExpiration = false;
                            }
                            else
                            {
                                SendEmail(enum_DFe_AdministrativeEmails.Na, string.Format("expira em {0} dia(s) (data de expiração:{1})", days, expirationDate.ToShortDateString()), "Certificado Digital", "", "", false);
                            }
                        }
                        catch { }
                    }
                }
                // Schedules the next warning at the next of the 90, 60, 30, 15 and 7 day marks.
                // For example, with 100 days left the next check falls 90 days before expiry, ten
                // days from now; on that day days is 90, a mail is sent, and the next check moves
                // to 60 days before expiry.
                if (days > 90)
                {
                    BaseController.certificateVerification = expirationDate.AddDays(-90);
                }
                else if (days <= 90 && days > 60)
                {
                    BaseController.certificateVerification = expirationDate.AddDays(-60);
                }
                else if (days <= 60 && days > 30)
                {
                    BaseController.certificateVerification = expirationDate.AddDays(-30);
                }
                else if (days <= 30 && days > 15)
                {
                    BaseController.certificateVerification = expirationDate.AddDays(-15);
                }
                else if (days <= 15 && days > 7)
                {
                    BaseController.certificateVerification = expirationDate.AddDays(-7);
                }
                else if (days <= 7 && days >= 0)
                {
                    // In the last week the warning becomes daily: the expiry date minus (days - 1)
                    // is always tomorrow; for example, with 5 days left that is expiry minus 4,
                    // and with 0 days left it is expiry plus 1.
                    BaseController.certificateVerification = expirationDate.AddDays((days - 1) * -1);
                }
                else throw new CertificateExpirationException("O certificado do cliente expirou, o serviço foi parado!");

                return _certificado;
            }
        }

        #endregion Propriedades

        #region METODOS

        /// <summary>
        /// Encrypts or decrypts depending on the flag; if the cipher call throws, the input is
        /// returned unchanged, so plain text passes through.
        /// </summary>
        private static string GetCrypto(string sValue, bool IsEncrypt = true)
        {
            try
            {
                if (IsEncrypt) return Cripto.DoEncryption(sValue);
                else return Cripto.DoDecryption(sValue);
            }
            catch
            {
                return sValue;
            }
        }

        private static void FileSettingOpen()
        {
            // Counts failed attempts; the download-and-retry path runs only after the first
            // failure.
            int tryout = 0;
            FenteDex.Framework.Infra.SettingsManager sm = new SettingsManager();
            // The full path of the settings file, taken from the settings manager's folder and
            // file name.
            string filename = System.IO.Path.Combine(sm.GetAppSettingsPath(), sm.GetAppSettingsFilename());
            while (true)
            {
                try
                {
                    if (File.Exists(filename))
                    {
                        var fxml = File.ReadAllText(filename);
                        // A file starting with a NUL character counts as corrupt only once the
                        // company is loaded; the thrown message is the one the catch block looks
                        // for.
                        if (fxml != null && _Empresa != null && fxml.StartsWith("\0", StringComparison.Ordinal)) throw new Exception("Root element is missing.");
                    }

                    // A successful reload leaves the loop at once.
                    Properties.Settings.Default.Reload();
                    break;
                }
                catch (Exception ex)
                {
                    tryout++;
                    // The same message text can also come from the reload of a damaged file.
                    // Recovery is attempted only on the first failure (tryout 1); a second failure
                    // falls through to the console log.
                    if (ex.Message.Contains("Root element is missing") && tryout < 2)
                    {
                        var fxml = File.ReadAllText(filename);
                        // A download is requested only when the registry holds the CNPJ that
                        // GetEmpresa stored and the file still starts with NUL.
                        if (fxml != null && !String.IsNullOrEmpty(BaseController.CnpjEmpresa_Regedit) && fxml.StartsWith("\0", StringComparison.Ordinal))
                        {
                            // Asks the remote services for this CNPJ, machine name and
                            // application's settings file, passing the shared endpoint list.
                            var response = RestHelper.TsGetResponseRedundacy<String>(
                                "getappconfigfile",
                                $"?cnpj={BaseController.CnpjEmpresa_Regedit}&servidor={Environment.MachineName}&modulo={sm.ApplicationName}",
                                BaseController.SrvTS);
                            if (!String.IsNullOrEmpty(response))
                            {
                                // The response is the file content in Base64, decoded and written
                                // over the damaged file.
                                var file = System.Convert.FromBase64String(response);
                                File.WriteAllBytes(filename, file);
                            }
                            // Retries the reload whether or not a file was received; if the file
                            // is still damaged, the second failure is logged and the loop ends.
                            continue;
                        }
                    }
                    Console.Write(ex);
                }
                // Reached after a logged failure, so the method returns without rethrowing and the
                // settings may be left unloaded.
                break;
            }
        }

        #endregion METODOS
    }
}
