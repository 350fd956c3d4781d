/*
 * Runs Pix payments as a wallet operator: it creates dynamic Pix charges, checks their status,
 * lists received Pix over a period, requests and tracks refunds, and manages the bank webhook,
 * using bank-specific request builders. The constructor picks the Pix wallet entry, builds a
 * RestHelper from the same parameters and resolves an IBanco from that entry's bank. Every remote
 * call then shares that endpoint, Banco and the entry's ClientIdPix. Each call has
 * Banco.Ws_Request build the bank request and passes it to endpoint.WsPix_Request. Status is
 * refreshed in a chain: the order lookup fills the end-to-end id (NSU), the Pix lookup reads
 * payment and refunds, and the refund lookup can then set Pendente or Cancelado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.QrCode;
using FenteDex.Framework.InfraStandard.Commons.QrCode.Objects;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public partial class IWallet_Pix : IWallet
    {
        #region Fields

        /// <summary>
        /// Sends every request; it is built in the constructor from the same parameters as _bank.
        /// </summary>
        private RestHelper endpoint;
        /// <summary>
        /// Bank adapter chosen once in the constructor; it is null when no wallet entry was found
        /// or the bank has no case in GetBank, so members that read Banco.chave_dict or
        /// Banco.Ws_Request then throw NullReferenceException.
        /// </summary>
        private IBanco _Banco;
        /// <summary>
        /// Wallet parameters: they supply the TechPay entries, the company data (IdPdv, CNPJ,
        /// RazaoSocial, Cidade) for txids and QR codes, and the bank constructors.
        /// </summary>
        private Proxy_Parametro _bank;
        /// <summary>
        /// Pix entry from TechPay; it stays null when TechPay is null or has no match, which makes
        /// IsLiberado false and sends a null client_id in requests.
        /// </summary>
        private Proxy_Carteira _carteira;

        #endregion

        #region Properties

        /// <summary>
        /// May be null; see _Banco.
        /// </summary>
        public IBanco Banco { get { return _Banco; } }
        /// <summary>
        /// Fixed to pix; the constructor uses it to filter TechPay entries.
        /// </summary>
        public Enumerators.enum_DW_Operadoras id { get { return Enumerators.enum_DW_Operadoras.pix; } }

        #endregion

        #region Constructors

        /// <summary>
        /// With eBank set to nenhum, the first Pix entry of any bank is taken; otherwise the entry
        /// must also match eBank. The wallet entry must be chosen before GetBank runs, because
        /// GetBank with no argument reads _carteira.eBanco.
        /// </summary>
        public IWallet_Pix(Proxy_Parametro objParams, Enumerators.enum_DW_Bancos eBank)
        {
            this._bank = objParams;

            if (eBank == Enumerators.enum_DW_Bancos.nenhum)
                this._carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id);
            else
                this._carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id && a.eBanco == eBank);

            this.endpoint = new RestHelper(_bank);
            this._Banco = GetBank();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Accepts any URL unconditionally.
        /// </summary>
        public bool IsCadastrarUrl(string url)
        {
            return true;
        }
        /// <summary>
        /// True only when the constructor found a Pix wallet entry.
        /// </summary>
        public bool IsLiberado()
        {
            return this._carteira != null;
        }
        /// <summary>
        /// A charge that was already paid (Aprovado) or already refunded (Cancelado) goes to a
        /// refund request; any other status goes to Cancelamento_Order instead.
        /// </summary>
        public Proxy_Transacoes Cancelar(Proxy_Transacoes log)
        {
            if (new Enumerators.enum_DW_Status[] { Enumerators.enum_DW_Status.Aprovado, Enumerators.enum_DW_Status.Cancelado }.Contains(log.eStatus))
                return Cancelamento_Devolucao(log);
            else
                return Cancelamento_Order(log);
        }
        /// <summary>
        /// Creates a charge that expires after 3600 seconds. Its txid uses the company CNPJ, or the
        /// numeric prefix form when no CNPJ is set, and a timestamp suffix. The returned log starts
        /// as Gerado with no fee, so gross and net values are equal.
        /// </summary>
        public Proxy_Transacoes Criar(decimal value, Proxy_Push push)
        {
            var request = new Pix.CriaCobranca_Req()
            {
                chave = Banco.chave_dict,
                solicitacaoPagador = $"Cobrança dos serviços prestados.",
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                calendario = new Pix.Calendario() { expiracao = 3600 },
                valor = new Pix.Valor() { original = value.FormatValue(2) },
                txtId = GetTxId_PadronizeToCreateOrder(_bank?.Empresa?.IdPdv ?? 1, _bank?.Empresa?.CNPJ ?? string.Empty),
            };

            // The response supplies the txid, the location used to build the QR payload and the
            // amount as a string.
            var info = endpoint.WsPix_Request<Pix.CriaCobranca_Resp, Pix.CriaCobranca_Req>(Banco.Ws_Request<Pix.CriaCobranca_Resp, Pix.CriaCobranca_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);
            Proxy_Transacoes log = new Proxy_Transacoes()
            {
                eIntegradora = Enumerators.enum_DW_Integradora.URL,
                eOperadora = Enumerators.enum_DW_Operadoras.pix,
                eBanco = Banco.id,
                DataHora = info.calendario?.criacao?.AddTimeZoneLocal() ?? DateTime.Now,
                IDTransacao = info.txid,
                QrCode = GetQrCode(info.location),
                Location = info.location,
                ValorBruto = decimal.Parse(info.valor.original.Replace(".", ",")),
                ValorAdm = decimal.Zero,
                ValorLiquido = decimal.Parse(info.valor.original.Replace(".", ",")),
                Chave = Banco.chave_dict,
                InformacaoAdicional = info.infoAdicionais?.FirstOrDefault()?.nome,
                Documento = info.devedor?.cpf + info.devedor?.cnpj,
                Pagador = info.devedor?.nome?.ToUpper(),
                eStatus = Enumerators.enum_DW_Status.Gerado
            };

            return log;
        }
        /// <summary>
        /// Resolves a charge whose stored id may not be in the current txid format. IDTransacao
        /// must not be null, because StartsWith would throw.
        /// </summary>
        public Proxy_Transacoes Consulta(Proxy_Transacoes log)
        {
            var txIds = new List<string>();

            // An id starting with "T" is already in the CNPJ-prefixed format and is tried as is.
            // Any other id yields two candidates, rebuilt first with the company CNPJ and then in
            // the numeric prefix form without it.
            if (log.IDTransacao.StartsWith("T") == false)
            {
                txIds.Add(GetTxId_PadronizeToCheck(_bank?.Empresa?.IdPdv ?? 1, _bank?.Empresa?.CNPJ ?? string.Empty, log.IDTransacao));
                txIds.Add(GetTxId_PadronizeToCheck(_bank?.Empresa?.IdPdv ?? 1, string.Empty, log.IDTransacao));
            }
            else
                txIds.Add(log.IDTransacao);

            // Holds the failure of the latest candidate only, so an earlier failure is discarded
            // once a later candidate succeeds.
            ExceptionDispatchInfo lastError = null;
            foreach (var txId in txIds)
            {
                // log.IDTransacao is overwritten on every attempt. The candidate whose order
                // lookup succeeds is the one that gets returned.
                log.IDTransacao = txId;

                try
                {
                    log = Consulta_Status_Order(log);
                    lastError = null;
                }
                catch (Exception ex)
                {
                    // Capturing keeps the original stack trace when the error is rethrown after
                    // the loop.
                    lastError = ExceptionDispatchInfo.Capture(ex);
                    continue;
                }

                // The Pix lookup needs the end-to-end id (NSU), which the order lookup fills in
                // once the charge has been paid. The loop stops at the first candidate whose order
                // lookup succeeds.
                if (string.IsNullOrEmpty(log.NSU) == false)
                    try
                    {
                        log = Consulta_Status_Pix(log);
                    }
                    catch { }
                break;
            }

            // Reached only when every candidate failed; the last failure is rethrown.
            if (lastError != null)
                lastError.Throw();

            return log;
        }
        /// <summary>
        /// Lists received Pix between the two dates, following the pages. If a page request fails
        /// after some items were collected, the partial list is returned; if nothing was collected,
        /// the exception propagates.
        /// </summary>
        public List<Proxy_Transacoes> Consulta_Periodo(DateTime dtInicio, DateTime dtFinal)
        {
            var lstResultado = new List<Proxy_Transacoes>();

            try
            {
                var wsRequest = new Pix.ConsultarListaCobranca_Req
                {
                    client_id = _carteira?.ContaCorrente?.ClientIdPix,
                    inicio = dtInicio,
                    paginacao_paginaAtual = 0,
                    fim = dtFinal,
                };

                while (true)
                {
                    var info = endpoint.WsPix_Request<Pix.ConsultarListaCobranca_Resp, Pix.ConsultarListaCobranca_Req>(Banco.Ws_Request<Pix.ConsultarListaCobranca_Resp, Pix.ConsultarListaCobranca_Req>(wsRequest), Enumerators.enum_ContentTypeWs.Json, wsRequest, null, null, true);
                    // A null response ends paging and keeps what was gathered so far.
                    if (info == null)
                        break;

                    foreach (var item in info.pix)
                    {
                        string sDocumento = string.Empty;
                        // A 10-digit CPF gets a leading zero to reach 11 digits, and a 13-digit
                        // CNPJ gets one to reach 14; for example, a CPF of 1234567890 becomes
                        // 01234567890.
                        if (string.IsNullOrEmpty(item.pagador?.cpf) == false)
                            sDocumento = (item.pagador?.cpf.Length == 10 ? "0" : string.Empty) + item.pagador?.cpf;
                        else if (string.IsNullOrEmpty(item.pagador?.cnpj) == false)
                            sDocumento = (item.pagador?.cnpj.Length == 13 ? "0" : string.Empty) + item.pagador.cnpj;

                        // Any refund in the item marks it as Cancelado with the first refund's
                        // rtrId; items with no refund are Aprovado.
                        var log = new Proxy_Transacoes()
                        {
                            eIntegradora = Enumerators.enum_DW_Integradora.URL,
                            DataHora = item.horario.DateTime.AddTimeZoneLocal(),
                            DataHoraMov = item.horario.DateTime.AddTimeZoneLocal(),
                            IsCancelado = item.devolucoes?.Any() ?? false,
                            ValorAdm = decimal.Zero,
                            eOperadora = Enumerators.enum_DW_Operadoras.pix,
                            eBanco = Banco.id,
                            ValorBruto = item.valor.Value,
                            InformacaoAdicional = item.infoPagador,
                            Documento = sDocumento,
                            NSU = item.endToEndId,
                            Pagador = item.pagador?.nome,
                            IDTransacao = item.txid,
                            NSU_Cancelamento = item.devolucoes?.FirstOrDefault()?.rtrId,
                            eStatus = (item.devolucoes?.Any() ?? false) ? Enumerators.enum_DW_Status.Cancelado : Enumerators.enum_DW_Status.Aprovado
                        };
                        log.ValorLiquido = log.ValorBruto - log.ValorAdm;

                        lstResultado.Add(log);
                    }

                    // If either page value is missing, the lifted comparison with null yields
                    // false and the loop stops. Otherwise the next request asks for paginaAtual +
                    // 1 over the same date range.
                    if (info.parametros?.paginacao?.paginaAtual < info.parametros?.paginacao?.quantidadeDePaginas)
                    {
                        wsRequest.paginacao_paginaAtual = (info.parametros.paginacao.paginaAtual + 1);
                        wsRequest.inicio = dtInicio;
                        wsRequest.fim = dtFinal;
                    }
                    else
                        break;
                }
            }
            catch (Exception)
            {
                if (lstResultado.Any() == false)
                    throw;
            }

            return lstResultado;
        }
        /// <summary>
        /// With IsLoad every bank except nenhum is listed; otherwise only banks whose adapter
        /// reports IsLiberado. Labels pad the enum number to three digits, so a value of 1 shows as
        /// "001 - " followed by its description. GetBank returns null for values it has no case
        /// for, so with IsLoad false each enum value needs a case there.
        /// </summary>
        public List<Proxy_ListItem> Listagem_Bancos(bool IsLoad)
        {
            var lstResultado = new List<Proxy_ListItem>();

            foreach (Enumerators.enum_DW_Bancos status in Enum.GetValues(typeof(Enumerators.enum_DW_Bancos)))
                if (status != Enumerators.enum_DW_Bancos.nenhum)
                    if (IsLoad || GetBank(status).IsLiberado())
                        lstResultado.Add(new Proxy_ListItem($"{(int)status:000} - {status.GetEnumDescription()}", ((int)status).ToString()));

            return lstResultado;
        }
        /// <summary>
        /// For a normal caller, an open charge (Gerado or Pendente) is refreshed from the order
        /// and, once paid, from the Pix lookup; any error from either lookup is swallowed and the
        /// log is returned as it stands. For an admin, Aprovado or Pendente logs are checked for a
        /// refund instead, and that path can throw. Every other combination returns the log
        /// untouched.
        /// </summary>
        public Proxy_Transacoes Status(Proxy_Transacoes log, bool IsAdm = false)
        {
            if (new Enumerators.enum_DW_Status[] { Enumerators.enum_DW_Status.Gerado, Enumerators.enum_DW_Status.Pendente }.Contains(log.eStatus) && IsAdm == false)
            {
                try
                {
                    log = Consulta_Status_Order(log);
                }
                catch { }

                // The Pix lookup needs the end-to-end id, and it runs only after the order lookup
                // has marked the charge Aprovado.
                if (string.IsNullOrEmpty(log.NSU) == false && log.eStatus == Enumerators.enum_DW_Status.Aprovado)
                    try
                    {
                        log = Consulta_Status_Pix(log);
                    }
                    catch { }

                return log;
            }
            else if (new Enumerators.enum_DW_Status[] { Enumerators.enum_DW_Status.Aprovado, Enumerators.enum_DW_Status.Pendente }.Contains(log.eStatus) && IsAdm == true)
                return Consulta_Status_Devolucao(log);
            else
                return log;
        }
        /// <summary>
        /// Returns true whenever the request returns without throwing; the response is not
        /// inspected.
        /// </summary>
        public bool WebHookCadastrar(string urlCallback)
        {
            var request = new Pix.ConfigurarWebhook()
            {
                chave = Banco.chave_dict,
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                webhookUrl = urlCallback,
            };

            var info = endpoint.WsPix_Request<string, Pix.ConfigurarWebhook>(Banco.Ws_Request<string, Pix.ConfigurarWebhook>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);

            return true;
        }
        /// <summary>
        /// Formats the registered webhook URL, key and creation time as three lines of text.
        /// </summary>
        public string WebHookConsultar()
        {
            var request = new Pix.ExibirWebhookReq()
            {
                chave = Banco.chave_dict,
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
            };

            var info = endpoint.WsPix_Request<Pix.ExibirWebhookResp, Pix.ExibirWebhookReq>(Banco.Ws_Request<Pix.ExibirWebhookResp, Pix.ExibirWebhookReq>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);

            return $"Url: {info.webhookUrl}\n" +
                   $"Chave: {info.chave}\n" +
                   $"Dt. Criação: {info.criacao}";
        }

        /// <summary>
        /// Like WebHookCadastrar, the result only shows that the call did not throw.
        /// </summary>
        public bool WebHookRemover()
        {
            var request = new Pix.CancelarWebhook()
            {
                chave = Banco.chave_dict,
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
            };

            var info = endpoint.WsPix_Request<string, Pix.CancelarWebhook>(Banco.Ws_Request<string, Pix.CancelarWebhook>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);

            return true;
        }

        #endregion

        #region Devoluções

        /// <summary>
        /// Looks up a refund using IDTransacao as the refund id and NSU as the end-to-end id.
        /// Sucesso marks the log Cancelado with the refund's rtrId and settlement time, and
        /// EmProcessamento marks it Pendente. With IsValid false, a NaoRealizado status leaves the
        /// log unchanged instead of throwing, which lets Consulta_Status_Pix probe for a refund
        /// quietly.
        /// </summary>
        private Proxy_Transacoes Consulta_Status_Devolucao(Proxy_Transacoes log, bool IsValid = true)
        {
            var request = new Pix.ConsultarDevolucao_Req()
            {
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                e2eid = log.NSU,
                id = log.IDTransacao,
            };

            var info = endpoint.WsPix_Request<Pix.ConsultarDevolucao_Resp, Pix.ConsultarDevolucao_Req>(Banco.Ws_Request<Pix.ConsultarDevolucao_Resp, Pix.ConsultarDevolucao_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);
            if (info.status == Enumerators.enum_DW_Status_Devolucao.Sucesso)
            {
                log.eStatus = Enumerators.enum_DW_Status.Cancelado;
                log.NSU_Cancelamento = info.rtrId;
                // Falls back to the local clock when the response has no settlement time.
                log.DataHoraCancelamento = info.horario?.liquidacao.DateTime.AddTimeZoneLocal() ?? DateTime.Now;
            }
            else if (info.status == Enumerators.enum_DW_Status_Devolucao.EmProcessamento)
            {
                log.eStatus = Enumerators.enum_DW_Status.Pendente;
            }
            else if (IsValid)
            {
                if (info.status == Enumerators.enum_DW_Status_Devolucao.NaoRealizado)
                    throw new InvalidOperationException("Não foi possivel realizar a devolução do PIX!");
            }


            return log;
        }
        /// <summary>
        /// Reads a paid Pix by its end-to-end id; a null response returns the log unchanged.
        /// </summary>
        private Proxy_Transacoes Consulta_Status_Pix(Proxy_Transacoes log)
        {
            var request = new Pix.ConsultarPix_Req()
            {
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                e2eid = log.NSU,
            };

            var info = endpoint.WsPix_Request<Pix.ConsultarPix_Resp, Pix.ConsultarPix_Req>(Banco.Ws_Request<Pix.ConsultarPix_Resp, Pix.ConsultarPix_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, true);
            if (info != null)
            {
                string sDocumento = string.Empty;
                if (string.IsNullOrEmpty(info.pagador?.cpf) == false)
                    sDocumento = (info.pagador?.cpf.Length == 10 ? "0" : string.Empty) + info.pagador?.cpf;
                else if (string.IsNullOrEmpty(info.pagador?.cnpj) == false)
                    sDocumento = (info.pagador?.cnpj.Length == 13 ? "0" : string.Empty) + info.pagador.cnpj;

                // When ValorLiquido is zero, the log is replaced by one built entirely from the
                // response, so fields the caller had set are dropped. Otherwise the refund fields
                // are updated and only blank identity fields are filled from the response.
                if (log.ValorLiquido == decimal.Zero)
                    log = new Proxy_Transacoes()
                    {
                        eIntegradora = Enumerators.enum_DW_Integradora.URL,
                        DataHora = info.horario?.AddTimeZoneLocal() ?? DateTime.Now,
                        ValorAdm = decimal.Zero,
                        eOperadora = Enumerators.enum_DW_Operadoras.pix,
                        eBanco = Banco.id,
                        ValorLiquido = strings.ToDecimal(info.valor),
                        ValorBruto = strings.ToDecimal(info.valor),
                        InformacaoAdicional = info.infoPagador,
                        Documento = sDocumento,
                        NSU = info.endToEndId,
                        Pagador = info.pagador?.nome,
                        IDTransacao = info.txid,
                        IsCancelado = (info.devolucoes?.Any() ?? false),
                        NSU_Cancelamento = info.devolucoes?.FirstOrDefault()?.rtrId,
                        eStatus = (info.devolucoes?.Any() ?? false) ? Enumerators.enum_DW_Status.Cancelado : Enumerators.enum_DW_Status.Aprovado
                    };
                else
                {
                    log.IsCancelado = (info.devolucoes?.Any() ?? false);
                    log.NSU_Cancelamento = info.devolucoes?.FirstOrDefault()?.rtrId;
                    log.eStatus = (info.devolucoes?.Any() ?? false) ? Enumerators.enum_DW_Status.Cancelado : Enumerators.enum_DW_Status.Aprovado;
                    if (string.IsNullOrEmpty(log.Pagador?.Trim()))
                        log.Pagador = info.pagador?.nome;
                    if (string.IsNullOrEmpty(log.Documento?.Trim()))
                        log.Documento = sDocumento;
                    if (string.IsNullOrEmpty(log.InformacaoAdicional?.Trim()))
                        log.InformacaoAdicional = info.infoPagador;
                    if (string.IsNullOrEmpty(log.NSU?.Trim()))
                        log.NSU = info.endToEndId;
                    if (string.IsNullOrEmpty(log.IDTransacao?.Trim()))
                        log.IDTransacao = info.txid;
                }

                // When the Pix itself lists no refund but both ids are known, a refund is probed
                // with IsValid false. Its errors are ignored, so a missing refund never fails the
                // lookup.
                if ((info.devolucoes == null || info.devolucoes.Any() == false) && string.IsNullOrEmpty(log.IDTransacao) == false && string.IsNullOrEmpty(log.NSU) == false)
                {
                    try
                    {
                        log = Consulta_Status_Devolucao(log, false);
                    }
                    catch { }
                }
            }


            return log;
        }
        /// <summary>
        /// Requests a refund of the full gross value against the stored txid and end-to-end id.
        /// Sucesso marks the log Cancelado, EmProcessamento marks it Pendente and NaoRealizado
        /// throws. Any other status returns the log unchanged.
        /// </summary>
        private Proxy_Transacoes Cancelamento_Devolucao(Proxy_Transacoes log)
        {
            var request = new Pix.SolicitarDevolucao_Req()
            {
                id = log.IDTransacao,
                client_id = _carteira?.ContaCorrente?.ClientIdPix,
                valor = log.ValorBruto.FormatValue(2),
                e2eid = log.NSU,
            };

            var info = endpoint.WsPix_Request<Pix.SolicitarDevolucao_Resp, Pix.SolicitarDevolucao_Req>(Banco.Ws_Request<Pix.SolicitarDevolucao_Resp, Pix.SolicitarDevolucao_Req>(request), Enumerators.enum_ContentTypeWs.Json, request, null, null, false);
            if (info.status == Enumerators.enum_DW_Status_Devolucao.Sucesso)
            {
                log.IsCancelado = true;
                log.eStatus = Enumerators.enum_DW_Status.Cancelado;
                log.NSU_Cancelamento = info.rtrId.ToUpper();
                log.DataHoraCancelamento = info.horario?.liquidacao.DateTime.AddTimeZoneLocal() ?? DateTime.Now;
            }
            else if (info.status == Enumerators.enum_DW_Status_Devolucao.EmProcessamento)
            {
                log.eStatus = Enumerators.enum_DW_Status.Pendente;
            }
            else
            {
                if (info.status == Enumerators.enum_DW_Status_Devolucao.NaoRealizado)
                    throw new InvalidOperationException("Não foi possivel realizar a devolução do PIX!");
            }


            return log;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Without an argument it uses the wallet entry's bank, and without an entry it uses
        /// nenhum; nenhum and any value without a case return null. An exception from an adapter
        /// constructor is swallowed and also gives null.
        /// </summary>
        private IBanco GetBank(Enumerators.enum_DW_Bancos? eBanco = null)
        {
            try
            {
                switch (eBanco ?? (this._carteira?.eBanco ?? Enumerators.enum_DW_Bancos.nenhum))
                {
                    case Enumerators.enum_DW_Bancos.brasil: return new IBanco_Brasil(_bank);
                    case Enumerators.enum_DW_Bancos.bradesco: return new IBanco_Bradesco(_bank);
                    case Enumerators.enum_DW_Bancos.itau: return new IBanco_Itau(_bank);
                    case Enumerators.enum_DW_Bancos.caixa: return new IBanco_Caixa(_bank);
                    case Enumerators.enum_DW_Bancos.santander: return new IBanco_Santander(_bank);
                    case Enumerators.enum_DW_Bancos.sicoob: return new IBanco_Sicoob(_bank);
                    case Enumerators.enum_DW_Bancos.sicredi: return new IBanco_Sicredi(_bank);
                }
            }
            catch { }

            return null;
        }
        /// <summary>
        /// Builds a dynamic Pix BR Code around the charge location. The company name and city are
        /// uppercased, cleaned and fitted to 25 and 15 characters, so _bank.Empresa and both fields
        /// must be set.
        /// </summary>
        private string GetQrCode(string strPlayload)
        {
            return BrCode.Qr_DinamicoPix(
                    "br.gov.bcb.pix",
                    strPlayload,
                    $"0000",
                    Iso4217Currency.Brazil.Value.NumericCode,
                    "BR",
                    $"{_bank.Empresa.RazaoSocial.RemoveIlegalChars().ToUpper().FormatText(25, false, Enumerators.enum_Alignment.Left)}",
                    $"{_bank.Empresa.Cidade.RemoveIlegalChars().ToUpper().FormatText(15, false, Enumerators.enum_Alignment.Left)}",
                    "***"
            );
        }
        /// <summary>
        /// Rebuilds a stored id into the current txid layout before a lookup, and returns an empty
        /// or null id unchanged. A 34-character id keeps its last 14 characters as the suffix, and
        /// a 14- or 15-character value is used whole as the suffix. Any other id loses its first
        /// three characters and its leading zeros; a 33-character result gets a zero inserted at
        /// index 3, bringing it to 35.
        /// </summary>
        private string GetTxId_PadronizeToCheck(int idPdv, string cnpj, string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            if (value.Length == 34)
            {
                value = GetTxId_PadronizeToCreateOrder(idPdv, cnpj, value.Substring(20, value.Length - 20));
            }
            else if (value.Length == 15 || value.Length == 14)
            {
                value = GetTxId_PadronizeToCreateOrder(idPdv, cnpj, value);
            }
            else
            {
                value = GetTxId_PadronizeToCreateOrder(idPdv, cnpj, value.Substring(3).TrimStart('0'));
                if (value.Length == 33)
                    value = value.Insert(3, "0");
            }

            return value;
        }
        /// <summary>
        /// Builds a 35-character txid: a prefix, zero padding, then a suffix. Without a CNPJ the
        /// prefix is the IdPdv alone, with 0 treated as 1. With one it is "T", the IdPdv as three
        /// digits and the cleaned CNPJ. The suffix is sValue or, when empty, a 15-character
        /// timestamp. For example, IdPdv 1 with a 14-character cleaned CNPJ gives an 18-character
        /// prefix and a 15-character timestamp, so 2 zeros are padded; without a CNPJ the prefix
        /// "1" gets 19 zeros.
        /// </summary>
        private string GetTxId_PadronizeToCreateOrder(int idPdv, string cnpj, string sValue = "")
        {
            var prefix = new StringBuilder();

            if (string.IsNullOrEmpty(cnpj) == true)
            {
                prefix.Append(idPdv == 0 ? 1 : idPdv);
            }
            else
            {
                prefix.Append("T");
                prefix.Append((idPdv == 0 ? 1 : idPdv).ToString("000"));
                prefix.Append(cnpj.RemoveIlegalChars());
            }

            var suffix = new StringBuilder();
            suffix.Append(string.IsNullOrEmpty(sValue) ? $"{DateTime.Now:ddMMyyHHmmssfff}" : sValue);

            // If the prefix and suffix together exceed 35 characters, zeros is negative and the
            // string constructor throws ArgumentOutOfRangeException.
            var zeros = 35 - (prefix.ToString().Length + suffix.ToString().Length);

            return $"{prefix}{new string('0', zeros)}{suffix}";
        }

        #endregion
    }
}
