/*
 * Connects the fidelity program to a remote point-of-sale HTTP service. It reads its URL, user,
 * password and CNPJ from DFe system settings and signs in once to get a bearer token, which every
 * later request reuses. The public entry points run three flows. ValidaCodigo reserves a sale and
 * turns the per-item discounts in the reply into discount payments. SendStatus either finalizes or
 * cancels that sale, or, when a contingency event exists, only sends the fiscal document link.
 * SincronizaDados pushes payment forms and linked products to the service. Every request and reply
 * is logged under the PETRONAS name with the eService value passed to the constructor.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase.Integracoes.Fidelidade
{
    /// <summary>
    /// Implements IFidelidade, and every HTTP call goes through SendIntegration. The service object
    /// is the same kind throughout, but its _id moves through a set order: ValidaCodigo stores it
    /// as the IdRef of a ReservaPontos event, and Venda and Cancelamento later read it back through
    /// CodigoAutenticacao.
    /// </summary>
    public class IFidelidade_Petronas : IFidelidade
    {
        #region "Array de constantes que compoem e gerenciam este plugin"

        /// <summary>
        /// Passed as the integration name to every SavePathLogs call, so all logs from this class
        /// are grouped under it. The one exception is SincronizaDados_Produto's non-HTTP error
        /// path, which passes an empty name.
        /// </summary>
        protected const String ConstNameIntegradora = "PETRONAS";
        protected const String ConstS084_Field_DFe_Petronas_Cnpj = "Petronas_Cnpj";
        protected const String ConstS084_Field_DFe_Petronas_User = "Petronas_User";
        protected const String ConstS084_Field_DFe_Petronas_Senha = "Petronas_Senha";
        protected const String ConstS084_Field_DFe_Petronas_Url = "Petronas_Url";

        #endregion

        #region "DECLARAÃ‡Ã•ES"

        /// <summary>
        /// Created lazily by the baseCtrl getter. Several methods read this field directly, which
        /// works because each of them runs after isConfigurado, and isConfigurado has already gone
        /// through the getter.
        /// </summary>
        private BaseController _baseCtrl;
        /// <summary>
        /// Cached bearer token. It is null until the first SendIntegration call signs in, and it is
        /// then reused for the life of this instance.
        /// </summary>
        private Proxy_Token _token;

        #endregion

        #region "Override Getter Properties"

        /// <summary>
        /// Returns true only when all four DFe settings hold a non-empty value. Each read calls
        /// GetSysConfig again, so a setting changed at runtime is seen on the next check. Every
        /// public flow and SendIntegration return early when this is false.
        /// </summary>
        public Boolean isConfigurado
        {
            get
            {
                if (String.IsNullOrEmpty(Get_Cnpj))
                    return false;
                if (String.IsNullOrEmpty(Get_User))
                    return false;
                if (String.IsNullOrEmpty(Get_Senha))
                    return false;
                if (String.IsNullOrEmpty(Get_Url))
                    return false;

                return true;
            }
        }

        #endregion

        #region "GETTER"

        /// <summary>
        /// Reads the configured CNPJ, and turns a null setting into String.Empty. SincronizaDados
        /// uses it to match clients by their CGC or CPF.
        /// </summary>
        public String Get_Cnpj
        {
            get
            {
                String r = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_Petronas_Cnpj, String.Empty, BaseController.enum_SysConfig.DFe, "");

                if (String.IsNullOrEmpty(r))
                    return String.Empty;
                
                return r;
            }
        }

        /// <summary>
        /// Creates one BaseController on first access and returns the same one afterwards.
        /// </summary>
        private BaseController baseCtrl
        {
            get
            {
                if (this._baseCtrl == null)
                    this._baseCtrl = new BaseController();

                return this._baseCtrl;
            }
        }

        /// <summary>
        /// Set only by the constructor, and passed to every log call to say which service or app
        /// produced the entry.
        /// </summary>
        private enum_ServiceOrApp eService { get; set; }

        /// <summary>
        /// The base address used for login and for every endpoint path.
        /// </summary>
        private String Get_Url
        {
            get
            {
                String r = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_Petronas_Url, String.Empty, BaseController.enum_SysConfig.DFe, "");

                if (String.IsNullOrEmpty(r))
                    return String.Empty;
                
                return r;
            }
        }

        private String Get_User
        {
            get
            {
                String r = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_Petronas_User, String.Empty, BaseController.enum_SysConfig.DFe, "");

                if (String.IsNullOrEmpty(r))
                    return String.Empty;

                return r;
            }
        }

        private String Get_Senha
        {
            get
            {
                String r = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_Petronas_Senha, String.Empty, BaseController.enum_SysConfig.DFe, "");

                if (String.IsNullOrEmpty(r))
                    return String.Empty;

                return r;
            }
        }

        #endregion

        /// <summary>
        /// Stores only the service or app kind; no configuration is read here. Settings and the
        /// token are loaded lazily on first use.
        /// </summary>
        public IFidelidade_Petronas(enum_ServiceOrApp servico)
        {
            eService = servico;
        }

        #region "Overrides"

        /// <summary>
        /// Checks that the service can be reached by calling the health endpoint with GET. A reply
        /// that is not null counts as active. HTTP errors are logged as Log and any other exception
        /// as Critico, and both cases return false.
        /// </summary>
        public Boolean IsAtivo()
        {
            try
            {
                // This call also performs the login the first time, so a bad user or password
                // shows up here as an exception.
                var _resp = SendIntegration<String>("/pdv/v2/health", null, Verbs.Get);

                if(_resp != null)
                    Utility_Events.SavePathLogs("*** Health (CHECK CNN) ***" + "\n\nRESP:" + JsonConvert.SerializeObject(_resp, Newtonsoft.Json.Formatting.Indented), ConstNameIntegradora, eService, enum_Notification.Log, "IsAtivo");
                return _resp != null;
            }
            catch (WebException ex)
            {
                Utility_Events.SavePathLogs(MessageErrorHttpApi(ex), ConstNameIntegradora, eService, enum_Notification.Log, "IsAtivo");
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(exceptions.FullMessage(ex, false), ConstNameIntegradora, eService, enum_Notification.Critico, "IsAtivo");
            }

            return false;
        }

        /// <summary>
        /// Sends a fidelity event to the service. Contingencia and VendaPontos go to Venda,
        /// Cancelamento goes to Cancelamento, and any other status, a missing configuration, or an
        /// exception gives false.
        /// </summary>
        public Boolean SendStatus(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            try
            {
                if (!isConfigurado)
                    return false;

                // Contingencia and VendaPontos share the Venda path, and inside Venda a
                // contingency found in data.Eventos turns the call into a fiscal document update.
                switch (evento.Status)
                {
                    case enum_ProgramaFidelidade_Evento.Contingencia:
                    case enum_ProgramaFidelidade_Evento.VendaPontos:
                        return Venda(data, evento);
                    case enum_ProgramaFidelidade_Evento.Cancelamento:
                        return Cancelamento(data, evento);
                    default:
                        break;
                }
            }
            catch (WebException ex)
            {
                Utility_Events.SavePathLogs(MessageErrorHttpApi(ex), ConstNameIntegradora, eService, enum_Notification.Log, "SendStatus");
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(exceptions.FullMessage(ex, false), ConstNameIntegradora, eService, enum_Notification.Critico, "SendStatus");
            }
            return false;
        }

        /// <summary>
        /// Returns null when the integration is not configured or when no product qualifies.
        /// Otherwise it syncs payment forms first and then each product. The query picks products
        /// without a DataApp_Stamp that have custom values for a client whose CGC or CPF equals
        /// Get_Cnpj, grouped so that each product appears once, with action 'I' and the company
        /// CNPJ stripped of illegal characters. The returned list holds the codes that
        /// SincronizaDados_Produto gave back.
        /// </summary>
        public List<String> SincronizaDados(ContextModel dbContext)
        {
            if (!isConfigurado)
                return null;

            // Writes True or False to the console. It also signs in, so _token is usually set
            // before the sync calls run.
            Console.Write(IsAtivo());

            //RETORNA UMA LISTA DE PRODUTOS QUE O CLIENTE UTILIZARA RESGATE DE PONTOS.

            //TODOS OS PRODUTOS QUE POSSUIAM A API CADASTRADA
            var _produtos = dbContext.Dapper_Query<Proxy_VinculoEmpresa>("SELECT 'I' AS acao," +
                                                                        "@empresa" +
                                                                        "  AS empresa," +
                                                                        "CAST(p.Código AS INT) AS codigo," +
                                                                        "p.Descrição AS descricao," +
                                                                        "ROUND(p.Valor_Venda,2) AS valor " +
                                                                        "FROM Produtos AS p WITH (NOLOCK)" +
                                                                        " INNER JOIN [Clientes - Valores Personalizados] AS cvp WITH (NOLOCK)" +
                                                                        " ON p.Código = cvp.Produto INNER JOIN [Clientes] AS c WITH (NOLOCK)" +
                                                                        " ON c.Código = cvp.Cliente" +
                                                                        " WHERE (p.DataApp_Stamp IS NULL)" +
                                                                                " AND ((c.CGC = @cnpj) " +
                                                                                "OR (c.CPF = @cnpj)) " +
                                                                        "GROUP BY p.Código,p.Descrição,p.Valor_Venda",
                                                                        new { empresa = (_baseCtrl.GetEmpresa.CNPJ).RemoveIlegalChars(), cnpj = Get_Cnpj });

            List<String> _listaProdutos = new List<String>();
            // An empty result returns null, not an empty list, so callers cannot tell it apart
            // from the unconfigured case.
            if (_produtos == null || !_produtos.Any())
                return null;

            // Payment forms are sent once per sync, before any product and only when at least one
            // product qualifies.
            SincronizaDados_FormasPgto();

            foreach (var p in _produtos)
            {
                var erro = SincronizaDados_Produto(p);

                // SincronizaDados_Produto returns a 14-digit code only on success and null on
                // failure. So despite the variable name, this list gathers the codes of products
                // that were sent. For example, codigo 123 adds "00000000000123".
                if (!String.IsNullOrEmpty(erro))
                    _listaProdutos.Add(erro);
            }

            return _listaProdutos;
        }

        /// <summary>
        /// Reserves a sale on the service and applies the item discounts it grants. It returns the
        /// same data object with the discount payments and a ReservaPontos event added. It returns
        /// null when the integration is not configured or an exception is thrown. A reply of null
        /// still returns data, unchanged apart from any earlier reservation being undone.
        /// </summary>
        public Proxy_Fidelidade ValidaCodigo(Proxy_Fidelidade data)
        {
            try
            {
                if (!isConfigurado)
                    return null;

                // A ReservaPontos event already on the sale means an earlier validation ran. That
                // reservation is cancelled and its discounts are dropped, so that discounts are
                // not applied twice.
                var eventoPendenteCancel = data.Eventos.Where(a => a.Status == enum_ProgramaFidelidade_Evento.ReservaPontos);

                if (eventoPendenteCancel.Any())
                {
                    // Cancelamento uses this event's own IdRef because its status is
                    // ReservaPontos. The call's result is ignored, and the removal below runs even
                    // if the cancel fails.
                    Cancelamento(data, eventoPendenteCancel.FirstOrDefault());

                    // fnFP(String.Empty) always yields Outras, which is the tag given to discount
                    // payments when they are added below. The ToList copy is required, because
                    // removing from data.Pgtos while enumerating it directly would throw.
                    foreach (var pgDesc in data.Pgtos.Where(a => a.eTipo == enum_BeltaDex_TiposDescontos.DescontoNoItem && a.eFpgto == fnFP(String.Empty)).ToList())
                        data.Pgtos.Remove(pgDesc);
                }

                // A null event makes GetDataVenda build a new sale with a fresh id_venda and
                // situacao "Inicializada".
                var _dataReq = GetDataVenda(data, null);

                // Uses the default Post verb. The reply is a Proxy_Venda whose itens carry the
                // discount the service grants on each product.
                var _resp = SendIntegration<Proxy_Venda>("/pdv/v2/venda", _dataReq);

                Utility_Events.SavePathLogs("*** Valida Codigo ***\n\n" +
                                            $"REQ :{JsonConvert.SerializeObject(_dataReq, Formatting.Indented)}" +
                                            $"RESP:{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                            , ConstNameIntegradora, eService, enum_Notification.Log, "ValidaCodigo");

                if (_resp != null)
                {
                    // Only items with a positive unit discount produce a payment. Items with no
                    // discount are skipped.
                    foreach (var item in _resp.itens)
                    {
                        // Converts the service's numeric product id back to the 14-digit
                        // zero-padded code used by data.Itens. For example, "123" becomes
                        // "00000000000123".
                        String idProduto = (item.produto.id_produto_erp.ToInteger()).ToString("00000000000000");

                        // If no sale item has that code, itemDaVenda is null. Reading its Valor
                        // then throws, the general catch logs the error as Critico, and the method
                        // returns null.
                        var itemDaVenda = data.Itens.FirstOrDefault(a => a.Codigo == idProduto);

                        if ((Decimal)item.valor_desconto_unitario > 0)
                        {
                            // The total discount for the line is the unit discount times the
                            // quantity. For example, 0.10 × 40 = 4.00; with item Valor 200 the
                            // payment gets ValorAD −4 and ValorLiquido 196.
                            Single fDesc = (Single)((Decimal)item.valor_desconto_unitario * (Decimal)item.quantidade);
                            data.Pgtos.Add(new Proxy_Fidelidade_Pagamentos()
                            {
                                eTipo = enum_BeltaDex_TiposDescontos.DescontoNoItem,
                                eFpgto = fnFP(String.Empty),
                                CodigoProduto = idProduto,

                                ValorBruto = itemDaVenda.Valor,
                                ValorAD = -fDesc,
                                ValorLiquido = itemDaVenda.Valor - fDesc,
                                ValorParamTipo = (Single)item.valor_desconto_unitario,
                            });
                        }
                    }

                    // Records the reservation. The reply's _id becomes IdRef, which GetDataVenda
                    // later reads through CodigoAutenticacao(ReservaPontos) to finalize this sale,
                    // and which the next ValidaCodigo call uses to cancel it.
                    data.Eventos.Add(new Proxy_Fidelidade_Eventos()
                    {
                        DataHoraEvento = DateTime.Now,
                        IdRef = _resp._id,
                        jsonReq = Json.SerializeJson(_dataReq, true, false),
                        jsonResp = Json.SerializeJson(_resp, true, false),
                        Status = enum_ProgramaFidelidade_Evento.ReservaPontos
                    });
                }

                return data;
            }
            catch (WebException ex)
            {
                Utility_Events.SavePathLogs(MessageErrorHttpApi(ex), ConstNameIntegradora, eService, enum_Notification.Log, "ValidaCodigo");
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(exceptions.FullMessage(ex, false), ConstNameIntegradora, eService, enum_Notification.Critico, "ValidaCodigo");
            }

            return null;
        }

        #endregion

        #region "Metodos especificos"

        #region "CARGA INICIAL E COMPLEMENTARES"

        /// <summary>
        /// Registers nine payment forms with the service, one request per form. Each form is built
        /// by fd with action "I". A 406 reply retries the same form once with action "E"; any other
        /// failure is logged or written to the console and the loop moves on to the next form.
        /// </summary>
        private void SincronizaDados_FormasPgto()
        {
            List<Proxy_VinculoEmpresa> items = new List<Proxy_VinculoEmpresa>();
            items.Add(fd(enum_BeltaDex_FormasPgto.Dinheiro));
            items.Add(fd(enum_BeltaDex_FormasPgto.CartaoDebito));
            items.Add(fd(enum_BeltaDex_FormasPgto.CartaoCredito));
            items.Add(fd(enum_BeltaDex_FormasPgto.CarteiraDigital));
            items.Add(fd(enum_BeltaDex_FormasPgto.Pix));
            items.Add(fd(enum_BeltaDex_FormasPgto.Cheque));
            items.Add(fd(enum_BeltaDex_FormasPgto.Maquina));
            items.Add(fd(enum_BeltaDex_FormasPgto.NotaConsignada));
            items.Add(fd(enum_BeltaDex_FormasPgto.Frota));

            foreach (var p in items)
            {
                // The loop runs at most twice per form: the first attempt, plus one retry after
                // acao becomes "E". A second 406 fails the condition below and breaks out.
                while (true)
                {
                    try
                    {
                        var _resp = SendIntegration<String>("/pdv/v2/dados/forma-pagamento", p);

                        if (_resp != null)
                        {
                            Utility_Events.SavePathLogs("*** Sincronização Formas Pgtos ***\n\n" +
                                                        $"REQ :\n{JsonConvert.SerializeObject(p, Formatting.Indented)}" +
                                                        $"RESP:\n{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                                        , ConstNameIntegradora, eService, enum_Notification.Log, "SincronizaDados_FormasPgto");
                        }
                        break;
                    }
                    catch (WebException ex)
                    {
                        // Casting ex.Response to HttpWebResponse assumes an HTTP response, which
                        // is what these calls return. Changing acao on the shared object is what
                        // stops a second retry.
                        if (ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotAcceptable && p.acao != "E")
                        {
                            p.acao = "E";
                            continue;
                        }
                        else
                        {
                            Utility_Events.SavePathLogs(MessageErrorHttpApi(ex), ConstNameIntegradora, eService, enum_Notification.Log, "SincronizaDados_FormasPgto");
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors other than WebException are only written to the console, with no
                        // log entry, and the next form is still sent.
                        Console.Write(ex);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends one product to the item endpoint. It returns the product's 14-digit code when the
        /// request completes without an exception, including when the reply is null, and returns
        /// null when the request fails. The 406 handling matches SincronizaDados_FormasPgto: one
        /// retry with acao "E".
        /// </summary>
        private String SincronizaDados_Produto(Proxy_VinculoEmpresa produto)
        {
            while (true)
            {
                try
                {
                    var _resp = SendIntegration<String>("/pdv/v2/dados/item", produto);

                    if (_resp != null)
                        Utility_Events.SavePathLogs("*** Sincronização Produto ***\n\n" +
                                                    $"REQ :\n{JsonConvert.SerializeObject(produto, Formatting.Indented)}" +
                                                    $"RESP:\n{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                                    , ConstNameIntegradora, eService, enum_Notification.Log, "SincronizaDados_Produto");

                    // A successful request returns the zero-padded code, for example codigo 4567
                    // gives "00000000004567". SincronizaDados collects these values.
                    return produto.codigo.ToString("00000000000000");
                }
                catch (WebException ex)
                {
                    if (ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotAcceptable && produto.acao != "E")
                    {
                        produto.acao = "E";
                        continue;
                    }
                    else
                    {
                        Utility_Events.SavePathLogs(MessageErrorHttpApi(ex), ConstNameIntegradora, eService, enum_Notification.Log, "SincronizaDados_Produto");
                        break;
                    }    
                }
                catch (Exception ex)
                {
                    // Logged as Critico with an empty integration name, unlike the other logs in
                    // this class.
                    Utility_Events.SavePathLogs("SincronizaDados_Produto - Não foi possível atualizar as informações sobre os precos. \n" + exceptions.FullMessage(ex, false), "", eService, enum_Notification.Critico, "SincronizaDados_Produto");
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// The single HTTP path for all calls. It returns default(T), which is null for every T
        /// used here, when not configured. It signs in only when no token is cached, then adds the
        /// bearer header. Only Get is treated differently; Put and Post both go through
        /// PostResponse, so the verb Venda passes reaches the service as a post.
        /// </summary>
        private T SendIntegration<T>(String method, Object values = null, Verbs verb = Verbs.Post)
        {
            if (!isConfigurado)
                return default(T);

            if (_token == null)
            {
                var requestTk = new Proxy_Login()
                {
                    email = Get_User,
                    password = Get_Senha,
                    instancia = "YOUR_INSTANCE_ID"
                };

                // The login posts the configured user and password together with a fixed instancia
                // value, and its reply is kept in _token for every later request.
                _token = RestHelper.PostResponse<Proxy_Token>(Get_Url, "pdv/v2/session/log-in", requestTk);
            }

            // A new header dictionary is built on each call, and only Authorization is set.
            Dictionary<String, String> header = new Dictionary<string, string>() { { "Authorization", "Bearer " + _token.token }, };

            // GET requests send an empty string as their extra argument, and values is ignored for
            // them.
            if (verb == Verbs.Get)
                return RestHelper.GetResponse<T>(Get_Url, method, String.Empty, header);
            else
            {
                return RestHelper.PostResponse<T>(Get_Url, method, values, header);
            }
        }

        #endregion

        #region "EVENTOS"

        /// <summary>
        /// Finalizes a reserved sale. The event passed in receives the request, the reply and the
        /// service _id when the reply is not null. It returns whether a reply came back. Exceptions
        /// are not caught here and go back to SendStatus.
        /// </summary>
        public Boolean Venda(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            // A contingency already recorded on the sale turns the call into a fiscal document
            // update only, and no finalize request is sent.
            if (data.Eventos.Any(a => a.Status == enum_ProgramaFidelidade_Evento.Contingencia))
                return AtualizaDocFiscal(data);

            // Passing the event makes GetDataVenda reuse the reservation id and set situacao
            // "Finalizada", with contingencia true only for a Contingencia event.
            var _dataReq = GetDataVenda(data, evento);

            var _resp = SendIntegration<Proxy_Venda>("/pdv/v2/venda/finalizar", _dataReq, Verbs.Put);

            // The log title reads CONTINGENCIA or CONFIRMAÇÃO according to the status of the event
            // passed in.
            Utility_Events.SavePathLogs($"*** Vendas ({(evento.Status == enum_ProgramaFidelidade_Evento.Contingencia ? "CONTINGENCIA" : "CONFIRMAÇÃO")}) ***\n\n" +
                                        $"REQ :{JsonConvert.SerializeObject(_dataReq, Formatting.Indented)}\n" +
                                        $"RESP:{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                        , ConstNameIntegradora, eService, enum_Notification.Log, "Venda");

            if (_resp != null)
            {
                evento.jsonReq = Json.SerializeJson(_dataReq, true, false);
                evento.jsonResp = Json.SerializeJson(_resp, true, false);
                evento.IdRef = _resp._id;
            }

            return _resp != null;
        }

        /// <summary>
        /// Sends the fiscal document link for the reserved sale. It returns true on every path,
        /// including when the request throws, so SendStatus reports success for a contingency even
        /// if the service never received it.
        /// </summary>
        private Boolean AtualizaDocFiscal(Proxy_Fidelidade data)
        {
            try
            {
                // The anonymous body carries the reservation id taken from the sale's
                // ReservaPontos event and the document link.
                var _dataReq = new
                {
                    _id = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.ReservaPontos),
                    caminho_nota = data.LinkDocumento
                };

                var _resp = SendIntegration<String>("/pdv/v2/venda/documentoFiscal", _dataReq, Verbs.Post);

                Utility_Events.SavePathLogs($"*** Vendas (DOC FISCAL) ***\n\n" +
                                         $"REQ :{JsonConvert.SerializeObject(_dataReq, Formatting.Indented)}\n" +
                                         $"RESP:{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                         , ConstNameIntegradora, eService, enum_Notification.Log, "AtualizaDocFiscal");
                return true;
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                // The exception is written only to the console. No log entry is made.
                return true;
            }
        }

        /// <summary>
        /// Cancels on the service the sale identified by the VendaPontos id stored on the sale, or
        /// by the reservation's own id when the event passed is a reservation.
        /// Date and time come from DataGeracao, so the cancel timestamp equals the sale's
        /// generation time, not the current time.
        /// </summary>
        private Boolean Cancelamento(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            // A reservation event carries its own id, as ValidaCodigo uses it. A Cancelamento
            // event instead targets the id of the sale's VendaPontos event.
            String _id = evento.Status == enum_ProgramaFidelidade_Evento.ReservaPontos ? evento.IdRef : data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.VendaPontos);

            var _dataReq = new Proxy_Cancelamento()
            {
                _id = _id,
                data_cancelamento = data.DataGeracao.ToString("dd/MM/yyyy"),
                hora_cancelamento = data.DataGeracao.ToString("HH:mm:ss"),
                situacao = "Cancelada"
            };

            var _resp = SendIntegration<String>("/pdv/v2/venda/cancelar", _dataReq, Verbs.Post);


            Utility_Events.SavePathLogs( $"*** Cancelamento ***\n\n" +
                                         $"REQ :{JsonConvert.SerializeObject(_dataReq, Formatting.Indented)}" +
                                         $"RESP:{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                         , ConstNameIntegradora, eService, enum_Notification.Log, "Cancelamento");
            
            // Only a reply that is not null updates the event. The event records the cancel
            // request, the reply, and the id that was cancelled as IdRef.
            if(_resp != null)
            {
                evento.jsonReq = Json.SerializeJson(_dataReq, true, false);
                evento.jsonResp = Json.SerializeJson((String)_resp, true, false);
                evento.IdRef = _dataReq._id;
            }    

            return _resp != null;
        }

        #endregion

        #region "MESSAGES PARSES - OBJ COMPLEMENTARES"

        /// <summary>
        /// OBS: idVoucher precisa ser em maiscula para resgate do voucher
        /// </summary>
        private Proxy_VoucherCadApp GetDataCliente(String idVoucher)
        {
            // The voucher code goes into the path itself. This runs on every sale request that
            // GetDataVenda builds, so each sale reserved or finalized costs one extra GET.
            var _resp = SendIntegration<Proxy_VoucherCadApp>("/pdv/v2/voucher-app/" + idVoucher, null, Verbs.Get);

            Utility_Events.SavePathLogs("*** GetDataCliente ***\n\n" +
                                         $"REQ :/pdv/v2/voucher-app/{idVoucher}" +
                                         $"RESP:{JsonConvert.SerializeObject(_resp, Formatting.Indented)}"
                                         , ConstNameIntegradora, eService, enum_Notification.Log, "GetDataCliente");
            return _resp;
        }

        /// <summary>
        /// Builds the sale body shared by reservation and finalization. Both the sale and the
        /// fueling date and time come from DataGeracao. valor_total is always 0. Payments are sent
        /// using their ValorBruto, and item codes are sent without leading zeros. The event
        /// argument decides between a new sale and finalizing the reserved one.
        /// </summary>
        private Proxy_Venda GetDataVenda(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            // The voucher code is uppercased both for this lookup and in the request body. This
            // lookup supplies the type, discount group and client id. A null reply would make the
            // property reads below throw.
            var _dadosCliente = GetDataCliente(data.CodigoVoucher.ToUpper());

            // Every item gets the same colaborador built from the sale's attendant. The
            // id_produto_erp value goes through ToInteger, so "00000000000123" is sent as "123".
            var _dataReq = new Proxy_Venda()
            {
                data_venda = data.DataGeracao.ToString("dd/MM/yyyy"),
                hora_venda = data.DataGeracao.ToString("HH:mm:ss"),
                data_abastecida = data.DataGeracao.ToString("dd/MM/yyyy"),
                hora_abastecida = data.DataGeracao.ToString("HH:mm:ss"),
                tipo_pdv = "PDV",
                valor_total = 0,
                empresa = new Proxy_Empresa()
                {
                    cnpj = (_baseCtrl.GetEmpresa.CNPJ).RemoveIlegalChars(),
                    nome = "CLIENTE FIDELIDADE",
                    cidade = data.Cliente.Cidade,
                    uf = data.Cliente.UF,
                },
                voucher = new Proxy_Voucher()
                {
                    identificador = data.CodigoVoucher.ToUpper(),
                    tipo = _dadosCliente.tipo,
                    id_grupo_desconto = _dadosCliente.id_grupo_desconto,
                    id_cliente = _dadosCliente.id_cliente
                },
                forma_pagamento = data.Pgtos.Select(a => new Proxy_FormaPagamento()
                {
                    codigo_forma_pagamento = (Int32)a.eFpgto,
                    descricao_forma_pagamento = a.eFpgto.GetEnumDescription(),
                    valor =  (Decimal)a.ValorBruto
                }).ToList<Proxy_FormaPagamento>(),
                itens = data.Itens.Select(a => new Proxy_ItemVenda()
                {
                    colaborador = new Proxy_Colaborador()
                    {
                        id_colaborador_erp = (data.CodigoAtendente).ToInteger(),
                        nom_colaborador = data.NomeAtendente
                    },
                    produto = new Proxy_Produto()
                    {
                        id_produto_erp = (a.Codigo.ToInteger()).ToString(),
                        nom_produto = a.Nome,
                        tipo = a.Tipo,
                        uni_medida = a.UnidadeMedida
                    },
                    quantidade = (Decimal)a.Qtde,
                    valor_unitario = (Decimal)a.ValorUnitario
                }).ToList<Proxy_ItemVenda>()
            };

            // A new sale gets a random id_venda and no _id. Finalization sends the reservation _id
            // instead, which the service matches to the earlier reservation.
            if (evento == null)
            {
                _dataReq.id_venda = Guid.NewGuid().ToString();
                _dataReq.contingencia = false;
                _dataReq.situacao = "Inicializada";
            }
            else
            {
                _dataReq._id = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.ReservaPontos);
                _dataReq.contingencia = evento.Status == enum_ProgramaFidelidade_Evento.Contingencia;
                _dataReq.situacao = "Finalizada";
            }    

            return _dataReq;
        }

        #endregion

        #region PriVATE METHODS

        /// <summary>
        /// Builds the log text for an HTTP error. With a response it lists the status code and
        /// description. Without a response it logs the exception message.
        /// </summary>
        private String MessageErrorHttpApi(WebException ex)
        {
            StringBuilder _strBuilder = new StringBuilder();

            if (ex.Response != null)
            {
                // The body is read before the try, but it is added to the text only when reading
                // the status code or description throws.
                var responseBody = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                try
                {
                    _strBuilder.AppendLine($"Codigo do Status: {((HttpWebResponse)ex.Response).StatusCode}");
                    _strBuilder.AppendLine($"Descrição do Status: {((HttpWebResponse)ex.Response).StatusDescription}");
                    _strBuilder.AppendLine();
                }
                catch (Exception)
                {
                    _strBuilder.AppendLine($"\n\n{responseBody}");
                }
            }
            else
            {
                _strBuilder.AppendLine($"Servidor não retornou resposta de erro, segue erro generico. \nErro: {ex.Message}");
            }

            return _strBuilder.ToString();
        }

        /// <summary>
        /// Maps a payment label to a payment form. Matching is exact and case-sensitive, and any
        /// other label, including an empty string, gives Outras. The Outras result is what
        /// ValidaCodigo uses to mark and then find discount payments.
        /// </summary>
        private enum_BeltaDex_FormasPgto fnFP(String formaPagamento)
        {
            switch (formaPagamento)
            {
                case "Cartão de crédito":
                    return enum_BeltaDex_FormasPgto.CartaoCredito;
                case "Cartão de débito":
                    return enum_BeltaDex_FormasPgto.CartaoDebito;
                case "Dinheiro":
                    return enum_BeltaDex_FormasPgto.Dinheiro;
                case "Cheque":
                    return enum_BeltaDex_FormasPgto.Cheque;
                case "Carteiras digitais":
                    return enum_BeltaDex_FormasPgto.CarteiraDigital;
                case "Pix":
                    return enum_BeltaDex_FormasPgto.Pix;
                default:
                    return enum_BeltaDex_FormasPgto.Outras;
            }
        }

        /// <summary>
        /// Reply of the log-in call. Only token is read, to build the Authorization header.
        /// </summary>
        private class Proxy_Token
        {
            public String type { get; set; }
            public String token { get; set; }
            public DateTimeOffset Expires_At { get; set; }
        }

        /// <summary>
        /// Body of the log-in call, sent by SendIntegration when no token is cached.
        /// </summary>
        private class Proxy_Login
        {
            public String email { get; set; }
            public String password { get; set; }
            public String instancia { get; set; }
        }

        /// <summary>
        /// Body for both sync endpoints. For products, codigo holds the product code and valor the
        /// sale price. For payment forms, codigo holds the enum's integer value and valor stays 0.
        /// </summary>
        private class Proxy_VinculoEmpresa
        {
            /// <summary>
            /// Starts as "I" and becomes "E" after a 406 reply, which also limits the retry to one.
            /// </summary>
            public String acao { get; set; }
            public String empresa { get; set; }
            public Int64 codigo { get; set; }
            public String descricao { get; set; }
            public Single valor { get; set; }
        }

        private class Proxy_Empresa
        {
            public String id_empresa { get; set; }
            public String cnpj { get; set; }
            public String cidade { get; set; }
            public String uf { get; set; }
            public String nome { get; set; }
        }

        /// <summary>
        /// Voucher part of the sale body. Its tipo, id_grupo_desconto and id_cliente are copied
        /// from the voucher lookup reply.
        /// </summary>
        private class Proxy_Voucher
        {
            public String tipo { get; set; }
            public Int32 id_grupo_desconto_erp { get; set; }
            public String identificador { get; set; }
            public String id_grupo_desconto { get; set; }
            public String id_cliente { get; set; }
        }

        /// <summary>
        /// Reply of the voucher lookup. Only tipo, id_grupo_desconto and id_cliente are copied into
        /// the sale body.
        /// </summary>
        public class Proxy_VoucherCadApp
        {
            public String id_grupo_desconto { get; set; }
            public String id_cliente { get; set; }
            public String documento { get; set; }
            public Boolean imprime_documento_fiscal { get; set; }
            public Boolean informar_documento_fiscal { get; set; }
            public Boolean aplicar_brinde_pesquisa { get; set; }
            public String limite_expiracao { get; set; }
            public String identificador { get; set; }
            public String tipo { get; set; }
        }

        private class Proxy_Cliente
        {
            public String id_cliente { get; set; }
            public String nom_cliente { get; set; }
            public String cidade { get; set; }
            public String uf { get; set; }
            public String pais { get; set; }
            public String dat_nascimento { get; set; }
            public String num_documento { get; set; }
        }

        private class Proxy_GrupoDesconto
        {
            public String id_grupo_desconto { get; set; }
            public String nom_grupo_desconto { get; set; }
        }

        /// <summary>
        /// Used both as the sale request and as the reply of the sale endpoints. From the reply,
        /// _id and the itens discounts are read.
        /// </summary>
        private class Proxy_Venda
        {
            /// <summary>
            /// Empty when a sale is started. The service fills it in its reply, and the finalize
            /// request sends it back.
            /// </summary>
            public String _id { get; set; }
            public Proxy_Empresa empresa { get; set; }
            public String situacao { get; set; }
            public Boolean contingencia { get; set; }
            public List<Proxy_FormaPagamento> forma_pagamento { get; set; }
            public List<Proxy_ItemVenda> itens { get; set; }
            public Proxy_Voucher voucher { get; set; }
            public String hora_venda { get; set; }
            public String tipo_pdv { get; set; }
            public Decimal valor_total { get; set; }
            public String data_abastecida { get; set; }
            public String hora_abastecida { get; set; }
            public String data_venda { get; set; }
            public String id_venda { get; set; }
            public String responsavel_concessao_desconto { get; set; }
            public Decimal valor_desconto { get; set; }
            public DateTime created_at { get; set; }
            public Proxy_Cliente cliente { get; set; }
            public Proxy_GrupoDesconto grupo_desconto { get; set; }
        }

        private class Proxy_FormaPagamento
        {
            public Int32 codigo_forma_pagamento { get; set; }
            public String descricao_forma_pagamento { get; set; }
            public Decimal valor { get; set; }
        }

        private class Proxy_ItemVenda
        {
            public Decimal quantidade { get; set; }
            public Decimal valor_unitario { get; set; }
            public Proxy_Produto produto { get; set; }
            public Proxy_Colaborador colaborador { get; set; }
            /// <summary>
            /// Filled by the service in its reply to the sale request. ValidaCodigo turns a
            /// positive value into a discount payment.
            /// </summary>
            public Decimal valor_desconto_unitario { get; set; }
            public Proxy_Origem origem { get; set; }
        }

        private class Proxy_Produto
        {
            public String tipo { get; set; }
            public String uni_medida { get; set; }
            public String nom_produto { get; set; }
            public String id_produto_erp { get; set; }
        }

        private class Proxy_Colaborador
        {
            public String nom_colaborador { get; set; }
            public Int32 id_colaborador_erp { get; set; }
        }

        private class Proxy_Origem
        {
            public String descricao { get; set; }
            public String tipo { get; set; }
            public String identificador { get; set; }
        }

        /// <summary>
        /// Body of the cancel request. The date and time are formatted from the sale's DataGeracao,
        /// not from the current time.
        /// </summary>
        private class Proxy_Cancelamento
        {
            public String _id { get; set; }
            public String situacao { get; set; }
            public String data_cancelamento { get; set; }
            public String hora_cancelamento { get; set; }
        }

        /// <summary>
        /// SendIntegration only distinguishes Get from the other two, so Put and Post are handled
        /// the same way.
        /// </summary>
        private enum Verbs
        {
            Post, Put, Get
        }

        #endregion

        #region PRIVATE STRUCTS

        /// <summary>
        /// Builds a payment form sync body with action "I". It uses the enum value widened to Int64
        /// as codigo and the enum description as descricao. It reads _baseCtrl directly, which
        /// relies on isConfigurado having created it earlier in SincronizaDados.
        /// </summary>
        private Proxy_VinculoEmpresa fd(enum_BeltaDex_FormasPgto eFp)
        {
            return new Proxy_VinculoEmpresa()
            {
                acao = "I",
                empresa = _baseCtrl.GetEmpresa.CNPJ.RemoveIlegalChars(),
                codigo = (Int32)eFp,
                descricao =eFp.GetEnumDescription(),
            };
        }        
        #endregion
        #endregion
    }
}
