/*
 * Links an outgoing invoice request to a payment made with a ticket-type card and exchanges data
 * with an external HTTP service in two phases. Svc_Consulta_GetInfo collects sale codes from the
 * invoice and from the invoices it references. It then finds the matching card payment and sale
 * totals, and asks the service first for an authorization and then for recipient data. It writes
 * that data into the invoice's client and CFOP fields and returns an upload request.
 * Svc_Consulta_SetInfo takes such a request, attaches the generated XML file and posts it. Both
 * calls go through SendIntegration, which reads the configured credentials through one shared
 * BaseController.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.InfraStandard.Proxy.TicketLog;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Model;
using Newtonsoft.Json;

namespace FenteDex.Framework.CommonsBase
{
    public class TicketLog
    {
        /// <summary>
        /// Name under which every log entry of this class is saved.
        /// </summary>
        protected const string ConstNameIntegradora = "TICKETLOG";
        /// <summary>
        /// Configuration keys read through BaseController.GetSysConfig in the DFe group: user,
        /// password, establishment code and a URL key that nothing shown here reads.
        /// </summary>
        protected const string ConstS084_Field_TicketLog_User = "Ticket_User";
        protected const string ConstS084_Field_TicketLog_Senha = "Ticket_Senha";
        protected const string ConstS084_Field_TicketLog_Ec = "Ticket_Ec";
        protected const string ConstS084_Field_TicketLog_Url = "Ticket_Url";

        /// <summary>
        /// Created on first use and then reused by every static member of the class.
        /// </summary>
        private static BaseController _baseCtrl;
        private static BaseController baseCtrl
        {
            get
            {
                if (_baseCtrl == null)
                {
                    _baseCtrl = new BaseController();
                }
                return _baseCtrl;
            }
        }

        /// <summary>
        /// Base address of the service; SendIntegration passes it together with a relative method
        /// path such as "/recolhaAutonoma/nfe".
        /// </summary>
        private static string UrlTicket
        {
            get
            {
                return "https://srv1.ticketlog.com.br/ticketlog-servicos/credenciamento";
            }
        }

        /// <summary>
        /// Get_Usuario : Usuario de acesso ao ticket log
        /// </summary>        
        public static string Get_Usuario()
        {
            // A null or empty configuration value is normalized to string.Empty, so callers only
            // need to test for empty.
            string value = baseCtrl.GetSysConfig<string>(ConstS084_Field_TicketLog_User, string.Empty, BaseController.enum_SysConfig.DFe, "");
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            else
                return value;
        }

        /// <summary>
        /// Get_Senha : Senha de acesso ao ticket log
        /// </summary>        
        public static string Get_Senha()
        {
            // Same normalization as Get_Usuario; the password is also re-read on every
            // SendIntegration call.
            string value = baseCtrl.GetSysConfig<string>(ConstS084_Field_TicketLog_Senha, string.Empty, BaseController.enum_SysConfig.DFe, "");
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            else
                return value;
        }
        /// <summary>
        /// IsConfigurado : Verifica se Ticket está configurado
        /// </summary>        
        public static bool IsConfigurado()
        {
            // Both user and password must be present; the establishment code is not checked here
            // but later, in Svc_Consulta_GetInfo.
            if (string.IsNullOrEmpty(Get_Usuario()) || string.IsNullOrEmpty(Get_Senha()))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Svc_Consulta_GetInfo : Obtem informações necessárias para envio dos XML da N.F.C.e
        /// </summary>
        /// <param name="Context"></param>
        /// <param name="t008"></param>        
        /// <param name="eServiceOrApp"></param>
        public static ConsultarUpload_Req Svc_Consulta_GetInfo(ContextModel Context, T008_Nfe_Solicitacoes t008, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp eServiceOrApp)
        {
            try
            {

                // Sale codes of the invoice's own items; these identify the card movements and
                // sale movements queried below.
                var Ids = t008.NotasFiscais_Movimentos?.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
                // Access keys of referenced invoices, so payments recorded against those earlier
                // sales are found as well.
                var chavesRef = t008.NotasFiscais_Movimentos?.T015_NFSaida_NFReferenciada?.Select(a => a.T015_ChaveAcesso).ToList();

                if (chavesRef != null)
                {
                    // Finds stored movements whose return record carries one of the referenced
                    // access keys and appends their item sale codes to Ids.
                    var results = Context.NotasFiscais_Movimentos.Where(a => chavesRef.Contains(a.T009_Nfe_Retornos.T009_ChaveAcesso));
                    foreach (var item in results)
                    {
                        if (item.NotasFiscais_Itens.Any())
                        {
                            Ids.AddRange(item.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList());
                        }
                    }
                }

                // Nothing is sent and null is returned when there are no sale codes or when the
                // credentials are missing.
                if (Ids.Any() && IsConfigurado())
                {

                    // Defaults to 0 when unset, and a value of 0 stops processing at the check
                    // below.
                    long codigoEstabelecimento = baseCtrl.GetSysConfig<long>(ConstS084_Field_TicketLog_Ec, "0", BaseController.enum_SysConfig.DFe, "");
                    // Card movements of these sales whose card has a non-empty network and whose
                    // network or description contains "TICKET" in any letter case, since both
                    // sides are upper-cased before matching.
                    var ListPgto = Context.Movimentacoes_em_Cartoes_de_Credito.Include(a => a.Cartoes_de_Credito)
                                          .Where(e =>  Ids.Contains((int)e.Código_Venda) && 
                                                       !string.IsNullOrEmpty(e.Cartoes_de_Credito.Rede) && 
                                                       ((e.Cartoes_de_Credito.Rede ?? string.Empty).ToUpper().Contains("TICKET") || e.Cartoes_de_Credito.Descrição.ToUpper().Contains("TICKET"))
                                           )
                                          .Select(s => new { IdCard = s.Cartão, Cartao = s.Cartoes_de_Credito.Descrição, dataAutorizacao = s.Data_Movimento, numeroAutorizacao = s.CodigoAUT, idVenda = s.Código_Venda })
                                          .ToList();

                    if (ListPgto.Any() && codigoEstabelecimento > 0)
                    {
                        // Only the first matching payment is used, even when a sale has several
                        // ticket payments.
                        var pgto = ListPgto.FirstOrDefault();
                        // Sums that sale's non-reversed movements of type "C" per product. For
                        // example, sale 100, discount 5 and surcharge 2 give a coupon value of 97,
                        // and quantities 10 and 5 give a volume of 15.
                        var ListItensNF = Context.Movimentacoes_em_Vendas.Where(e => e.IdVenda.Value == pgto.idVenda && e.IsEstornado == false && e.Tipo == "C").GroupBy(a => a.IDProduto)
                                                 .Select(s => new { IdProduto = s.Key, valorCupom = s.Sum(a => (a.Valor_Venda.Value - a.Valor_Desconto.Value) + a.Valor_Acrescimo.Value), volumeAbastecido = s.Sum(a => a.Qtde) })
                                                 .ToList();

                        if (ListItensNF.Any())
                        {
                            // Only the first product group feeds the request, so with several
                            // products only one product's value and volume are sent.
                            var itemNF = ListItensNF.FirstOrDefault();
                            long? numeroAutorizacao = null;
                            // A non-numeric or empty authorization code is sent as null instead of
                            // making long.Parse throw.
                            if (!string.IsNullOrEmpty(pgto.numeroAutorizacao) && pgto.numeroAutorizacao.IsNumeric() )
                                numeroAutorizacao = long.Parse(pgto.numeroAutorizacao);

                            // /recolhaAutonoma/buscarAutorizacao
                            var req_BuscarAutorizacao = new FenteDex.Framework.InfraStandard.Proxy.TicketLog.Consultar_Req
                            {
                                codigoEstabelecimento = codigoEstabelecimento,
                                valorCupom = Math.Round(itemNF.valorCupom, 2),// 2500,00,                         
                                dataHoraCupom = t008.NotasFiscais_Movimentos.DataHora_Movimento.Value.ToString("yyyy-MM-ddTHH:mm:sszzzz"), // formato :yyyy-mm-ddThh:mm:sszzzz  "2014-06-01T08:25:29-03:00",
                                volumeAbastecido = Math.Round(itemNF.volumeAbastecido.Value, 2), // 20000,50,
                                numeroAutorizacao = numeroAutorizacao          // * numeroAutorizacao - Número da autorização
                            };

                            // *** Buscar Autorizacao ***
                            var autorizacao = SendIntegration<FenteDex.Framework.InfraStandard.Proxy.TicketLog.Consultar_Resp>("/recolhaAutonoma/buscarAutorizacao", req_BuscarAutorizacao);
                            // A null reply ends the flow, and the method returns null at the end
                            // of the try block.
                            if (autorizacao != null)
                            {
                                // Every service reply is logged as indented JSON at Information
                                // level before it is used.
                                Utility_Events.SavePathLogs($"*** Buscar Autorizacao ***\n\n{Newtonsoft.Json.JsonConvert.SerializeObject(autorizacao, Newtonsoft.Json.Formatting.Indented)}", ConstNameIntegradora, eServiceOrApp, enum_Notification.Information, nameof(Svc_Consulta_GetInfo));
                                // Busca informações para Gerar NFC-e base na Autorização
                                var req = new FenteDex.Framework.InfraStandard.Proxy.TicketLog.ConsultarInfoDFe_Req();
                                // The second request combines the authorization code returned by
                                // the first call with the payment's movement date in yyyy-MM-dd
                                // format.
                                req.codigoEstabelecimento = codigoEstabelecimento;
                                req.codigoAutorizacao = autorizacao.codigoAutorizacao; // * "123434"
                                req.dataAutorizacao = pgto.dataAutorizacao.Value.ToString("yyyy-MM-dd"); // *-

                                // *** Dados Emissao Nfe Recolha Autonoma ***
                                var dadosEmissao = SendIntegration<FenteDex.Framework.InfraStandard.Proxy.TicketLog.ConsultarInfoDFe_Resp>("/recolhaAutonoma/dadosEmissaoNfeRecolhaAutonoma", req);
                                if (dadosEmissao != null)
                                {
                                    Utility_Events.SavePathLogs($"*** Dados Emissao Nfe Recolha Autonoma ***\n\n{Newtonsoft.Json.JsonConvert.SerializeObject(dadosEmissao, Newtonsoft.Json.Formatting.Indented)}", ConstNameIntegradora, eServiceOrApp, enum_Notification.Information, nameof(Svc_Consulta_GetInfo));
                                    // The IBGE municipality code must be numeric; otherwise
                                    // int.Parse throws and the general catch returns null.
                                    int idCidade = int.Parse(dadosEmissao.endereco.codigoIbge);
                                    // When the municipality is not found locally, the city and
                                    // state names returned by the service are used instead.
                                    var rsCidade = Context.C002_Municipios.Where(a => a.C002_ID == idCidade).FirstOrDefault();
                                    // Recipient data from the service either creates the client
                                    // record or overwrites every mapped field of an existing one;
                                    // the trade name is filled with the legal name in both
                                    // branches.
                                    if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes == null)
                                    {
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes = new NotasFiscais_Clientes
                                        {
                                            CPF_CNPJ = dadosEmissao.cnpj.ToCPFCNPJ(),
                                            RazaoSocial = dadosEmissao.razaoSocial,
                                            NomeFantasia = dadosEmissao.razaoSocial,
                                            IE = dadosEmissao.inscricaoEstadual,
                                            Endereco = dadosEmissao.endereco.logradouro,
                                            Numero = dadosEmissao.endereco.numero,
                                            Complemento = dadosEmissao.endereco.complemento,
                                            Bairro = dadosEmissao.endereco.bairro,
                                            CEP = dadosEmissao.endereco.cep,
                                            Municipio = rsCidade?.C002_Nome ?? dadosEmissao.endereco.cidade,
                                            UF = rsCidade?.C002_UF ?? dadosEmissao.endereco.uf
                                        };
                                    }
                                    else
                                    {
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ = dadosEmissao.cnpj.ToCPFCNPJ();
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.RazaoSocial = dadosEmissao.razaoSocial;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.NomeFantasia = dadosEmissao.razaoSocial;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.IE = dadosEmissao.inscricaoEstadual;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Endereco = dadosEmissao.endereco.logradouro;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Numero = dadosEmissao.endereco.numero;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Complemento = dadosEmissao.endereco.complemento;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Bairro = dadosEmissao.endereco.bairro;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.CEP = dadosEmissao.endereco.cep;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.Municipio = rsCidade?.C002_Nome ?? dadosEmissao.endereco.cidade;
                                        t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.UF = rsCidade?.C002_UF ?? dadosEmissao.endereco.uf;
                                    }

                                    // Normalizes the CFOP to one digit, a dot and the rest. For
                                    // example, "5656" and "5.656" both become "5.656". A value
                                    // shorter than one character would make Insert throw.
                                    t008.NotasFiscais_Movimentos.S010_ID = dadosEmissao.cfop.Replace(".", string.Empty).Insert(1, ".");

                                    // The file part is left empty here and is filled later by
                                    // Svc_Consulta_SetInfo; the changes to t008 are made only on
                                    // the passed entity, and nothing in this method saves them.
                                    return new FenteDex.Framework.InfraStandard.Proxy.TicketLog.ConsultarUpload_Req
                                    {
                                        codigoEstabelecimento = codigoEstabelecimento,
                                        codigoAutorizacao = autorizacao.codigoAutorizacao, // "123434",
                                        dataAutorizacao = pgto.dataAutorizacao.Value.ToString("yyyy-MM-dd"), // "2014-06-01",
                                        arquivo = new ConsultarUpload_Arquivo_Req()
                                    };
                                }
                            }
                        }
                    }
                }
                return null;

            }
            catch (System.Net.WebException ex)
            {
                // Network failures are logged at Information level, and other exceptions at Error
                // level; both return null, just as when no data is found.
                Utility_Events.SavePathLogs(Proxy_ErrorHttp.MessageErrorHttp(ex), ConstNameIntegradora, eServiceOrApp, enum_Notification.Information, nameof(Svc_Consulta_GetInfo));
                return null;
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), ConstNameIntegradora, eServiceOrApp, enum_Notification.Error, nameof(Svc_Consulta_GetInfo));
                return null;
            }
        }

        /// <summary>
        /// Svc_Consulta_SetInfo : Envia arquivo XML da N.F.C.e
        /// </summary>
        /// <param name="infoTicket"></param>
        /// <param name="fileToSend"></param>
        /// <returns></returns>
        public static bool Svc_Consulta_SetInfo(ConsultarUpload_Req infoTicket, string fileToSend, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ServiceOrApp eServiceOrApp)
        {
            try
            {

                // The whole file is read into memory; a missing or unreadable file throws and the
                // method returns false.
                var array_file = File.ReadAllBytes(fileToSend);
                // Replaces any previous file part with Base64 content, the bare file name and the
                // MD5 hash formatted by BitConverter as upper-case hex pairs joined by hyphens,
                // for example "0A-1B-...".
                infoTicket.arquivo = new ConsultarUpload_Arquivo_Req
                {                    
                    base64Encode = Convert.ToBase64String(array_file),
                    nomeOriginal = Path.GetFileName(fileToSend),
                    MD5hash = BitConverter.ToString(MD5.Create().ComputeHash(array_file))
                };

                // *** Envio DFe ***
                var result = SendIntegration<Errors>("/recolhaAutonoma/nfe", infoTicket);
                // The service reply is logged whether or not it reports errors.
                Utility_Events.SavePathLogs($"*** Envio DFe ***\n\n{Newtonsoft.Json.JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented)}", ConstNameIntegradora, eServiceOrApp, enum_Notification.Information, nameof(Svc_Consulta_SetInfo));
                // Success means the reply's error list is empty.
                return !(result.erros.Any());
            }
            catch (System.Net.WebException ex)
            {
                Utility_Events.SavePathLogs(Proxy_ErrorHttp.MessageErrorHttp(ex), ConstNameIntegradora, eServiceOrApp, enum_Notification.Information, nameof(Svc_Consulta_SetInfo));                
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), ConstNameIntegradora, eServiceOrApp, enum_Notification.Error, nameof(Svc_Consulta_SetInfo));                
            }
            // Reached only after an exception, so any failure reports false.
            return false;
        }

        /// <summary>
        /// SendIntegration : Envia
        /// </summary>
        private static T SendIntegration<T>(string method, object values)
        {
            
            // Builds HTTP Basic authentication from "user:password" in UTF-8; for example, user
            // "u" and password "p" give the header "Basic dTpw".
            var authToken = Encoding.UTF8.GetBytes((Get_Usuario() + ":" + Get_Senha()));
            Dictionary<string, string> headers = new Dictionary<string, string>() { { "Authorization", "Basic " + Convert.ToBase64String(authToken) } };
            // Posts the values as JSON to the base address plus the method path and deserializes
            // the reply into T.
            return RestHelper.PostResponse<T>(UrlTicket, method, values, headers, false, "", "", "", true, 0, true, FenteDex.Framework.InfraStandard.Commons.Enumerators.enum_ContentTypeWs.JsonCharset);            
        }
    }
}
