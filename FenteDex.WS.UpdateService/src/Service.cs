/*
 * Serves a software-update protocol to clients identified by CNPJ/CPF, and stores data those
 * clients report. A client calls HasNewUpdate to get the releases it may install and a place in a
 * download queue. It then calls GetUpdate for a release's metadata and unchunked files, and
 * GetUpdateChunck for each stored chunk, which moves its queue row forward and stamps telemetry.
 * UpdateClientModulesInfo, and HasNewUpdate when it finds nothing, remove finished queue rows.
 * Operations that touch the database open their own ModelDb and share only the event log and the
 * ClientIp lookup. The update operations retry on Entity Framework command and update errors,
 * pausing 5 seconds between tries and failing on the eleventh.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.UpdateService.Model;
using FenteDex.UpdateService.Model.POCO;
using FenteDex.WS.UpdateService.Contracts;
using Wcf = FenteDex.Framework.Infra.DataContracts;

namespace FenteDex.WS.UpdateService
{
    /// <summary>
    /// The dispatcher accepts messages whatever To address they carry. Under IIS the service runs
    /// with or without ASP.NET compatibility mode.
    /// </summary>
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any)]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class Service : IService
    {
        /// <summary>
        /// Event log and source that the constructor creates when they are missing; every Log entry
        /// goes there.
        /// </summary>
        private const string LOG_NAME = "US - FenteDex";
        private const string LOG_SOURCE = "Update Service";

        /// <summary>
        /// Recomputed on every read, so a call that logs several times looks it up each time. The
        /// order is: with a debugger attached, this machine's first IPv4 address; outside a WCF
        /// operation, empty; then the X-Forwarded-For header taken whole, so a header listing
        /// several proxies yields the full comma-separated list; last, the transport's remote
        /// address.
        /// </summary>
        private string ClientIp
        {
            get
            {
                if (Debugger.IsAttached)
                {
                    return Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork).ToString();
                }

                if (OperationContext.Current == null)
                    return string.Empty;

                var properties = OperationContext.Current.IncomingMessageProperties;
                var address = string.Empty;

                if (properties.Keys.Contains(HttpRequestMessageProperty.Name))
                {
                    var request = properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
                    if (request != null && request.Headers["X-Forwarded-For"] != null)
                    {
                        address = request.Headers["X-Forwarded-For"];
                    }
                }

                if (string.IsNullOrEmpty(address))
                {
                    // Mono's self-host transport gives no remote endpoint; the client is then recorded as loopback.
                    address = (properties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty)?.Address ?? IPAddress.Loopback.ToString();
                }

                return address;
            }
        }

        /// <summary>
        /// Created in the constructor. WriteEntry calls that give no entry type log as Information.
        /// </summary>
        private EventLog Log { get; }

        /// <summary>
        /// The initializer makes the first ModelDb used in this AppDomain migrate the database to
        /// the latest migration, such as the one that creates S020_ServicosSefaz.
        /// </summary>
        public Service()
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<ModelDb, FenteDex.UpdateService.Model.Migrations.Configuration>());
            if (!EventLog.Exists(LOG_NAME))
            {
                var source = new EventSourceCreationData(LOG_SOURCE, LOG_NAME);
                EventLog.CreateEventSource(source);
            }

            Log = new EventLog(LOG_NAME, Environment.MachineName, LOG_SOURCE);
            try
            {
                // OverwriteAsNeeded with zero retention lets a full log drop its oldest entries
                // instead of refusing new ones.
                Log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0);
            }
            catch (NotSupportedException)
            {
                // Mono's event logs have no overflow policy.
            }
            Log.Source = LOG_SOURCE;
        }

        /// <summary>
        /// Finds the S021 row whose S021_ID equals the code exactly and copies four of its columns.
        /// An unknown code throws inside the try. Like any database error, it is logged and
        /// returned as a FaultException carrying the FullMessage text, with no retry.
        /// </summary>
        public ANPProduto GetANPInfo(string codigoanp)
        {
            try
            {
                using (var db = new ModelDb())
                {
                    var anp = db.S021_ANP_Produtos.AsQueryable().FirstOrDefault(s => s.S021_ID == codigoanp);

                    if (anp != null)
                    {
                        return new ANPProduto
                        {
                            Codigo = anp.S021_ID,
                            Nome = anp.S021_Nome,
                            UnidadeGrandeza = anp.S021_UnidadeGrandeza,
                            UnidadeMedida = anp.S021_UnidadeMedida
                        };
                    }

                    throw new Exception("Não foi possível encontrar os dados para o código: " + codigoanp);
                }
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new FaultException(ex.FullMessage());
            }
        }

        /// <summary>
        /// uf and model are substring tests, so a row matches whenever its S020_UF text contains
        /// uf, and one row may answer for several states. service and environment must match
        /// exactly, and deactivated rows are skipped. FirstOrDefault has no ordering, so when
        /// several rows match, the database decides which one comes back. No match throws
        /// GetServiceDataException, which the catch below logs and turns into a FaultException.
        /// </summary>
        public ServicoSefaz GetSefazServiceData(string uf, string service, string model, int environment)
        {
            try
            {
                using (var db = new ModelDb())
                {
                    var svc = db.S020_ServicosSefaz.FirstOrDefault(s => s.S020_UF.Contains(uf) && s.S020_Modelo.Contains(model) && s.S020_Servico == service && s.S020_Ambiente == environment && !s.S020_Desativado);

                    return svc != null ? new ServicoSefaz
                    {
                        Ambiente = svc.S020_Ambiente,
                        Modelo = svc.S020_Modelo,
                        Servico = svc.S020_Servico,
                        UF = svc.S020_UF,
                        url = svc.S020_Url,
                        UrlChave = svc.S020_UrlChave,
                        Versao = svc.S020_VersaoLayout,
                        BodyTagName = svc.S020_BodyTagName,
                        HasHeader = svc.S020_HasHeader,
                        SoapAction = svc.S020_SoapAction,
                        TargetNS = svc.S020_TargetNS
                    } : throw new GetServiceDataException(service, uf, model, environment);
                }
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new FaultException(ex.FullMessage());
            }
        }

        /// <summary>
        /// Returns a release's metadata and attachments by release id; clientid appears only in log
        /// text. A non-GUID updateid throws FormatException, which goes to the general catch and
        /// fails at once.
        /// </summary>
        public UpdateInfo GetUpdate(string clientid, string updateid)
        {
            var count = 0;

            while (true)
            {
                try
                {
                    using (var db = new ModelDb())
                    {
                        var updateId = Guid.Parse(updateid);

                        var release = db.S004Releases.FirstOrDefault(r => r.S004_Id == updateId);
                        if (release == null)
                            throw new InvalidOperationException("Release não encontrado!");

                        if (release.S004_IsDesativado)
                            throw new InvalidOperationException("Release desativada!");

                        var retorno = new UpdateInfo
                        {
                            Build = release.S004_Build,
                            Id = release.S004_Id,
                            Version = release.S004_Version,
                            ProductId = release.S004_ProductId
                        };

                        // Attachments are enumerated while db is still open; the context is
                        // disposed when the using block ends.
                        foreach (var attach in release.S005_Releases_Anexos)
                        {
                            // IsExecutable is true only when S005_Type equals "EXE" exactly, case
                            // included. Ziped is always false here.
                            var attachment = new UpdateAttachment
                            {
                                Id = attach.S005_Id,
                                FileName = attach.S005_Name,
                                IsExecutable = attach.S005_Type.Equals("EXE"),
                                Md5 = attach.S005_Hash,
                                Ziped = false,
                                Parameters = attach.S005_Parameters,
                                Size = attach.S005_Size
                            };

                            // Attachments that have S010 chunk rows go out without File, so the
                            // client must fetch their data through GetUpdateChunck. Only unchunked
                            // attachments carry their S005_Data bytes inline.
                            if (!attach.S010_ReleasesChuncks.Any())
                            {
                                attachment.File = new MemoryStream(attach.S005_Data);
                            }
                            retorno.UpdateAttachments.Add(attachment);
                        }

                        return retorno;
                    }
                }
                catch (EntityCommandExecutionException ecex)
                {
                    // This retry rule is shared by the retrying operations. The counter rises
                    // before the check, so failures 1 to 10 log a warning, sleep 5 seconds and
                    // rerun the whole attempt with a fresh ModelDb, and the 11th failure throws. A
                    // lasting error therefore costs 11 attempts and about 50 seconds, and the
                    // final error entry reads 11/10.
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                            EventLogEntryType.Error);
                        // The FaultHandler detail has no Reason, so JsonFaults falls back to the
                        // exception message, which is the FullMessage text passed here.
                        throw new FaultException<FaultHandler>(new FaultHandler(), ecex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (DbUpdateException dbuex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbuex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                            EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbuex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbuex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (Exception ex)
                {
                    // Any other exception, including the release checks above, fails immediately
                    // without retry.
                    Log.WriteEntry(
                        $"Erro ao tentar obter os dados das atualizações para o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ex.FullMessage()}\nDados: {clientid}-{updateid}\nFunção: GetUpdate",
                        EventLogEntryType.Error);
                    throw new FaultException<FaultHandler>(new FaultHandler(), ex.FullMessage());
                }
                break;
            }
        }

        /// <summary>
        /// Returns one stored chunk of an attachment and keeps the caller's queue row and telemetry
        /// current. Null means the chunk does not exist or a client has no queue row.
        /// </summary>
        public Wcf.AttachChunck GetUpdateChunck(string clientid, int attachid, long chunckposition)
        {
            var count = 0;
            // Reset at the start of each attempt, so the finally block below times only that
            // attempt.
            var startTime = DateTime.MinValue;

            while (true)
            {
                try
                {
                    startTime = DateTime.Now;

                    using (var db = new ModelDb())
                    {
                        // Each ';'-separated id is normalized by ToCpfCnpj. Joining and splitting
                        // again gives one element per id, so "a;b" gives two. clients holds only
                        // the ids found in C003.
                        var clientList = string.Join(";", clientid.Split(';').Select(id => id.ToCpfCnpj())).Split(';');
                        var clients = db.C003Entities.Where(e => clientList.Contains(e.C003_CNPJ_CPF)).ToList();

                        if (!clients.Any())
                        {
                            // This fault is raised inside the try, so the general catch below logs
                            // it and rethrows it as a new fault whose text is this fault's
                            // FullMessage.
                            throw new FaultException<FaultHandler>(new FaultHandler { Reason = "Não foi possível encontrar as informações do(s) cliente(s)!" });
                        }

                        // The position must equal a stored S010_Position exactly. Any other value
                        // returns null, not the chunk that contains it.
                        var chunk = db.S010ReleasesChuncks.FirstOrDefault(c => c.S005_Id == attachid && c.S010_Position == chunckposition);

                        if (chunk == null)
                            return null;

                        // UpdateQueue runs its SQL at once, outside SaveChanges. The queue row
                        // therefore already records this release and position even when the
                        // release proves to be deactivated just below. A client without a queue
                        // row gets null.
                        if (!UpdateQueue(db, clients, chunk.S005_Releases_Anexos.S004_Id, attachid, chunckposition))
                        {
                            return null;
                        }

                        if (chunk.S005_Releases_Anexos.S004_Releases.S004_IsDesativado)
                            throw new InvalidOperationException("Release desativada!");

                        // SetTelemetry runs only when the position is 65536 or equals the
                        // attachment's size. It uses its own ModelDb, so the rows it writes stay
                        // saved even if this call fails afterwards.
                        if (chunk.S010_Position == 65536 || chunk.S010_Position == chunk.S005_Releases_Anexos.S005_Size)
                        {
                            SetTelemetry(clients, attachid, chunckposition);
                        }

                        return new Wcf.AttachChunck
                        {
                            AttachId = chunk.S005_Id,
                            Id = chunk.S010_Id,
                            Position = chunk.S010_Position,
                            Data = chunk.S010_Data
                        };
                    }
                }
                catch (EntityCommandExecutionException ecex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao obter parte da atualização para o cliente com o IP: {ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {attachid}-{chunckposition}\nIteração: {count}/10",
                            EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), ecex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao obter parte da atualização para o cliente com o IP: {ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {attachid}-{chunckposition}\nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (DbUpdateException dbuex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao obter parte da atualização para o cliente com o IP: {ClientIp}\n\nDetalhes do Erro:\n{dbuex.FullMessage()}\nDados: {attachid}-{chunckposition}\nIteração: {count}/10",
                            EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbuex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao obter parte da atualização para o cliente com o IP: {ClientIp}\n\nDetalhes do Erro:\n{dbuex.FullMessage()}\nDados: {attachid}-{chunckposition}\nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (Exception ex)
                {
                    Log.WriteEntry(
                        $"Erro ao obter parte da atualização para o cliente com o IP: {ClientIp}\n\nDetalhes do Erro:\n{ex.FullMessage()}\nDados: {attachid}-{chunckposition}",
                    EventLogEntryType.Error);
                    throw new FaultException<FaultHandler>(new FaultHandler(), ex.FullMessage());
                }
                finally
                {
                    // The finally block runs on every exit of each attempt, including null
                    // returns, faults and retries. A success-audit entry is therefore written for
                    // each attempt, whatever its outcome.
                    Log.WriteEntry(
                        $"Disponibilizado a parte {chunckposition} do anexo para o cliente:{clientid}.  " + "\n\nTempo total em segundos:" + DateTime.Now.Subtract(startTime).TotalSeconds,
                        EventLogEntryType.SuccessAudit);
                }
                break;
            }
        }

        /// <summary>
        /// Lists the releases the given clients may download and, when there are any, admits the
        /// clients to the download queue. The returned list covers all ids in the ';'-separated
        /// clientid together.
        /// </summary>
        public IList<Wcf.NewUpdateInfo> HasNewUpdate(string clientid)
        {
            var count = 0;

            while (true)
            {
                try
                {
                    // Built anew in each attempt, so a retry keeps nothing from a failed one.
                    List<NewUpdateInfo> returnInfo = new List<NewUpdateInfo>();
                    using (var db = new ModelDb())
                    {
                        Log.WriteEntry($"O cliente {clientid} está buscando atualizações! IP: {ClientIp}");

                        var clientList = string.Join(";", clientid.Split(';').Select(id => id.ToCpfCnpj())).Split(';');
                        var c003 = db.C003Entities.Where(e => clientList.Contains(e.C003_CNPJ_CPF)).ToList();

                        // Unknown clients get an empty list with nothing recorded, not even their
                        // IP.
                        if (!c003.Any())
                            return returnInfo;

                        // The IP rows are only tracked here; the SaveChanges at the end of this
                        // block writes them.
                        SetClientInfo(db, c003);

                        // Non-deactivated releases are grouped by product, newest build first, so
                        // the loops below try each product's newest build before older ones.
                        var builds = db.S004Releases.Where(r => r.S004_IsDesativado == false).GroupBy(r => r.S004_ProductId).Select(
                            g =>
                                new
                                {
                                    ProductId = g.Key,
                                    Build = g.OrderByDescending(b => b.S004_Build)
                                });

                        foreach (var p in builds)
                        {
                            foreach (var build in p.Build)
                            {
                                // A build is considered only if every client passes
                                // IsVersionEligible.
                                if (IsVersionEligible(c003, p.ProductId, build.S004_Version, build.S004_Build))
                                {
                                    // Exception rows act as conditions here. Each one sets s004Id
                                    // to the build id when the clients meet it and to empty when
                                    // they do not. They are tested in S006_Type order (Build,
                                    // Client, City, State), and the first unmet one stops the
                                    // loop. A build that meets them all is offered and ends the
                                    // search for that product; a build that fails one is skipped
                                    // and the next older build is tried.
                                    if (build.S006_Releases_Excecoes.Any())
                                    {
                                        Guid s004Id = Guid.Empty;

                                        foreach (
                                            var exception in
                                                build.S006_Releases_Excecoes.OrderBy(e => e.S006_Type))
                                        {
                                            switch (exception.S006_Type)
                                            {
                                                case S006_ReleasesExceptions.ExceptionsType.Version:
                                                    // Passes when any ';'-separated number in the text
                                                    // is at most the R004_Build of any row of any
                                                    // client. For example, text "100;200" with a client
                                                    // build "150": item 100 gives 150 >= 100, so the
                                                    // build passes, and once current is set, later items
                                                    // are not parsed. Non-numeric text on either side
                                                    // throws FormatException, which fails the call
                                                    // without retry.
                                                    s004Id = exception.S006_Exception.Split(';').Aggregate(Guid.Empty, (current, item) => current != Guid.Empty || c003.Any(e => e.R004_C003XC006.Any(r => int.Parse(r.R004_Build) >= int.Parse(item))) ? build.S004_Id : Guid.Empty);
                                                    break;
                                                case S006_ReleasesExceptions.ExceptionsType.CNPJ:
                                                    // Compared exactly with the normalized ids in
                                                    // clientList, so stored values must be in the form
                                                    // ToCpfCnpj produces.
                                                    s004Id = exception.S006_Exception.Split(';').Any(cnpj => clientList.Contains(cnpj)) ? build.S004_Id : Guid.Empty;
                                                    break;
                                                case S006_ReleasesExceptions.ExceptionsType.City:
                                                    // A substring test on the whole stored text. A
                                                    // client passes when any of its addresses has a city
                                                    // name that appears anywhere in the text, so a name
                                                    // that is part of a longer listed name also matches.
                                                    s004Id = c003.Any(e => (e.R001_C002XC003.Any(r => exception.S006_Exception.Contains(r.C002_Address.C001_City.C001_Name)))) ? build.S004_Id : Guid.Empty;
                                                    break;
                                                case S006_ReleasesExceptions.ExceptionsType.StateAcronym:
                                                    // The same substring test on state acronyms. For
                                                    // example, text "SP;RJ" lets a client pass whose
                                                    // address is in a city with S001_Acronym "RJ".
                                                    s004Id = c003.Any(e => (e.R001_C002XC003.Any(r => exception.S006_Exception.Contains(r.C002_Address.C001_City.S001_Acronym)))) ? build.S004_Id : Guid.Empty;
                                                    break;
                                            }

                                            if (Guid.Empty == s004Id)
                                            {
                                                break;
                                            }
                                        }

                                        if (Guid.Empty == s004Id)
                                        {
                                            continue;
                                        }

                                        // Keeps the same release from being offered twice.
                                        if (returnInfo.All(u => u.UpdateId != s004Id))
                                        {
                                            returnInfo.Add(new NewUpdateInfo { ProductId = p.ProductId, UpdateId = s004Id });
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        // Unlike the exception branch, this one does not break.
                                        // Every older eligible build of the product without
                                        // exception rows is added too, until a build whose
                                        // exception rows all pass ends the product.
                                        if (returnInfo.All(u => u.UpdateId != build.S004_Id))
                                        {
                                            returnInfo.Add(new NewUpdateInfo { ProductId = p.ProductId, UpdateId = build.S004_Id });
                                        }
                                    }
                                }
                            }
                        }

                        // With nothing to offer, the finished queue rows of these clients are
                        // removed. With offers, a client that cannot get a queue place receives an
                        // empty list for now.
                        if (!returnInfo.Any())
                        {
                            c003.ForEach(c => CheckoutQueue(db, c));
                        }
                        else if (!CheckinQueue(db, c003, ClientIp))
                        {
                            returnInfo.Clear();
                        }
                        // Saves the IP rows and queue removals. CheckinQueue saves its own changes
                        // on success; when it refuses, rows and restart counts it added for
                        // earlier clients are still tracked and are saved here.
                        db.SaveChanges();
                    }
                    Log.WriteEntry($"O cliente {clientid} encontrou {returnInfo.Count} atualizações!");
                    return returnInfo;
                }
                catch (DbEntityValidationException dbex)
                {
                    // Validation failures follow the same retry rule. The message lists each
                    // invalid entity with its type and state, and each failing property with its
                    // error text.
                    count++;
                    var builder = new StringBuilder();
                    foreach (var error in dbex.EntityValidationErrors)
                    {
                        builder.Append($"Entidade do tipo \"{error.Entry.Entity.GetType().Name}\" estado \"{error.Entry.State}\" Possui os seguintes erros:");
                        foreach (var validationError in error.ValidationErrors)
                        {
                            builder.Append($"- Campo: \"{validationError.PropertyName}\", Erro: \"{validationError.ErrorMessage}\"");
                        }
                    }

                    if (count > 10)
                    {
                        Log.WriteEntry(
                            string.Format(builder.ToString(), ClientIp, dbex.FullMessage(),
                                clientid, count), EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbex.FullMessage());
                    }

                    Log.WriteEntry(string.Format(builder.ToString(), ClientIp, dbex.FullMessage(), clientid, count),
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (EntityCommandExecutionException ecex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10", EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), ecex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10", EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (DbUpdateException dbex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                            EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (Exception ex)
                {
                    Log.WriteEntry(
                        $"Erro ao tentar obter a lista de atualizações para o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ex.FullMessage()}\nDados: {clientid}\nFunção: HasNewUpdate",
                        EventLogEntryType.Error);
                    throw new FaultException<FaultHandler>(new FaultHandler(), ex.FullMessage());
                }
                break;
            }
        }

        /// <summary>
        /// Records the build, CRT and module list reported in systeminfo, then drops the client's
        /// queue rows for downloads that have finished or never started. An unknown client returns
        /// true with nothing stored. The loop exits only by return or throw.
        /// </summary>
        public bool UpdateClientModulesInfo(SystemInfo systeminfo)
        {
            var count = 0;

            while (true)
            {
                try
                {
                    using (var db = new ModelDb())
                    {
                        string clientId = systeminfo.Clientid.ToCpfCnpj();

                        var client = db.C003Entities.FirstOrDefault(e => e.C003_CNPJ_CPF == clientId);

                        if (client == null)
                            return true;

                        // Zero means not reported and leaves the stored CRT unchanged.
                        if (systeminfo.ClientCrt != 0)
                            client.C003_CRT = systeminfo.ClientCrt;

                        // The raw SQL runs immediately and uses the database clock. C006_ID is 2
                        // when IsConveniencia is set and 1 otherwise. Because it runs outside
                        // SaveChanges, a retry after a later failure runs it again and writes the
                        // same values.
                        db.Database.ExecuteSqlCommand(@"UPDATE R004_EntidadesDeRelacionamentos_SoftwaresComercializados SET R004_Build = {0}, R004_BuildDataHora = GETDATE() WHERE C003_ID = {1} AND C006_ID = {2}",
                            systeminfo.Build, client.C003_ID, systeminfo.IsConveniencia ? 2 : 1);

                        var er_sc_id = systeminfo.IsConveniencia ? 2 : 1;

                        foreach (var module in systeminfo.Modules)
                        {
                            // Find takes the composite key in this order: client, C006_ID, module
                            // name, machine name. It looks in the context before querying, and a
                            // miss adds a new row through the client's collection.
                            var r008 = db.R008_ER_SC_Modules.Find(client.C003_ID, er_sc_id, module.Name, module.MachineName);

                            if (r008 == null)
                            {
                                client.R008_ER_SC_Modules.Add(new R008_ER_SC_Modules
                                {
                                    C006_ID = er_sc_id,
                                    R008_Module = module.Name,
                                    R008_IsDisabled = module.IsDisabled,
                                    R008_MachineName = module.MachineName,
                                    R008_Product = module.Products,
                                    R008_Version = module.Version,
                                    R008_LastCommunication = DateTime.Now
                                });
                            }
                            else
                            {
                                // Null or empty Products keeps the stored value. For one module
                                // name, the reported value is appended after ';' unless the stored
                                // text already contains it as a substring; for all other modules
                                // it replaces the stored value. For example, stored "A" and
                                // reported "B" become "A;B", and a later "A" is not added again.
                                if (!string.IsNullOrEmpty(module.Products))
                                {
                                    if (r008.R008_Module == "FenteDex.PosCardDroid")
                                    {
                                        if (!r008.R008_Product.Contains(module.Products))
                                            r008.R008_Product += $";{module.Products}";
                                    }
                                    else
                                    {
                                        r008.R008_Product = module.Products;
                                    }
                                }

                                r008.R008_IsDisabled = module.IsDisabled;
                                r008.R008_Version = module.Version;
                                r008.R008_LastCommunication = DateTime.Now;
                            }
                        }

                        // Passing true also removes queue rows with no release recorded, that is,
                        // check-ins that never fetched a chunk.
                        CheckoutQueue(db, client, true);
                        db.SaveChanges();

                        Log.WriteEntry($"O cliente {client.C003_CNPJ_CPF}-{client.C003_Nome} atualizou suas informações. {DateTime.Now}\n\n{Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)}", EventLogEntryType.Information);

                        return true;
                    }
                }
                catch (EntityCommandExecutionException ecex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)} \nIteração: {count}/10", EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), ecex.FullMessage());
                    }

                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)} \nIteração: {count}/10", EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (DbUpdateException dbex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)} \nIteração: {count}/10", EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbex.FullMessage());
                    }

                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)} \nIteração: {count}/10", EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (Exception ex)
                {
                    Log.WriteEntry(
                        $"Erro ao tentar obter atualizar os dados do cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ex.FullMessage()}\nDados: {Newtonsoft.Json.JsonConvert.SerializeObject(systeminfo)}\nFunção: UpdateClientModulesInfo", EventLogEntryType.Error);
                    // Errors other than the retried ones return a plain FaultException.
                    throw new FaultException(ex.FullMessage());
                }
            }
        }

        /// <summary>
        /// Returns -1 for an unknown id, -2 for a deactivated client, 0 when C003_IsInadimplente is
        /// set, and 1 otherwise. The query is read-only (AsNoTracking).
        /// </summary>
        public int ValidateClient(string clientid)
        {
            var count = 0;

            while (true)
            {
                try
                {
                    using (var db = new ModelDb())
                    {
                        // The parameter is overwritten, so log entries show the normalized id and
                        // a retry normalizes it again.
                        clientid = clientid.ToCpfCnpj();

                        var entity =
                            db.C003Entities.AsNoTracking().FirstOrDefault(c => c.C003_CNPJ_CPF == clientid);

                        if (entity == null)
                            return -1;

                        if (entity.C003_IsDesativado)
                            return -2;

                        return entity.C003_IsInadimplente ? 0 : 1;
                    }
                }
                catch (EntityCommandExecutionException ecex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10", EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), ecex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ecex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10", EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (DbUpdateException dbex)
                {
                    count++;
                    if (count > 10)
                    {
                        Log.WriteEntry(
                            $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                            EventLogEntryType.Error);
                        throw new FaultException<FaultHandler>(new FaultHandler(), dbex.FullMessage());
                    }
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{dbex.FullMessage()}\nDados: {clientid} \nIteração: {count}/10",
                        EventLogEntryType.Warning);
                    Thread.Sleep(5000);
                    continue;
                }
                catch (Exception ex)
                {
                    Log.WriteEntry(
                        $"Erro ao tentar validar o cliente com o IP:{ClientIp}\n\nDetalhes do Erro:\n{ex.FullMessage()}\nDados: {clientid}\n Função: ValidateClient",
                        EventLogEntryType.Error);
                    throw new FaultException<FaultHandler>(new FaultHandler(), ex.FullMessage());
                }
            }
        }

        /// <summary>
        /// True only when every client passes; an empty client list returns true.
        /// </summary>
        private bool IsVersionEligible(IEnumerable<C003_Entity> clients, Guid releaseproduct, string releaseversion, int releasebuild)
        {
            foreach (var client in clients)
            {
                // For this one product the rule is build-based. A client with no R004 rows fails.
                // Otherwise the build of its row with the lowest C006_ID is parsed, with
                // unparseable text counting as 0, and the client passes only if that build is
                // below the release build. For example, client build 120 passes for release build
                // 130 but not for 120.
                if (releaseproduct == Guid.Parse("F71400C8-6A16-407A-9ACA-163668A40FE1"))
                {
                    if (!client.R004_C003XC006.Any())
                        return false;

                    int.TryParse(client.R004_C003XC006.OrderBy(c => c.C006_ID).First().R004_Build, out var clientBuild);
                    if (clientBuild < releasebuild)
                        continue;

                    return false;
                }

                var module = string.Empty;
                // Guid.ToString gives lowercase hyphenated text, so the case labels must be
                // written that way. An unmapped product leaves module empty, so only an R008 row
                // with an empty module name could let the client pass.
                switch (releaseproduct.ToString())
                {
                    case "4c666829-4ccd-47d7-9caa-37d8cc3c1416":
                        module = "FenteDex.Nfe";
                        break;
                    case "27126724-e603-4579-949b-c86543996380":
                        module = "FenteDex.UpdateService";
                        break;
                    case "a740fe84-4ee7-4564-88d4-4db27762054f":
                        module = "FenteDex.SuperManager";
                        break;
                    case "491f6254-676d-4e72-ad3d-00c645193edc":
                        module = "FenteDex.BackupManager";
                        break;
                    case "65613b67-2e36-4bdb-85fe-ffea30537e68":
                        module = "FenteDex.GerenciadorDeTanques";
                        break;
                    case "e00fb0bd-6d0f-438e-a9bb-fa11693e4029":
                        module = "FenteDex.Portal";
                        break;
                    case "c3760b37-05d4-4e29-b387-338ac721f2e7":
                        module = "FenteDex.SynchService";
                        break;
                    case "657afb75-d239-4a58-b020-f92ffc15be83":
                        module = "FenteDex.Mobile";
                        break;
                    case "32ce7a6c-71f5-426e-a5a6-9011452468d5":
                        module = "FenteDex.PosCard";
                        break;
                    case "7e48defc-aac0-45e9-8fd0-2bacf45a9421":
                        module = "FenteDex.BoletoBancario";
                        break;
                }

                var r008 = client.R008_ER_SC_Modules.FirstOrDefault(e => e.R008_Module == module);

                // The client must have the product's module registered, and
                // Common.IsVersionApplicable must accept the module's reported version for the
                // release version.
                if (r008 == null || !Common.IsVersionApplicable(r008.R008_Version, releaseversion))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps one L001 row per client with the latest caller IP and time. Changes stay in db for
        /// the caller to save.
        /// </summary>
        private void SetClientInfo(ModelDb db, IEnumerable<C003_Entity> clients)
        {
            foreach (var client in clients)
            {
                var l001 = db.L001EntityHostAddress.FirstOrDefault(l => l.C003Id == client.C003_ID);
                if (l001 == null)
                {
                    db.L001EntityHostAddress.Add(new L001EntityHostAddress { C003Id = client.C003_ID, L001HostAddress = ClientIp, L001Datetime = DateTime.Now });
                }
                else
                {
                    l001.L001HostAddress = ClientIp;
                    l001.L001Datetime = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Gives each client a download-queue row, or refreshes its host address if it already has
        /// one. False means the queue was full and a client got no row.
        /// </summary>
        private bool CheckinQueue(ModelDb db, IEnumerable<C003_Entity> clients, string hostip)
        {
            foreach (var item in clients)
            {
                var l004 = db.L004DownloadQueue.FirstOrDefault(q => q.C003Id == item.C003_ID);
                if (l004 != null)
                {
                    l004.L004HostAddress = hostip;
                }
                else
                {
                    // Reload re-reads the settings, so a QueueSize changed in configuration
                    // applies without a restart.
                    Properties.Settings.Default.Reload();

                    // Counts the rows already saved, loading all of them; rows added for earlier
                    // clients in this call are not yet saved and are not counted. For example,
                    // with QueueSize 20, 20 saved rows refuse every new client, while 19 saved
                    // rows admit every new client in this call.
                    var count = db.L004DownloadQueue.ToList().Count;
                    if (count >= Properties.Settings.Default.QueueSize) return false;

                    db.L004DownloadQueue.Add(new L004_DownloadQueue { C003Id = item.C003_ID, L004HostAddress = hostip, L004Datetime = DateTime.Now });

                    // A client that re-enters the queue with unfinished telemetry rows (End null)
                    // has each of them counted as a restart.
                    foreach (var log in db.L005ReleasesTelemetry.Where(r => r.C003Id == item.C003_ID && r.End == null).ToList())
                    {
                        log.RestartsCount++;
                    }
                }
            }
            db.SaveChanges();

            return true;
        }

        /// <summary>
        /// Removes this client's queue rows whose download is complete, meaning the recorded
        /// position equals the size of the first attachment the database returns for the release.
        /// With removeOnlyEmptyCheckin true, rows with no release recorded are removed outright;
        /// otherwise they go through the same size check.
        /// </summary>
        private void CheckoutQueue(ModelDb db, C003_Entity client, bool removeOnlyEmptyCheckin = false)
        {
            foreach (var item in db.L004DownloadQueue.Where(q => q.C003Id == client.C003_ID))
            {
                if (item.S004Id == Guid.Empty && removeOnlyEmptyCheckin)
                {
                    db.L004DownloadQueue.Remove(item);
                    continue;
                }

                var release = db.S004Releases.FirstOrDefault(m => m.S004_Id == item.S004Id);
                if (release != null)
                {
                    var size = release.S005_Releases_Anexos.FirstOrDefault()?.S005_Size;
                    if (size == item.S010Position)
                    {
                        db.L004DownloadQueue.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// Records, for each client, the release and position of the chunk being fetched, so
        /// CheckoutQueue can later recognize a finished download. It returns false at the first
        /// client with no queue row, after the SQL for earlier clients has already run.
        /// </summary>
        private bool UpdateQueue(ModelDb db, IEnumerable<C003_Entity> clients, Guid releaseId, int attachid,
            long chunckpostion)
        {
            foreach (var client in clients)
            {
                if (db.L004DownloadQueue.FirstOrDefault(q => q.C003Id == client.C003_ID) == null)
                {
                    return false;
                }
                
                var query = @"UPDATE L004_DownloadQueue SET " +
                            "L004_HostAddress = {0}, S004_Id = {1}, S010_Posicao = {2}, " +
                            "L004_Datetime = GETDATE() " +
                            "WHERE C003_ID = {3}";

                // Entity Framework turns {0} to {3} into command parameters; GETDATE() stamps the
                // row with the database clock.
                db.Database.ExecuteSqlCommand(query, ClientIp ?? string.Empty, releaseId, chunckpostion, client.C003_ID);
            }

            return true;
        }

        /// <summary>
        /// Opens its own ModelDb and saves after each client, so telemetry commits independently of
        /// the caller's context. Rows are identified by client, product, version and build.
        /// </summary>
        private void SetTelemetry(IEnumerable<C003_Entity> clients, int attachmentid, long chunckposition)
        {
            using (var db = new ModelDb())
            {
                foreach (var client in clients)
                {
                    var attachment = db.S005ReleasesAnexos.FirstOrDefault(a => a.S005_Id == attachmentid);

                    // A missing attachment or release throws. In GetUpdateChunck that reaches the
                    // general catch and fails the call without retry.
                    if (attachment?.S004_Releases == null)
                    {
                        throw new Exception($"Dados da atualização para o anexo({attachmentid}) não encontrados!");
                    }

                    var telemetry = db.L005ReleasesTelemetry.FirstOrDefault(t => t.C003Id == client.C003_ID && t.ProductId == attachment.S004_Releases.S004_ProductId && t.ProductVersion == attachment.S004_Releases.S004_Version && t.ProductBuild == attachment.S004_Releases.S004_Build);
                    if (telemetry == null)
                    {
                        // A new row gets Start now, and also End when the position equals the
                        // attachment size, which covers a first request that is already at the
                        // final position.
                        db.L005ReleasesTelemetry.Add(new L005_ReleaseTelemetry
                        {
                            C003Id = client.C003_ID,
                            ProductBuild = attachment.S004_Releases.S004_Build,
                            ProductVersion = attachment.S004_Releases.S004_Version,
                            ReleaseDate = attachment.S004_Releases.S004_DateRelease,
                            Start = DateTime.Now,
                            ProductId = attachment.S004_Releases.S004_ProductId,
                            Attachment = attachment.S005_Name,
                            AttachmentSize = attachment.S005_Size,
                            RestartsCount = 0,
                            End = chunckposition == attachment.S005_Size ? DateTime.Now : (DateTime?)null
                        });
                    }
                    else if (chunckposition == attachment.S005_Size)
                    {
                        // An existing row only gets End, at the final position; Start keeps the
                        // time of the first request.
                        telemetry.End = DateTime.Now;
                    }

                    db.SaveChanges();
                }
            }
        }


        /// <summary>
        /// Current time of this server's clock, in UTC.
        /// </summary>
        public System.DateTime GetDateTimeTs()
        {
            return DateTime.Now.ToUniversalTime();
        }


        /// <summary>
        /// True only when an S001_UF row with this exact acronym has the contingency flag set; an
        /// unknown uf gives false.
        /// </summary>
        public bool GetStateNfe(string uf)
        {
            try
            {
                using (var db = new ModelDb())
                {
                    return db.S001_UF.AsNoTracking().Any(a => a.S001_Acronym == uf && a.S001_IsNFeContigencia);
                }
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new FaultException(ex.FullMessage());
            }

        }

        /// <summary>
        /// Stores the DFe pending count and contact time for a CNPJ and returns its
        /// C003_DfeIsBloqueio flag, or false when the flag is null. Validation runs on the raw
        /// text, before ToCpfCnpj. There is no try here, so argument errors, and Single's
        /// InvalidOperationException when no client or several clients match, reach the caller
        /// without a log entry.
        /// </summary>
        public bool SetPendenciesDfe(string cnpj, int numberPendencies)
        {
            if (string.IsNullOrEmpty(cnpj)) throw new ArgumentNullException(nameof(cnpj));

            if (!CNPJValidator.IsValid(cnpj)) throw new FormatException("Cpnj não é valido.");

            cnpj = cnpj.ToCpfCnpj();

            using (var db = new ModelDb())
            {
                var cliente = db.C003Entities.Single(a => a.C003_CNPJ_CPF == cnpj);
                cliente.C003_DfeQtdePendente = numberPendencies;
                cliente.C003_DfeUltimaComunicacao = DateTime.Now;
                db.SaveChanges();
                // Read back from the database without tracking, after the save.
                var isBloqueio = db.C003Entities.AsNoTracking().SingleOrDefault(a => a.C003_CNPJ_CPF == cnpj)?.C003_DfeIsBloqueio;
                return isBloqueio.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Uses the same validation and lookup as SetPendenciesDfe and stores whether the
        /// certificate is held in the database and when it expires. Single throws when no client
        /// matches.
        /// </summary>
        public void StoreCertificateStatus(string cnpj, bool isWithinTheDatabase, DateTime certificateExpiration)
        {
            if (string.IsNullOrEmpty(cnpj)) throw new ArgumentNullException(nameof(cnpj));

            if (!CNPJValidator.IsValid(cnpj))
                throw new FormatException("Cpnj não é valido.");

            cnpj = cnpj.ToCpfCnpj();

            using (var db = new ModelDb())
            {
                var cliente = db.C003Entities.Single(a => a.C003_CNPJ_CPF == cnpj);
                if (cliente != null)
                {
                    cliente.C003_CertificadoNoBanco = isWithinTheDatabase;
                    cliente.C003_VencimentoCertificado = certificateExpiration;
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Replaces one client's equipment list with the given concentrators. Only the first
        /// element's ClientCnpj selects the client, compared as sent, without ToCpfCnpj. An empty
        /// list throws ArgumentOutOfRangeException, and both argument errors become a
        /// FaultException through the catch. An unknown client returns false.
        /// </summary>
        public bool UpdateClientConcentrator(List<Contracts.Concentrator> concentrators)
        {
            try
            {
                if (concentrators == null)
                    throw new ArgumentNullException(nameof(concentrators), "O parâmetro não pode ser nulo.");

                using (var db = new ModelDb())
                {
                    var cnpj = concentrators[0].ClientCnpj;
                    var cliente = db.C003Entities.SingleOrDefault(a => a.C003_CNPJ_CPF == cnpj);

                    if (cliente == null)
                        return false;

                    // The removal is saved before the new rows are added, so a failure while
                    // adding leaves the client with no equipment.
                    ClearEquipment(db, cliente.S023_Equipamentos.ToList());

                    foreach (var entity in concentrators)
                    {
                        // Integer codes are cast to the automation enums and stored as their
                        // GetEnumDescription text.
                        cliente.S023_Equipamentos.Add(new S023_Equipment
                        {
                            S023_EquipmentType = enumerators.GetEnumDescription((enum_Automacao_Tipo)entity.AutomationType),
                            S023_AutomationModel = enumerators.GetEnumDescription((enum_Automacao_SmModelo)entity.AutomationModel),
                            S023_ComunicationType = enumerators.GetEnumDescription((enum_Automacao_Comunicacao)entity.AutomationCommunicationType),
                            S023_IsDisabled = entity.IsDesativado,
                            S023_AutomationFirmwareVersion = entity.AutomationFirmwareVersion,
                            S023_LastUpdate = DateTime.Now
                        });
                    }
                    db.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new FaultException(ex.FullMessage());
            }

            // Works on a copied list, because removing an entity can also take it out of
            // cliente.S023_Equipamentos while that collection is being enumerated.
            void ClearEquipment(ModelDb oDb, IList<S023_Equipment> equipments)
            {
                foreach (var entity in equipments)
                {
                    oDb.S023_Equipamento.Remove(entity);
                }
                oDb.SaveChanges();
            }
        }

        /// <summary>
        /// Stores the reported quantities per client, fuel and period with one SaveChanges for the
        /// whole batch. An unknown CNPJ in any item throws before that save, so none of the batch
        /// is stored.
        /// </summary>
        public void UpdateGTS(IEnumerable<IGtsData> gts)
        {
            try
            {
                if (gts == null) throw new ArgumentNullException(nameof(gts), "O paramentro não pode ser nulo.");
                using (var db = new ModelDb())
                {
                    foreach (var gtsData in gts)
                    {
                        var cnpj = gtsData.Cnpj.ToCpfCnpj();

                        var cliente = db.C003Entities.SingleOrDefault(a => a.C003_CNPJ_CPF == cnpj);
                        if (cliente == null) throw new System.Data.Entity.Core.ObjectNotFoundException("O cliente não foi localizado.");

                        // Skips an item whose client, fuel, period and quantity already exist. The
                        // check reads saved rows only, so two identical items in one batch are
                        // both added. Quantities are compared by float equality.
                        if (db.S022_RelatorioGalonamento.AsNoTracking().Any(a => a.C003_ID == cliente.C003_ID && a.S022_Combustivel == gtsData.Combustivel && a.S022_Periodo == gtsData.Periodo && a.S022_Qtde == gtsData.Qtde))
                            continue;

                        db.S022_RelatorioGalonamento.Add(new S022_RelatorioGalonamento
                        {
                            C003_ID = cliente.C003_ID,
                            C003Entity = cliente,
                            S022_Combustivel = gtsData.Combustivel,
                            S022_DataRecebimento = System.DateTime.Now,
                            S022_IsAutomacao = gtsData.IsAutomacao,
                            S022_Periodo = gtsData.Periodo,
                            S022_Qtde = gtsData.Qtde
                        });
                    }
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Log.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
                throw new FaultException(ex.FullMessage());
            }
        }

        public bool WebHook(int operadora, int banco, object objeto)
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
