/*
 * Links sales to an external loyalty REST service: it validates voucher codes and turns the reply
 * into discount payment lines, confirms or cancels sales, and pushes product and price lists.
 * Every call goes through SendIntegration, which sends JSON to the URL held in the DFe settings
 * and returns null when those settings are incomplete. A sale follows an order of events:
 * ValidaCodigo adds a PreVenda event whose key Venda later sends, and Venda stores the key that
 * Cancelamento looks up. Each request and response is logged with the token masked, and settings
 * are re-read through a lazily created BaseController on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Proxy.Utilitarios;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase.Integracoes.Fidelidade
{
    /// <summary>
    /// Implements IFidelidade for one integrator; an instance keeps only the service/app flag for
    /// logging and its own BaseController, so all other state comes from settings or from the
    /// Proxy_Fidelidade passed in.
    /// </summary>
    public class IFidelidade_PostoAki : IFidelidade
    {
        #region Conts

        /// <summary>
        /// Tag passed to every Utility_Events.SavePathLogs call except the generic failure log in
        /// SincronizaDados.
        /// </summary>
        protected const string ConstNameIntegradora = "POSTOAKI";

        /// <summary>
        /// This constant and the next three are setting keys read from the DFe group of
        /// BaseController; renaming one makes the matching getter fall back to its default.
        /// </summary>
        protected const string ConstS084_Field_DFe_PostoAki_Cnpj = "PostoAki_Cnpj";

        protected const string ConstS084_Field_DFe_PostoAki_Token = "PostoAki_Token";

        protected const string ConstS084_Field_DFe_PostoAki_Url = "PostoAki_Url";

        protected const string ConstS084_Field_DFe_PostoAki_IsCarregaProdutos = "PostoAki_IsCarregaProdutos";

        #endregion

        #region Atributos

        /// <summary>
        /// Backing field for baseCtrl; stays null until the first settings read.
        /// </summary>
        private BaseController _baseCtrl;

        #endregion

        #region Propriedades

        /// <summary>
        /// Calls all three getters, so each check performs up to three settings reads; an empty or
        /// missing CNPJ, token or URL makes every public operation return false or null without
        /// contacting the service.
        /// </summary>
        public bool isConfigurado => !string.IsNullOrEmpty(Get_Cnpj) && !string.IsNullOrEmpty(Get_Token) && !string.IsNullOrEmpty(Get_Url);

        /// <summary>
        /// Normalises a null setting to an empty string so callers can test it with
        /// string.IsNullOrEmpty alone.
        /// </summary>
        public string Get_Cnpj
        {
            get
            {
                var valor = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_PostoAki_Cnpj, string.Empty, BaseController.enum_SysConfig.DFe);
                return string.IsNullOrEmpty(valor) ? string.Empty : valor;
            }
        }

        /// <summary>
        /// Creates the controller on first use and reuses it for the rest of this instance's life.
        /// </summary>
        private BaseController baseCtrl
        {
            get
            {
                if (_baseCtrl is null)
                    _baseCtrl = new BaseController();

                return _baseCtrl;
            }
        }

        /// <summary>
        /// Service or app flag given at construction and passed to every log call to route the
        /// entry.
        /// </summary>
        private enum_ServiceOrApp eService { get; set; }

        /// <summary>
        /// Defaults to "0", which the generic read turns into false, so only the fuel query runs
        /// unless the setting is turned on.
        /// </summary>
        private bool Get_IsLoadProduto => baseCtrl.GetSysConfig<bool>(ConstS084_Field_DFe_PostoAki_IsCarregaProdutos, "0", BaseController.enum_SysConfig.DFe);

        /// <summary>
        /// Read fresh on each access; MaskToken also uses it to hide this value in logged JSON.
        /// </summary>
        private string Get_Token
        {
            get
            {
                var valor = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_PostoAki_Token, string.Empty, BaseController.enum_SysConfig.DFe);
                return string.IsNullOrEmpty(valor) ? string.Empty : valor;
            }
        }

        /// <summary>
        /// Base address; SendIntegration appends "/api/v1/integracao/" plus the method name to it.
        /// </summary>
        private string Get_Url
        {
            get
            {
                var valor = baseCtrl.GetSysConfig<string>(ConstS084_Field_DFe_PostoAki_Url, string.Empty, BaseController.enum_SysConfig.DFe);
                return string.IsNullOrEmpty(valor) ? string.Empty : valor;
            }
        }

        #endregion

        #region Construtor

        /// <summary>
        /// Only stores the flag; nothing is read from settings until a method runs.
        /// </summary>
        public IFidelidade_PostoAki(enum_ServiceOrApp servico)
        {
            eService = servico;
        }

        #endregion

        #region Métodos Herdados

        /// <summary>
        /// Returns true whatever the settings are; whether calls actually go out depends on
        /// isConfigurado.
        /// </summary>
        public bool IsAtivo() => true;

        /// <summary>
        /// Routes a sale event: Contingencia and PosVenda go to Venda, Cancelar to Cancelamento.
        /// Any other status falls out of the switch and returns false. Venda and Cancelamento have
        /// no handler of their own, so their network errors are caught here, logged (HTTP errors as
        /// warnings, others as errors) and reported as false.
        /// </summary>
        public bool SendStatus(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            try
            {
                if (!isConfigurado)
                    return false;

                switch (evento.Status)
                {
                    case enum_ProgramaFidelidade_Evento.Contingencia:
                    case enum_ProgramaFidelidade_Evento.PosVenda:
                        return Venda(data, evento);

                    case enum_ProgramaFidelidade_Evento.Cancelar:
                        return Cancelamento(data, evento);
                }
            }
            catch (WebException ex) { Utility_Events.SavePathLogs(Proxy_ErrorHttp.MessageErrorHttp(ex), ConstNameIntegradora, eService, enum_Notification.WarningMessage); }
            catch (Exception ex) { Utility_Events.SavePathLogs(ex.FullMessage(), ConstNameIntegradora, eService, enum_Notification.ErrorMessage); }

            return false;
        }

        /// <summary>
        /// Sends the products that still lack DataApp_Stamp to the service and returns their codes,
        /// or null when not configured, when a debugger is attached, when no product qualifies, or
        /// on any exception.
        /// </summary>
        public List<string> SincronizaDados(ContextModel dbContext)
        {
            try
            {
                if (!isConfigurado)
                    return null;

                // While a debugger is attached nothing is queried or sent and the method returns
                // null.
                if (System.Diagnostics.Debugger.IsAttached)
                    return null;

                // The token is bound as the @Token SQL parameter, so each returned row already
                // carries it in tokenIntegracao.
                var parametros = new { Token = Get_Token };

                // Fuel products: each product joined to its tanks, with the GROUP BY folding
                // several tanks into one row. Because the WHERE keeps only p.Arquivo_Morto = 0,
                // the CASE gives ATIVO for every returned row. IDANP IS NOT NULL keeps anp
                // non-null, which the Contains lookup below needs.
                var query = @"SELECT p.Código AS identificadorExternoProduto,p.Descrição AS descricaoProduto,'' AS modalidadeProduto,
                               (SELECT CNPJ FROM Empresa) AS codigoEmpresa,@Token AS tokenIntegracao,p.Valor_Venda AS valor,
                               (CASE WHEN ((p.Arquivo_Morto = 0) OR (t.Desativado = 0)) THEN 'ATIVO' ELSE 'INATIVO' END) AS status,p.IDANP AS anp
                               FROM Produtos AS p WITH (NOLOCK) INNER JOIN [Tanques] AS t WITH (NOLOCK) ON p.Código = t.IDCombustivel 
                               WHERE (p.DataApp_Stamp IS NULL) AND (p.Arquivo_Morto = 0) AND (p.IDANP IS NOT NULL)
                               GROUP BY p.Código,p.Descrição,p.Valor_Venda,(CASE WHEN ((p.Arquivo_Morto = 0) OR (t.Desativado = 0)) THEN 'ATIVO' ELSE 'INATIVO' END),p.NCM,p.IDANP";

                // Dapper maps columns to Proxy_Sincronizar properties by their aliases, so alias
                // names must match the property names.
                var produto = dbContext.Dapper_Query<Proxy_Sincronizar>(query, parametros).ToList();

                #region Outros Produtos

                // Optional second batch of non-fuel, non-service, non-internal products, added to
                // the same list and sent in the same request.
                if (Get_IsLoadProduto)
                {
                    // ISNULL turns a missing IDANP into an empty string; such rows then reach the
                    // OUTRO branch instead of passing null to Contains.
                    query = @"SELECT p.Código AS identificadorExternoProduto,p.Descrição AS descricaoProduto,'' AS modalidadeProduto,
                               (SELECT CNPJ FROM Empresa) AS codigoEmpresa,@Token AS tokenIntegracao,p.Valor_Venda AS valor,
                               (CASE WHEN (p.Arquivo_Morto = 0) THEN 'ATIVO' ELSE 'INATIVO' END) AS status,ISNULL(p.IDANP, '') AS anp
                               FROM Produtos AS p WITH (NOLOCK)
                               WHERE (p.IsCombustivel = 0) AND (p.IsSomenteDeUsoInterno = 0) AND (p.Arquivo_Morto = 0) AND (p.Serviço = 0) AND (p.DataApp_Stamp IS NULL)
                               GROUP BY p.Código,p.Descrição,p.Valor_Venda,(CASE WHEN (p.Arquivo_Morto = 0) THEN 'ATIVO' ELSE 'INATIVO' END),p.NCM,p.IDANP";

                    // Reuses the same parameter object, so these rows carry the same token.
                    var outros = dbContext.Dapper_Query<Proxy_Sincronizar>(query, parametros).ToList();

                    if (outros.Any())
                        produto.AddRange(outros);
                }

                #endregion

                // An empty list skips the request entirely and leads to the null return at the
                // end.
                if (produto != null && produto.Any())
                {
                    // Lookup from comma-joined ANP codes to the service's product category. The
                    // lookup is a plain substring test on the joined key, and the first matching
                    // entry wins, so a code listed under two entries gets the earlier one.
                    var prod = new List<KeyValuePair<string, string>>()
                    {
                        new KeyValuePair<string,string>("810101001,420301003,420301005","ETANOL"),                    // Etanol Hidratado
                        new KeyValuePair<string,string>("810101002,810101005","ETANOL_ADITIVADO"),                    // Etanol Hidratado Aditivado
                        new KeyValuePair<string,string>("320102001,320102003","GASOLINA"),                            // Gasolina Comum
                        new KeyValuePair<string,string>("320102002,320102005","GASOLINA_ADITIVADA"),                  // Gasolina Comum Aditivada
                        new KeyValuePair<string,string>("420101001","DIESEL"),                                        // Óleo Diesel S500 Comum
                        new KeyValuePair<string,string>("420101002","DIESEL_ADITIVADO"),                              // Óleo Diesel S500 Comum Aditivado
                        new KeyValuePair<string,string>("420102003,420102004,420102005,420103001,420103002,420103003,420106002,820101012,820101013,820101015,820101035,820101003",
                                                        "DIESEL_S500_ADITIVADO"),                                     // Óleo Diesel S500 Aditivado
                        new KeyValuePair<string,string>("420105001,420106001,820101025,820101030,820101033,820101034",
                                                        "DIESEL_S10_ADITIVADO"),                                      // Óleo Diesel S10 Aditivado
                        new KeyValuePair<string,string>("320301001","GASOLINA_PODIUM"),                               // Podium
                        new KeyValuePair<string,string>("320102003,320102005","GASOLINA_PREMIUM"),                    // Gasolina Premium
                        new KeyValuePair<string,string>("410101001,410101002,410102001,410102002,410103001","QUEROSENE"), // Querosene
                        new KeyValuePair<string,string>("620505001","TROCA_OLEO")                                     // Óleo Lubrificante
                    };

                    // Fills modalidadeProduto in place before sending; description keywords are
                    // checked before the ANP table.
                    foreach (var item in produto)
                    {
                        // The CNPJ comes from the Empresa table as stored, so punctuation and
                        // diacritics are stripped before it is sent.
                        item.codigoEmpresa = item.codigoEmpresa.RemoveIlegalChars().RemoveSymbolsDiacritics();

                        // Case-insensitive keyword test: a description such as "Arla 32 balde"
                        // becomes ARLA32 whatever its ANP code.
                        if (item.descricaoProduto.ToUpper().Contains("ARLA"))
                            item.modalidadeProduto = "ARLA32";
                        else if (item.descricaoProduto.ToUpper().Contains("GNV"))
                            item.modalidadeProduto = "GNV";
                        else
                        {
                            // With anp empty, Contains("") is true for the first entry, so
                            // modalidade would be ETANOL; the emptiness check below sends OUTRO in
                            // that case instead.
                            var modalidade = prod.FirstOrDefault(a => a.Key.Contains(item.anp));

                            // When nothing matches, modalidade is the default pair and its Value is
                            // null. Such products, and those with an empty anp, are sent as OUTRO.
                            if (!string.IsNullOrEmpty(item.anp) && !string.IsNullOrEmpty(modalidade.Value))
                                item.modalidadeProduto = modalidade.Value;
                            else
                                item.modalidadeProduto = "OUTRO";
                        }
                    }

                    // A single POST sends the whole list; a WebException here goes to the catch
                    // below and the method returns null.
                    var resp = SendIntegration<List<Proxy_Sincronizar>>("produto/lista", produto);

                    // Only a non-null response is logged; the token is replaced by *** in both
                    // request and response text.
                    if (resp != null)
                    {
                        Utility_Events.SavePathLogs(
                            $"*** Sincronização Preços ***\n\n" +
                            $"REQ :\n{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(produto, Newtonsoft.Json.Formatting.Indented))}\n\n" +
                            $"RESP:\n{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(resp, Newtonsoft.Json.Formatting.Indented))}",
                            ConstNameIntegradora, eService, enum_Notification.WarningMessage);
                    }

                    // Returns the codes of every product sent, whether or not a response body came
                    // back.
                    return produto.Select(b => b.identificadorExternoProduto).ToList();
                }
            }
            catch (WebException ex)
            {
                Utility_Events.SavePathLogs(
                    Proxy_ErrorHttp.MessageErrorHttp(ex),
                    ConstNameIntegradora, eService, enum_Notification.WarningMessage);
            }
            catch (Exception ex) { Utility_Events.SavePathLogs($@"{"SincronizaDados"} - Não foi possível atualizar as informações sobre os precos. {"\n"}{ex.FullMessage()}", "", eService, enum_Notification.ErrorMessage); }

            // Reached when not configured, when a debugger is attached, when no product qualifies,
            // or after a logged exception.
            return null;
        }

        /// <summary>
        /// Validates the sale's voucher for each item and adds one discount payment line per
        /// payment form returned, plus a PreVenda event. Returns the same data object, which is
        /// changed in place, or null when not configured or after a logged exception.
        /// </summary>
        public Proxy_Fidelidade ValidaCodigo(Proxy_Fidelidade data)
        {
            try
            {
                if (!isConfigurado)
                    return null;

                // An earlier PreVenda authorisation on the same sale is cancelled before
                // validating again, so a code is not left reserved twice, and its discount lines
                // are removed. Only the first such event is passed, and the result is not checked.
                var itens_cancelados = data.Eventos.Where(a => a.Status == enum_ProgramaFidelidade_Evento.PreVenda);
                if (itens_cancelados.Any())
                {
                    Cancelamento(data, itens_cancelados.FirstOrDefault());
                    data.Pgtos.RemoveAll(a => a.eTipo == enum_BeltaDex_TiposDescontos.DescontoBonificacao);
                }

                // Read once here so every item in the request carries the same value.
                var token = Get_Token;

                // One request entry per sale item, all sharing the uppercased voucher, the company
                // document, the attendant and the sale's date and time. For example, a sale
                // generated at 14:05:09 on the 3rd of March sends "03/03/yyyy" and "14:05:09".
                // Contingency is always false here.
                var req = data?.Itens.Select(a => new Proxy_Validacao()
                {
                    codigoEmpresa = data.Empresa.Documento,
                    tokenIntegracao = token,
                    codigoValidacao = data.CodigoVoucher.ToUpper(),
                    codigoColaborador = data.CodigoAtendente,
                    nomeColaborador = data.NomeAtendente,
                    identificadorExternoProduto = a.Codigo,
                    quantidade = (decimal)a.Qtde,
                    valorVenda = (decimal)a.Valor,
                    dataVenda = data.DataGeracao.ToString("dd/MM/yyyy"),
                    horaVenda = data.DataGeracao.ToString("HH:mm:ss"),
                    contigencia = false
                }).ToList();

                // The response is read as a list of Proxy_Validacao, one per product, carrying the
                // discount amounts and the authentication key.
                var resp = SendIntegration<List<Proxy_Validacao>>("validarcodigo/lista", req);

                // Logged even when the response is null, so failed validations also leave a trace.
                Utility_Events.SavePathLogs(
                    $"*** Valida Codigo ***\n\n" +
                    $"REQ :{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(req, Newtonsoft.Json.Formatting.Indented))}" +
                    $"RESP:{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(resp, Newtonsoft.Json.Formatting.Indented))}",
                    ConstNameIntegradora, eService, enum_Notification.WarningMessage);

                // With a null response the sale is returned unchanged apart from the cancellation
                // step above, and no PreVenda event is added.
                if (resp != null)
                {
                    foreach (var item in resp)
                    {
                        // A null payment form becomes one empty entry, so each product still gets
                        // one line, with form Indefinido. "CREDITO_VISTA;DEBITO" gives two lines
                        // with identical amounts.
                        var formasPagamento = (item.formaPagamento ?? string.Empty).Split(";");
                        foreach (var formaPagamento in formasPagamento)
                        {
                            // Amounts are taken from the response: with valorVendaTotal 100 and
                            // valorDescontoTotal 5, ValorBruto is 100, ValorAD is -5 and
                            // ValorLiquido is 95. A missing amount counts as 0.
                            data.Pgtos.Add(new Proxy_Fidelidade_Pagamentos()
                            {
                                eFpgto = fnFP(formaPagamento),
                                eTipo = enum_BeltaDex_TiposDescontos.DescontoBonificacao,
                                CodigoProduto = item.identificadorExternoProduto,
                                ValorBruto = (float)(item.valorVendaTotal ?? 0),
                                ValorAD = -(float)(item.valorDescontoTotal ?? 0),
                                ValorLiquido = (float)((item.valorVendaTotal ?? 0) - (item.valorDescontoTotal ?? 0)),
                                ValorParamTipo = (float)(item.valorPorUnidadeDesconto ?? 0)
                            });
                        }
                    }

                    // The key of the first response entry that has one becomes the PreVenda
                    // reference that Venda later sends; it is null if no entry has a key.
                    data.Eventos.Add(new Proxy_Fidelidade_Eventos()
                    {
                        DataHoraEvento = DateTime.Now,
                        IdRef = resp.FirstOrDefault(a => !string.IsNullOrEmpty(a.chaveAutenticacao))?.chaveAutenticacao,
                        Status = enum_ProgramaFidelidade_Evento.PreVenda,
                        jsonReq = Json.SerializeJson(req),
                        jsonResp = Json.SerializeJson(resp)
                    });
                }

                // Returned even when the service sent nothing back.
                return data;
            }
            catch (WebException ex)
            {
                Utility_Events.SavePathLogs(
                    Proxy_ErrorHttp.MessageErrorHttp(ex),
                    ConstNameIntegradora, eService, enum_Notification.WarningMessage);
            }
            catch (Exception ex) { Utility_Events.SavePathLogs(ex.FullMessage(), ConstNameIntegradora, eService, enum_Notification.ErrorMessage); }
            // Reached only when not configured or after an exception; the removals made earlier in
            // this call are kept on data.
            return null;
        }

        /// <summary>
        /// Public and without its own try/catch, so network errors reach the caller (SendStatus or
        /// ValidaCodigo), which logs them. Returns true whenever any response body came back.
        /// </summary>
        public bool Cancelamento(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            // Cancelling uses the key stored under PosVenda. When ValidaCodigo calls this for an
            // unconfirmed PreVenda, that key may be absent, so the event's own key is used.
            var chaveAutorizacao = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.PosVenda);
            if (string.IsNullOrEmpty(chaveAutorizacao))
                chaveAutorizacao = evento.IdRef;

            // Only the token and the key are sent; a null key is left out of the JSON because of
            // NullValueHandling.Ignore.
            var req = new Proxy_Cancelar()
            {
                tokenIntegracao = Get_Token,
                chaveAutenticacao = chaveAutorizacao
            };

            // The reply is read into the product list type; its contents are not inspected, only
            // whether it is null.
            var resp = SendIntegration<List<Proxy_Sincronizar>>("cancelarvenda", req);

            Utility_Events.SavePathLogs(
                $"*** Cancelamento ***\n\n" +
                $"REQ :{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(req, Newtonsoft.Json.Formatting.Indented))}" +
                $"RESP:{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(resp, Newtonsoft.Json.Formatting.Indented))}",
                ConstNameIntegradora, eService, enum_Notification.WarningMessage);

            // The event is updated only on success, so a failed cancellation leaves its earlier
            // request, response and IdRef intact.
            if (resp != null)
            {
                evento.jsonReq = Json.SerializeJson(req);
                evento.jsonResp = Json.SerializeJson(resp);
                evento.IdRef = chaveAutorizacao;
            }

            return resp != null;
        }

        #endregion

        #region Métodos Auxiliares

        #region Proxy

        /// <summary>
        /// Request body for "cancelarvenda". In this class and the others below, null properties
        /// are left out of the serialized JSON.
        /// </summary>
        private class Proxy_Cancelar
        {
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string tokenIntegracao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string chaveAutenticacao { get; set; }
        }

        /// <summary>
        /// Serves both as the product row filled by the SQL aliases and as the cancellation
        /// response type; the fields after status are never set here and so are omitted when
        /// sending.
        /// </summary>
        private class Proxy_Sincronizar
        {
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string identificadorExternoProduto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string descricaoProduto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string modalidadeProduto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoEmpresa { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string tokenIntegracao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valor { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string status { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string acao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? estoqueDisponivel { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorPontuacao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoBarras { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ncm { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string anp { get; set; }
        }

        /// <summary>
        /// One shape for both directions: the request fills the voucher, company, attendant,
        /// product and sale fields, and the response is read for amounts, payment forms and
        /// chaveAutenticacao.
        /// </summary>
        private class Proxy_Validacao
        {
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoColaborador { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string emailColaborador { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string nomeColaborador { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string senhaColaborador { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoValidacao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorVenda { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? quantidade { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoEmpresa { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string tokenIntegracao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string identificadorExternoProduto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string dataVenda { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string horaVenda { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string identificadorExternoFormaPagamento { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string descricaoFormaPagamento { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string parametroOpcional { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public bool? contigencia { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorPorUnidadeDesconto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorDescontoTotal { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public bool? regraInterna { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string chaveAutenticacao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorPorUnidade { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorVendaTotal { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorCashback { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? saldoEmPontos { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? saldoEmReais { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string nomeCliente { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string placa { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string cpf { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string tipoCodigo { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string formaPagamento { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int? quantidadeParcela { get; set; }
        }

        /// <summary>
        /// Request body for "posvenda", which sends only the token, the key and the fiscal document
        /// link; from the response only chaveAutenticacao is read.
        /// </summary>
        private class Proxy_Venda
        {
            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string tokenIntegracao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string chaveAutenticacao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string linkDocumentoFiscal { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string codigoValidacao { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorPorUnidade { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorPorUnidadeDesconto { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorDescontoTotal { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? valorVendaTotal { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public decimal? quantidade { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string nomeCliente { get; set; }

            [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string identificadorExternoProduto { get; set; }
        }

        #endregion

        /// <summary>
        /// Only Put changes behaviour in SendIntegration; Get is sent as a POST like Post.
        /// </summary>
        private enum Verbs
        {
            Post = 0,
            Put = 1,
            Get = 2
        }

        /// <summary>
        /// Exact, case-sensitive match on the service's payment form text; anything else, including
        /// an empty string, maps to Indefinido.
        /// </summary>
        private enum_BeltaDex_FormasPgto fnFP(string formaPagamento)
        {
            switch (formaPagamento)
            {
                case "CREDITO_VISTA":
                case "CREDITO_PARCELADO": return enum_BeltaDex_FormasPgto.CartaoCredito;
                case "DEBITO": return enum_BeltaDex_FormasPgto.CartaoDebito;
                case "DINHEIRO": return enum_BeltaDex_FormasPgto.Dinheiro;
                default: return enum_BeltaDex_FormasPgto.Indefinido;
            }
        }

        /// <summary>
        /// Replaces every occurrence of the current token in the text with ***. The empty-token
        /// check is needed because string.Replace throws when the text to replace is empty.
        /// </summary>
        private string MaskToken(string json)
        {
            var token = Get_Token;
            return string.IsNullOrEmpty(token) || string.IsNullOrEmpty(json) ? json : json.Replace(token, "***");
        }

        /// <summary>
        /// Single exit point to the service. It returns default (null for these list types) when
        /// not configured, so callers treat "not configured" and "no response" alike.
        /// </summary>
        private T SendIntegration<T>(string method, object values, Verbs verb = Verbs.Post)
        {
            if (!isConfigurado)
                return default;

            // The URL, path and payload are the only values that vary between calls; the remaining
            // RestHelper arguments are the same for every request.
            if (verb == Verbs.Put)
                return RestHelper.PutResponse<T>(Get_Url, "/api/v1/integracao/" + method, values, null, false, string.Empty, string.Empty, string.Empty, true, 5);
            else
                return RestHelper.PostResponse<T>(Get_Url, "/api/v1/integracao/" + method, values, null, false, string.Empty, string.Empty, string.Empty, true, 5);

        }

        /// <summary>
        /// Confirms a sale, or records it in contingency, using the key from the PreVenda event
        /// that ValidaCodigo added. Returns true whenever a response came back, even an empty list.
        /// </summary>
        public bool Venda(Proxy_Fidelidade data, Proxy_Fidelidade_Eventos evento)
        {
            // In contingency no fiscal document link is sent; the property stays null and is left
            // out of the JSON.
            var isContigencia = evento.Status == enum_ProgramaFidelidade_Evento.Contingencia;

            // If no PreVenda key exists, chaveAutenticacao is null and is left out of the request.
            var req = new Proxy_Venda()
            {
                tokenIntegracao = Get_Token,
                chaveAutenticacao = data.CodigoAutenticacao(enum_ProgramaFidelidade_Evento.PreVenda),
                linkDocumentoFiscal = isContigencia ? null : data.LinkDocumento
            };

            // A PosVenda on a sale that already has a Contingencia event uses PUT to update the
            // earlier record; every other case uses POST. For example, contingency first goes out
            // as a POST without a link, and the later confirmation is a PUT with the link.
            var method = (evento.Status == enum_ProgramaFidelidade_Evento.PosVenda && data.Eventos.Any(a => a.Status == enum_ProgramaFidelidade_Evento.Contingencia)) ? Verbs.Put : Verbs.Post;

            var resp = SendIntegration<List<Proxy_Venda>>("posvenda", req, method);

            Utility_Events.SavePathLogs(
                $"*** Vendas ({(isContigencia ? "CONTINGENCIA" : "CONFIRMAÇÃO")}) ***\n\n" +
                $"REQ :{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(req, Newtonsoft.Json.Formatting.Indented))}" +
                $"RESP:{MaskToken(Newtonsoft.Json.JsonConvert.SerializeObject(resp, Newtonsoft.Json.Formatting.Indented))}",
                ConstNameIntegradora, eService, enum_Notification.WarningMessage);

            // The event is updated only for a non-empty reply; the key of the first entry becomes
            // IdRef, which Cancelamento reads through the PosVenda lookup.
            if (resp != null && resp.Any())
            {
                evento.jsonReq = Json.SerializeJson(req);
                evento.jsonResp = Json.SerializeJson(resp);
                evento.IdRef = resp.FirstOrDefault().chaveAutenticacao;
            }

            // An empty but non-null list still counts as success even though the event was left
            // unchanged.
            return resp != null;
        }

        #endregion
    }
}
