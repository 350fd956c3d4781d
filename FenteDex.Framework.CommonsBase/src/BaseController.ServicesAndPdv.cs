/*
 * Helpers on the partial BaseController that find a PDV record, build company and card payloads,
 * register and control FenteDex Windows services, and convert dates and payment-form labels.
 * GetPDV looks up Impressoras_Fiscais by encrypted station name or by terminal id, and CompanyDW
 * uses it to fill IdPdv, with a registry value as fallback. Service_SetServiceInfoDB keeps one
 * S043_Servicos row per service and machine and decides which competing row stays active.
 * Service_Stop clears that row's last contact, and a null last contact is one of the ways a row
 * counts as stale in that decision. Service_Start, Service_Stop and Service_StopAll drive
 * ServiceController and swallow errors, and Service_ForceStopTaskManager kills matching processes,
 * reading command lines through GetCommandLine when an argument filter is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.CommonsBase.Commons;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.Infra.ServicesInfo;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;
using FenteDex.Framework.Model.Functions;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// Esse controlador deve conter métodos e funções que auxiliem no gerenciamento das telas do usuário!
    /// Não deve conter métodos e rotinas que cuidem de "Transações" ou "Requisições" de dados, esses devem estar 
    /// na dll "FenteDex.Framework.Funcoes.dll"
    /// </summary>
    public partial class BaseController : VmBase
    {
        /// <summary>
        /// Requested state for a service, stored as 0 to stop, 1 to start and 2 to restart.
        /// </summary>
        public enum enum_StatesSvc : int
        {
            Parar = 0,
            Iniciar = 1,
            Reiniciar = 2
        }

        /// <summary>
        /// Several members below reuse DFe's value 2 and its description, so Enum.GetValues returns
        /// 2 more than once and ToString on the value 2 may give any of those names; compare by
        /// value, not by name.
        /// </summary>
        public enum enum_SysConfig : int
        {
            [Description("PDV")]
            PDV = 0,
            [Description("BeltaDex")]
            BeltaDex = 1,
            [Description("DFe")]
            DFe = 2,
            [Description("Update Service")]
            UpdateService = 3,
            // Names the DFe service uses for its own settings.
            [Description("DFe")]
            isOptional = DFe,
            [Description("DFe")]
            ConfigServicoEmpresa = DFe,
            [Description("DFe")]
            Registry = DFe,
            [Description("DFe")]
            Estacao = DFe,
            [Description("DFe")]
            Settings = DFe,
            [Description("DFe")]
            DataBase = DFe,
        }

        /// <summary>Prefix of the service names registered in S043 ("FenteDex.&lt;service&gt;").</summary>
        public static string StrNameSystem => "FenteDex";
        /// <summary>Owner of the TS servers, named in the messages.</summary>
        public static string NameCompanyTS => "FenteDex";

        /// <summary>
        /// The values are not consecutive (1, 2, 16), so code must use the named members and not a
        /// position or a count.
        /// </summary>
        public enum enum_SysLicense : int
        {
            BeltaDex = 1,
            TechConv = 2,
            DigitalWallet = 16
        }

        /// <summary>
        /// Recuperar o PDV ("Impressoras_Fiscais") credenciado a uma determinada "sEstacao"!
        /// </summary>
        /// <param name="idTerminal">PDV_POS e Mobile</param>
        /// <param name="sEstacao">Se não for informado, o pdv é procurado pelo "idTerminal"!</param>
        /// <param name="IsRefreshData">Se o pdv for encontrado, pode atualizar informações do PDV!</param>
        public Impressoras_Fiscais GetPDV(string idTerminal, string sEstacao = "", bool IsRefreshData = false, DateTime? DtHrUltComunicacao = null)
        {
            // Stays null when no branch finds a row, and that null is what the caller receives.
            Impressoras_Fiscais pdvCTRS = null;
            // Each call opens its own context and disposes it on return, so the returned entity is
            // no longer tracked by any context.
            using (ContextModel db = GetContextModel(enum_NotMappedEFCore.cf, false))
            {
                if (!string.IsNullOrEmpty(sEstacao))
                {
                    // The station name is encrypted before the lookup because WorkStation is
                    // compared against the encrypted form, not the plain name.
                    sEstacao = TsCripto.EncriptarECF(sEstacao);

                    // A substring match: any active row whose WorkStation contains the encrypted
                    // name qualifies, and FirstOrDefault takes the first with no ordering applied.
                    pdvCTRS = db.Impressoras_Fiscais.FirstOrDefault(i => i.Desativado == false && i.WorkStation.Contains(sEstacao));
                }
                else
                {
                    // Without a station, only POS-enabled active rows are searched, again by
                    // substring on PosOuMobile_Mac.
                    pdvCTRS = db.Impressoras_Fiscais.FirstOrDefault(i => i.IsUtilizaPDV_POS && i.Desativado == false && i.PosOuMobile_Mac.Contains(idTerminal));

                    if (pdvCTRS == null)
                    {
                        if (IsHomologacao || IsDebug)
                        {
                            // In homologation or debug the fallback takes any POS-enabled row,
                            // without the Desativado filter, so an unregistered test terminal
                            // still gets a PDV.
                            pdvCTRS = db.Impressoras_Fiscais.FirstOrDefault(i => i.IsUtilizaPDV_POS);
                        }
                    }
                }

                // The refresh writes DtHrUltComunicacao as given; it defaults to null, so
                // IsRefreshData true with no date clears DtHrUltCom.
                if (pdvCTRS != null && IsRefreshData)
                {
                    //Atualizar aqui registro para indentificar que esse PDV está com server em execução!
                    pdvCTRS.DtHrUltCom = DtHrUltComunicacao;
                    db.Update(pdvCTRS);
                    db.SaveChanges();
                }

                return pdvCTRS;
            }
        }
        /// <summary>
        /// Builds the company payload from GetEmpresa and, unless list is true, resolves IdPdv;
        /// with list true IdPdv keeps its default.
        /// </summary>
        public Proxy_Empresa CompanyDW(string sIdTerminal, string sEstacao, bool list = false)
        {
            Empresa _empresa = GetEmpresa;
            // Ids are sent as strings, and a null VersaoConveniencia becomes false.
            Proxy_Empresa oe = new Proxy_Empresa
            {
                ID = _empresa.ID.ToString(),
                Cidade = _empresa.Cidade,
                CNPJ = _empresa.CNPJ,
                CRT = _empresa.CRT,
                EMail = _empresa.EMail,
                LastUpdate_ID = _empresa.LastUpdate_ID.ToString(),
                Logotipo = _empresa.Logotipo,
                NumeroTelefone = _empresa.NumeroTelefone,
                RazaoSocial = _empresa.RazaoSocial,
                NomeFantasia = _empresa.Fantasia,
                UF = _empresa.UF,
                DigitalCertificate = _empresa.DigitalCertificate,
                DigitalCertificateSenha = _empresa.DigitalCertificate_Senha,
                VersaoConveniencia = _empresa.VersaoConveniencia != null ? _empresa.VersaoConveniencia.Value : false
            };

            if (!list)
            {
                if (!string.IsNullOrEmpty(sEstacao))
                {
                    // The station path calls GetPDV without refresh, so the PDV row is read but
                    // not updated.
                    Impressoras_Fiscais pdv = GetPDV(sIdTerminal, sEstacao, false, null);
                    if (pdv != null)
                    {
                        oe.IdPdv = pdv.Codigo;
                    }
                    else
                    {
                        //Recupera último pdv vinculado a essa maquina, pelo registro, pois no caso do DFe, esse mesmo idTerminal pode ser utilizado
                        string pdv_cod_last = Regedit.GetValue("SOFTWARE\\FenteDex\\BeltaDex", "Código_ECF");
                        // The registry fallback applies only when no PDV row matches the station
                        // and the registry value is non-empty.
                        if (!string.IsNullOrEmpty(pdv_cod_last))
                        {
                            // int.Parse throws FormatException on a non-numeric registry value,
                            // and nothing in this method catches it.
                            oe.IdPdv = int.Parse(pdv_cod_last);
                        }
                    }
                }
                else
                {
                    //POS
                    if (!string.IsNullOrEmpty(sIdTerminal))
                    {
                        // Only the terminal id is passed, so GetPDV's homologation and debug
                        // fallback can apply here; if both ids are empty, IdPdv stays unset.
                        Impressoras_Fiscais pdv = GetPDV(sIdTerminal);
                        if (pdv != null)
                        {
                            oe.IdPdv = pdv.Codigo;
                        }
                    }
                }
            }

            return oe;
        }
        /// <summary>
        /// Returns active cards as detached proxies, including their account's Pix and certificate
        /// data.
        /// </summary>
        public List<Proxy_CartoesCD> CardsDW(bool isCarteiraDigital = true)
        {
            using (ContextModel db = GetContextModel(enum_NotMappedEFCore.cf, false))
            {
                // The filter is an OR on two flags: with the default true it returns cards that
                // are digital wallet or Pix; with false it returns every active card where either
                // flag is false, so only cards with both flags true are left out.
                return db.Cartoes_de_Credito.AsNoTracking().Include(a => a.Contas_Correntes).ThenInclude(a => a.Bancos)
                    .Where(a => (a.IsCarteiraDigital == isCarteiraDigital || a.IsPix == isCarteiraDigital) && !a.Desativado)
                    .Select(a => new Proxy_CartoesCD
                    {
                        Codigo = a.Codigo,
                        Descrição = a.Descrição,
                        Integradora = a.Integradora,
                        OperadoraDigital = a.OperadoraDigital,
                        IsCartaoDeDebito = a.IsCartaoDeDebito,
                        Contas_Correntes = a.Contas_Correntes == null ? null : new Proxy_ContasCorrentes
                        {
                            Codigo = a.Contas_Correntes.Codigo,
                            Agencia = a.Contas_Correntes.Agência,
                            Conta = a.Contas_Correntes.Conta,
                            Banco = a.Contas_Correntes.Banco,
                            ChavePix = a.Contas_Correntes.ChavePix,
                            ClientApplicationPix = a.Contas_Correntes.ClientApplicationPix,
                            ClientSecretPix = a.Contas_Correntes.ClientSecretPix,
                            ClientIdPix = a.Contas_Correntes.ClientIdPix,
                            TipoChavePix = a.Contas_Correntes.TipoChavePix,
                            UrlPix = a.Contas_Correntes.Bancos.UrlPix,
                            UrlPixToken = a.Contas_Correntes.Bancos.UrlPixOAuth,
                            DigitalCertificate = a.Contas_Correntes.DigitalCertificate,
                            DigitalCertificateSenha = a.Contas_Correntes.DigitalCertificateSenha,
                            DigitalCertificateExtension = a.Contas_Correntes.DigitalCertificateExtension
                        }
                    })
                    .ToList();
            }
        }
        /// <summary>
        /// Exportar um recurso embutido do assembly para a pasta da aplicação
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="nomeFileSearch"></param>
        /// <param name="nomeFileCopy"></param>
        public static void CopyResource(Assembly assembly, string nomeFileSearch, string nomeFileCopy = "")
        {
            // The match is by substring and takes the first name in manifest order, so searching
            // "a.dll" also matches a resource named "data.dll".
            string SearchAssembly = assembly.GetManifestResourceNames().FirstOrDefault(a => a.Contains(nomeFileSearch));
            if (!string.IsNullOrEmpty(SearchAssembly))
            {
                using (var memoryStream = new MemoryStream())
                {
                    // The whole resource is read into memory before any file on disk is touched.
                    assembly.GetManifestResourceStream(SearchAssembly).CopyTo(memoryStream);

                    // The target sits in the application base directory, named nomeFileCopy when
                    // it is given and nomeFileSearch otherwise.
                    string basePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                        (string.IsNullOrEmpty(nomeFileCopy) ? nomeFileSearch : nomeFileCopy));

                    try
                    {
                        // Delete and write share one empty catch: if the delete fails, the old
                        // file stays; if the delete succeeds and the write fails, no file is left.
                        if (System.IO.File.Exists(basePath)) System.IO.File.Delete(basePath);

                        System.IO.File.WriteAllBytes(basePath,
                                        memoryStream.ToArray());
                    }
                    catch
                    {

                    }
                }
            }
        }
        /// <summary>
        /// Upserts this machine's S043_Servicos row for the service, then settles which row with
        /// the same service name may run.
        /// </summary>
        public void Service_SetServiceInfoDB(enum_ServiceOrApp servico, bool IsThrow = false, bool IsUpdateDatabase = false)
        {
            // PDV and WorkerService are never registered here, and debug builds skip registration
            // altogether.
            if (new enum_ServiceOrApp[] { enum_ServiceOrApp.PDV, enum_ServiceOrApp.WorkerService }.Contains(servico)) return;

            ContextModel db;
            if (IsDebug) return;

            try
            {
                db = GetContextModel(enum_NotMappedEFCore.cf, IsUpdateDatabase);

                // With no assembly data for the service, nothing is written and no message is
                // produced.
                AssemblyData data = GetAssemblyExecution(servico);
                if (data != null)
                {
                    StringBuilder sb = new StringBuilder();

                    // The row key is "FenteDex." plus the enum description, so a description D
                    // gives "FenteDex.D", the same name Service_StopAll uses for the Windows
                    // service.
                    string nameSvc = "FenteDex." + servico.GetEnumDescription();
                    // Registration is keyed by service name plus this machine's name, so each
                    // workstation keeps its own row for the same service; a first run inserts the
                    // row as active with the current time as its last contact.
                    // An assembly without a GuidAttribute (the net10 services have none) leaves the product id empty.
                    S043_Servicos svc = db.S043_Servicos.FirstOrDefault(a => a.S043_Servico == nameSvc && a.S043_Estacao == Environment.MachineName);
                    if (svc == null)
                    {
                        svc = db.S043_Servicos.Add(new S043_Servicos
                        {
                            S043_ProductId = data.Id == null ? (Guid?)null : new Guid(data.Id),
                            S043_Servico = nameSvc,
                            S043_Estacao = Environment.MachineName,
                            S043_Versao = data.Version,
                            S043_IsDesativado = false,
                            S043_UltimaComunicacao = DateTime.Now
                        }).Entity;
                    }
                    else
                    {
                        // An existing row gets product id, version and last contact refreshed, but
                        // its IsDesativado flag is left for the checks below.
                        svc.S043_ProductId = data.Id == null ? (Guid?)null : new Guid(data.Id);
                        svc.S043_Versao = data.Version;
                        svc.S043_UltimaComunicacao = DateTime.Now;
                    }

                    // This first save gives a new row its S043_Id, which the next query needs to
                    // exclude it.
                    db.SaveChanges();

                    // Every other row with the same service name, whatever its station, competes
                    // with this one.
                    List<S043_Servicos> outServices = db.S043_Servicos.Where(a => a.S043_Servico == nameSvc && a.S043_Id != svc.S043_Id).ToList();
                    // First case: no other row, or all others deactivated, so this row becomes the
                    // active one.
                    if (!outServices.Any() || outServices.Count == outServices.Where(a => a.S043_IsDesativado == true).Count())
                    {
                        //Nenhum outro serviço Instalado!
                        svc.S043_IsDesativado = false;
                        svc.S043_UltimaComunicacao = DateTime.Now;
                    }
                    else
                    if (outServices.Count == outServices.Where(a => a.S043_UltimaComunicacao == null || EFCoreFunctions.SqlDateDiff(
                            "MINUTE", a.S043_UltimaComunicacao.Value,
                            DateTime.Now) > ConstTimeWaitSvc).Count())
                    {
                        //Retirar todos os serviços!
                        outServices.ForEach(a =>
                        {
                            // Second case: every other row has no last contact or has been silent
                            // strictly longer than ConstTimeWaitSvc minutes; each is deactivated
                            // and given pending command "P", and this row takes over.
                            a.S043_IsDesativado = true;
                            a.S043_ComandoPendente = "P";
                        });
                        svc.S043_IsDesativado = false;
                        svc.S043_UltimaComunicacao = DateTime.Now;
                    }
                    else
                    if (outServices.Any(a => a.S043_IsDesativado == false))
                    {
                        // Third case: another row is active and recent, so this row is deactivated
                        // with pending command "P" and a message is recorded.
                        svc.S043_IsDesativado = true;
                        svc.S043_ComandoPendente = "P";
                        sb.Append("Já existe um Serviço ATIVO na tabela T043, portanto esse ATUAL será DESATIVADO!");
                    }
                    else
                    {
                        // Last case: a row already deactivated stays so and gets pending command
                        // "P"; a row that is active is left as it is.
                        if (svc.S043_IsDesativado == true)
                        {
                            svc.S043_IsDesativado = true;
                            svc.S043_ComandoPendente = "P";
                            sb.Append("Serviço encontra-se desativado na tabela T043, e por falta de CRITERIOS não pode ser inicializado!");
                        }
                    }

                    // This second save stores the decision made above. The message is raised only
                    // when IsThrow is set and reaches the caller; the empty catch below swallows
                    // any database error.
                    db.SaveChanges();

                    if (!string.IsNullOrEmpty(sb.ToString()) && IsThrow)
                    {
                        throw new InvalidProgramException(sb.ToString());
                    }
                }
            }
            catch (InvalidProgramException)
            {
                // The rule message is rethrown so the caller sees it, while the next catch drops
                // every other error.
                throw;
            }
            catch
            {

            }
        }
        /// <summary>
        /// Keeps a cached ServiceInfo for the web side: created once, refreshed on later calls, and
        /// for PDV used only to check deactivation.
        /// </summary>
        public void Service_SetServiceInfoWS(enum_ServiceOrApp servico, string sInfoAditional = "")
        {
            if (string.IsNullOrEmpty(ConnectionString)) return;

            if (IsDebug) return;

            try
            {
                // A new non-empty extra-info string drops the cache so ServiceInfo is rebuilt with
                // it; an empty string keeps the current cache.
                if (!string.IsNullOrEmpty(sInfoAditional) && _infAditionalBck != sInfoAditional)
                {
                    _serviceInfo = null;
                    _infAditionalBck = sInfoAditional;
                }

                FileSettingOpen();
                if (_serviceInfo == null)
                {
                    // Built with every TS server URL and the single connection string; the last
                    // argument is false only for PDV.
                    _serviceInfo = new ServiceInfo(servico, SrvTS.Select(a => a.Url).ToList(),
                        new List<string> { ConnectionString }, sInfoAditional, true, servico != enum_ServiceOrApp.PDV);
                    _serviceInfo?.AtualizaInformacoesServico();
                }
                else
                {
                    if (servico == enum_ServiceOrApp.PDV)
                    {
                        // The check is != false, so a null cache or a null or true IsDesativado
                        // all lead to logging and stopping CONST_NameService.
                        if (_serviceInfo?.IsDesativado != false)
                        {
                            Utility_Events.SavePathLogs("Este aplicativo/serviço foi desativado para esta estação!", "", enum_ServiceOrApp.PDV, enum_Notification.SaveThrow);
                            Common.ParaServico(BaseController.CONST_NameService);
                        }
                    }
                    else
                    {
                        _serviceInfo?.AtualizaInformacoesServico();
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Returns true only when the service is switched on in SettingFileStatic and its
        /// configuration is valid.
        /// </summary>
        public bool Service_CheckActivity(enum_ServiceOrApp servico)
        {
            bool isOperating = false, isMappedConf = false;

            switch (servico)
            {
                case enum_ServiceOrApp.PDV:
                    {
                        // PDV counts as always operating, so only its configuration validity
                        // decides the result.
                        isOperating = true; //PDV é sempre ativa pois é ele que detecta um novo serivço
                        isMappedConf = SettingFileStatic.IsValid;
                    }
                    break;
                case enum_ServiceOrApp.Service_DFe:
                    {
                        isOperating = SettingFileStatic.Service_DFe;
                        isMappedConf = SettingFileStatic.IsValid_DFe;
                    }
                    break;
                case enum_ServiceOrApp.Service_SuperManager:
                    {
                        isOperating = SettingFileStatic.Service_SuperManager;
                        isMappedConf = SettingFileStatic.IsValid_SuperManager;
                    }
                    break;
                case enum_ServiceOrApp.Service_Update:
                    {
                        isOperating = SettingFileStatic.Service_UpdateService;
                        isMappedConf = SettingFileStatic.IsValid_UpdateService;
                    }
                    break;
                case enum_ServiceOrApp.Service_TankMonitor:
                    {
                        isOperating = SettingFileStatic.Service_TankMonitor;
                        isMappedConf = SettingFileStatic.IsValid_TankMonitor;
                    }
                    break;
                case enum_ServiceOrApp.Service_Boleto:
                    {
                        isOperating = SettingFileStatic.Service_Boleto;
                        isMappedConf = SettingFileStatic.IsValid_Boleto;
                    }
                    break;
                case enum_ServiceOrApp.Service_Sync:
                    {
                        isOperating = SettingFileStatic.Service_SyncService;
                        isMappedConf = SettingFileStatic.IsValid_SyncService;
                    }
                    break;
                case enum_ServiceOrApp.Service_Mobile:
                    {
                        isOperating = SettingFileStatic.Service_Mobile;
                        isMappedConf = SettingFileStatic.IsValid_Mobile;
                    }
                    break;
                case enum_ServiceOrApp.Service_Backup:
                    {
                        isOperating = SettingFileStatic.Service_BackupManager;
                        isMappedConf = SettingFileStatic.IsValid_Backup;
                    }
                    break;
            }

            // An enabled service with invalid configuration is logged; a disabled one is not.
            if (isOperating && !isMappedConf)
            {
                Utility_Events.SavePathLogs("Serviço não encontra-se configurado adequadamente, favor acessar as configurações e corigi-las!", "",
                                        servico, enum_Notification.SaveThrow);
            }

            // Services with no case here keep both flags false and always return false.
            return isOperating && isMappedConf;
        }
        /// <summary>
        /// Kills processes whose name starts with the given prefix; when arguments is set, only
        /// those whose command line ends with it.
        /// </summary>
        public void Service_ForceStopTaskManager(string nameProcessFilterStartWith, string arguments = "")
        {
            try
            {
                foreach (Process p in Process.GetProcesses().Where(p => p.ProcessName.StartsWith(nameProcessFilterStartWith)))
                {
                    try
                    {
                        if (string.IsNullOrEmpty(arguments))
                        {
                            p.Kill();
                        }
                        else
                        {
                            // A null command line makes EndsWith throw, and the per-process catch
                            // then skips that process instead of killing it.
                            if (GetCommandLine(p).EndsWith(arguments)) p.Kill();
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
        }
        private string GetCommandLine(Process process)
        {
#pragma warning disable CA1416 // Validar a compatibilidade da plataforma
            using (var searcher = new ManagementObjectSearcher(
                "SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id))
            using (var objects = searcher.Get())
            {
                // SingleOrDefault gives null when the process has already exited, and the ?.
                // operators carry that null to the caller.
                return objects.Cast<ManagementBaseObject>().SingleOrDefault()?["CommandLine"]?.ToString();
            }
#pragma warning restore CA1416 // Validar a compatibilidade da plataforma
        }
        /// <summary>
        /// Only a Stopped service is started, with Operation as its single start argument; any
        /// other status returns true without a call.
        /// </summary>
        public async Task<bool> Service_Start(ServiceController svcCtrl, string Operation)
        {
            bool isStarted = true;
            await Task.Run(() =>
            {
                try
                {
                    if (svcCtrl.Status == ServiceControllerStatus.Stopped)
                    {
                        svcCtrl.Start(new string[] { Operation });
                        // WaitForStatus has no timeout here, so a service that never reaches
                        // Running blocks this worker thread. Errors are swallowed and make the
                        // method return false.
                        svcCtrl.WaitForStatus(ServiceControllerStatus.Running);
                    }

                    // The one-second pause runs on every successful path, whether or not Start was
                    // called.
                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                }
                catch
                {
                    isStarted = false;
                }
            });

            // isStarted is set inside the awaited task, so it is read only after the lambda has
            // finished.
            return isStarted;
        }
        /// <summary>
        /// Stops in three guarded steps (normal stop, forced kill, clearing last contact) and
        /// returns true whatever happens.
        /// </summary>
        public async Task<bool> Service_Stop(ServiceController svcCtrl, string Operation)
        {
            await Task.Run(() =>
            {
                try
                {
                    if (svcCtrl.Status == ServiceControllerStatus.Running)
                    {
                        svcCtrl.Stop();
                        svcCtrl.WaitForStatus(ServiceControllerStatus.Stopped);
                    }

                    System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                }
                catch
                {

                }

                try
                {
                    // Refresh re-reads the service status so the check sees the state after the
                    // stop attempt.
                    svcCtrl.Refresh();
                    if (svcCtrl.Status == ServiceControllerStatus.Running)
                    {
                        //forçar parada do serviço!
                        Service_ForceStopTaskManager("FenteDex." + enum_ServiceOrApp.PDV.GetEnumDescription(), Operation);
                    }
                }
                catch
                {

                }

                try
                {
                    using (var db = GetContextModel(enum_NotMappedEFCore.cf, false))
                    {
                        // Matching uses the controller's service name and this machine; the null
                        // last contact written next makes the row count as stale in
                        // Service_SetServiceInfoDB.
                        S043_Servicos S043_Servicos = db.S043_Servicos.FirstOrDefault(a => a.S043_Servico == svcCtrl.ServiceName && a.S043_Estacao == Environment.MachineName);
                        if (S043_Servicos != null)
                        {
                            S043_Servicos.S043_UltimaComunicacao = null;
                            db.SaveChanges();
                        }
                    }
                }
                catch
                {

                }
            });

            return true;
        }
        public void Service_StopAll()
        {
            try
            {
                // Every enum_ServiceOrApp member whose name starts with "Service_" is tried.
                foreach (enum_ServiceOrApp item in Enum.GetValues(typeof(enum_ServiceOrApp)))
                {
                    if (item.ToString().StartsWith("Service_"))
                    {
                        var svcCtrl = new ServiceController
                        {
                            MachineName = Environment.MachineName,
                            ServiceName = "FenteDex." + item.GetEnumDescription()
                        };

                        try
                        {
                            // A service not installed on this machine makes Status throw, and the
                            // inner catch skips it.
                            if (svcCtrl.Status == ServiceControllerStatus.Running)
                            {
                                svcCtrl.Stop();
                                svcCtrl.WaitForStatus(ServiceControllerStatus.Stopped);
                            }

                            // The pause runs for each member whose Status read succeeds, so N such
                            // members add at least N seconds even when none was running.
                            System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Remove on a missing key does nothing, so this both inserts and replaces the timestamp
        /// for idMaintenance.
        /// </summary>
        public static void SetDateControl(int idMaintenance, Dictionary<int, DateTime> DtControl)
        {
            DtControl.Remove(idMaintenance);
            DtControl.Add(idMaintenance, DateTime.Now);
        }
        public static int GetDateControl(int idMaintenance, DateIntervalEnum interval, Dictionary<int, DateTime> DtControl)
        {
            // A missing key yields the default pair, so DateDiff starts from DateTime.MinValue
            // instead of a stored time.
            return DtControl.FirstOrDefault(a => a.Key == idMaintenance).Value.DateDiff(DateTime.Now, interval);
        }

        internal static enum_BeltaDex_FormasPgto ToFormaPgto(string formaPagamento)
        {
            // Labels are matched exactly and case-sensitively.
            switch (formaPagamento)
            {
                case "Cartão":
                    return enum_BeltaDex_FormasPgto.CartaoCredito;
                case "Dinheiro":
                    return enum_BeltaDex_FormasPgto.PgtoImediato;
                case "Crédito em Haver":
                    return enum_BeltaDex_FormasPgto.Haver;
                case "Requisição":
                    return enum_BeltaDex_FormasPgto.Requisicao;
                case "Ticket Abastecimento":
                    return enum_BeltaDex_FormasPgto.TicketAbastecimento;
                case "Vale Frete":
                    return enum_BeltaDex_FormasPgto.ValeFrete;
                case "Cheque a Prazo":
                case "Cheque a Vista":
                    // Both cheque labels map to Multiplo.
                    return enum_BeltaDex_FormasPgto.Multiplo;
                default:
                    // Any other label, null included, maps to Dinheiro, while the label "Dinheiro"
                    // itself maps to PgtoImediato.
                    return enum_BeltaDex_FormasPgto.Dinheiro;
            }
        }
    }
}
