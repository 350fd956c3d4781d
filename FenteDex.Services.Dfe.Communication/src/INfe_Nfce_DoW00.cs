/*
 * Sends NF-e and NFC-e documents to the tax authority, stores what comes back, and checks stored
 * documents against the sales records. AssistenteXml_ValidateMovimento takes one stored return and
 * runs ordered checks: linked movement, recipient, items, sales, totals, payment records and
 * duplicate access keys. A document that fails any check is added once to a shared fault list.
 * DoWork_Envia builds, validates and sends the XML inside a retry loop and turns the status codes
 * into denial, rejection or offline-contingency handling. It then hands the final XML to
 * AddOrUpdateT009, which inserts or updates the return row found by access key or document id.
 */
#region NAMESPACES

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

#endregion

namespace FenteDex.Services.Dfe.Communication
{
    #region INfe_Nfce

    public partial class INfe_Nfce : ServiceController
    {

        public void AssistenteXml_ValidateMovimento(
            ContextModel dbContext,
            Framework.InfraStandard.Model.T009_Nfe_Retornos T009,
            System.Collections.ObjectModel.ObservableCollection<InconsistentData> tempFaults,
            InconsistentData fault = null)
        {

            // The stored return is read as an XML string once and deserialized once. Both forms
            // are kept on a new fault so the checks below and the fault list share them.
            var _xmlDoc = T009.Get_T009_XML_Str();
            NFeProc_Root NFeProc = (NFeProc_Root)Framework.InfraStandard.Commons.XmlHandler.UnSerializer(_xmlDoc, typeof(NFeProc_Root));

            #region INIT FAULT

            // A new fault starts with every step flagged as failed. Any step the checks below
            // never reach stays failed. For example, when the movement is missing, steps 02 to 05
            // keep their initial true. A fault passed in by the caller keeps the values it already
            // has.
            if (fault == null)
            {
                fault = new InconsistentData
                {
                    Id = T009.T009_IDNF,
                    AccessKey = T009.T009_ChaveAcesso,
                    Date = T009.T009_DataHora_Retorno,
                    Type = T009.T009_Modelo.Equals(ExtensionsUsage.GetAtt_Modelo(Documento.NFCe)) ? Framework.InfraStandard.Commons.Enumerators.enum_nf_modelo.nfce.ToLegacy() : Framework.InfraStandard.Commons.Enumerators.enum_nf_modelo.nfe.ToLegacy(),
                    IsSelected = true,

                    NFeProc = NFeProc,
                    Xml = _xmlDoc,

                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };
            }

            #endregion

            #region STEP 01 - Verifica se o documento em memória tem NotasFiscais_Movimentos associada

            // Step 00 fails when the return has no linked sales movement. All movement-based
            // checks below run only when this link exists.
            fault.FailedOnStep00 = null == T009.NotasFiscais_Movimentos;

            // 1. Se o documento em memória FOR uma NF-e, radica ao passo 2 (dois)..
            if (!fault.FailedOnStep00)
            {

                #region STEP 02 - Verirfica se o destinatário dos documentos confere conforme a NotasFiscais_Movimentos

                // Se o Documento em memória é uma NFC-e com os DADOS do Destinatário...
                // ..e se na NotasFiscais_Movimentos o Codigo_Cliente não tem cliente associado...

                if (null != NFeProc.NFe.Dados.Destinatario)
                {
                    // The recipient is compared only when the movement names a client. The
                    // null-conditional chain yields false rather than throwing when the movement
                    // is missing.
                    if (T009?.NotasFiscais_Movimentos?.Codigo_Cliente.HasValue == true)
                    {

                        // ..e o Destinatário tem CNPJ, então verifica se o CNPJ é igual ao da NotasFiscais_Movimentos, Chega ao passo seguinte(3).
                        if (!string.IsNullOrEmpty(NFeProc.NFe.Dados.Destinatario.CNPJ))
                        {
                            // The XML's CNPJ is normalized with ToCPFCNPJ before being compared
                            // with the client's stored CPF_CNPJ, so formatting differences do not
                            // cause a mismatch. CPF is consulted only when CNPJ is empty.
                            if (NFeProc.NFe.Dados.Destinatario.CNPJ.ToCPFCNPJ().Equals(T009.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ))
                            {
                                fault.FailedOnStep01 = false;
                            }
                        }

                        // ..e o Destinatário tem CPF, então a comparação é feita com o CPF do Cliente.
                        else if (!string.IsNullOrEmpty(NFeProc.NFe.Dados.Destinatario.CPF))
                        {
                            if (NFeProc.NFe.Dados.Destinatario.CPF.ToCPFCNPJ().Equals(T009.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ))
                            {
                                fault.FailedOnStep01 = false;
                            }
                        }
                    }
                }
                else
                {
                    fault.FailedOnStep01 = true;
                }


                // Step 01 is flagged when the XML names a recipient but the movement has no client
                // code.
                fault.FailedOnStep01 = NFeProc.NFe.Dados.Destinatario != null && !T009.NotasFiscais_Movimentos.Codigo_Cliente.HasValue;



                // Step 02 fails when the movement has no items. Steps 03 to 05 need the items'
                // sale codes, so they are evaluated only when items exist.
                fault.FailedOnStep02 = !T009.NotasFiscais_Movimentos.NotasFiscais_Itens.Any();

                if (!fault.FailedOnStep02)
                {

                    // Collects every item's sale code. This list drives both the sales lookup and
                    // the payment-record lookup below.
                    var codigosVenda = T009.NotasFiscais_Movimentos.NotasFiscais_Itens
                        .Select(nfItem => nfItem.Codigo_Venda)
                        .ToList();

                    // The Contains on a materialized list lets the provider filter sales rows by
                    // the whole set of codes in one query.
                    var movimentosVenda = dbContext.Movimentacoes_em_Vendas.Where(m => codigosVenda.Contains(m.IdVenda.Value))
                        .ToList();

                    fault.FailedOnStep03 = !movimentosVenda.Any();

                    if (!fault.FailedOnStep03)
                    {

                        // Two totals are derived from the sales rows. One is the sum of sale
                        // values; the other is the sum of quantity times unit price.
                        var valorTotalDosMeiosDePagamento = movimentosVenda.Sum(n => n.Valor_Venda.Value);
                        var valorTotalProdutos = movimentosVenda.Sum(n => n.Qtde.Value * n.Valor_Unitario);

                        // Each total is rounded to two decimals before it is compared with the
                        // movement's product total. For example, a sales sum of 10.004 rounds to
                        // 10.00 and matches a stored 10.00.
                        var valorTotalDosMeiosDePagamentoCondicao = !T009.NotasFiscais_Movimentos.ValorTotalDosProdutos.Equals(decimal.Round((decimal)valorTotalDosMeiosDePagamento, 2));
                        var valorTotalProdutosCondicao = !T009.NotasFiscais_Movimentos.ValorTotalDosProdutos.Equals(decimal.Round((decimal)valorTotalProdutos, 2));


                        // Step 04 fails only when the stored total differs from both derived
                        // totals. A match with either one is enough to pass.
                        fault.FailedOnStep04 = valorTotalDosMeiosDePagamentoCondicao && valorTotalProdutosCondicao;
                        
                    }

                    // Step 05 checks that at least one payment-method record exists for any of the
                    // sale codes. It runs even when step 03 found no sales rows.
                    var temMeiosDePagamento = dbContext.T011_ImagemDosMeiosDePagtoUtilizados.Any(m => codigosVenda.Contains(m.IDVenda.Value));

                    fault.FailedOnStep05 = !temMeiosDePagamento;

                }

                #endregion
            }

            // 2. Se o documento em memória NÂO FOR uma NF-e, radica ao passo 3 (três)..
            else
            {
                // With no linked movement, step 01 fails whenever the XML names a recipient.
                fault.FailedOnStep01 = NFeProc.NFe.Dados.Destinatario != null;
            }

            #endregion

            #region STEP 03 - Verifica se tem documento em duplicidade

            // Loads every return row with the same access key. The duplicate checks run only when
            // two or more rows share it.
            if (dbContext.T009_Nfe_Retornos
                .Where(a => a.T009_ChaveAcesso == T009.T009_ChaveAcesso)
                .ToList()
                .GroupBy(a => a.T009_ChaveAcesso)
                .Where(a => a.Count() > 1)
                .Any())
            {
                // For a duplicated key, the document must pass three checks in order. It needs a
                // protocol, a protocol whose access key equals the row's key, and an NFe Id whose
                // text after its three-character prefix equals that key. Each later check runs
                // only when the earlier one passed.
                fault.FailedOnStep06 = NFeProc.Protocolo == null;

                if (!fault.FailedOnStep06)
                {
                    fault.FailedOnStep06 = !NFeProc.Protocolo.Any(a => a.infProt.ChaveAcesso == T009.T009_ChaveAcesso);
                }

                if (!fault.FailedOnStep06)
                {
                    fault.FailedOnStep06 = !(NFeProc.NFe.Dados.Id.Substring(3) == T009.T009_ChaveAcesso);
                }
            }
            else
            {
                fault.FailedOnStep06 = false;
            }


            #endregion

            #region Se houver falha em algum passo, o documento é registrado como inconsistente.

            // Any failed step sends the fault to the shared list.
            if ((false || fault.FailedOnStep00 || fault.FailedOnStep01 || fault.FailedOnStep02 || fault.FailedOnStep03 || fault.FailedOnStep04 || fault.FailedOnStep05 || fault.FailedOnStep06))
            {

                var _xml = XElement.Parse(_xmlDoc);

                // A fault is added only when no existing entry has the same Id, Modelo, Numero and
                // Serie. Running the check twice on one document therefore does not duplicate it.
                if (!tempFaults.Any(e =>
                        e.Id.Equals(fault.Id) &&
                        e.Modelo.Equals(fault.Modelo) &&
                        e.Numero.Equals(fault.Numero) &&
                        e.Serie.Equals(fault.Serie)
                    )
                )
                {

                    // A caller-supplied fault may lack parsed objects. The processed-document form
                    // is filled only when the XML has a protNFe element, and the event form only
                    // when it has a retEvento element.
                    if ((fault.NFeProc == null) && _xml.Elements(ExtensionsUsage.GetXName(nameof(NFCe_Root.protNFe), Documento.NFe)).Any())
                        fault.NFeProc = (NFeProc_Root)Framework.InfraStandard.Commons.XmlHandler.UnSerializer(_xmlDoc.ToString(), typeof(NFeProc_Root));

                    if ((fault.NFeProcEv == null) && _xml.Elements(ExtensionsUsage.GetXName(nameof(NFCe_Root.retEvento), Documento.NFe)).Any())
                        fault.NFeProcEv = (procEventoNFe)Framework.InfraStandard.Commons.XmlHandler.UnSerializer(_xmlDoc.ToString(), typeof(procEventoNFe));

                    tempFaults.Add(fault);
                }
            }

            #endregion
        }

        /// <summary>
        /// Runs the full send cycle for one request row inside an endless loop. Each pass that ends
        /// without continue or an exception reaches the final return.
        /// </summary>
        private void DoWork_Envia(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            
            string responseMsg = string.Empty;

            List<int> cStat_Issue = new List<int>();

            bool isResendSvcSVC = true;

            string xml = string.Empty;

            string idModeloSat = ExtensionsUsage.GetAtt_Modelo(Documento.SAT);

            // Counts passes through the loop. Wrong-type responses and rejections are retried
            // once, on the first pass, and handled or rethrown from the second pass on.
            int TSNumberIteration = 0;

            // One parameter object is reused across passes. The XML, service data and query
            // results stored on it carry over to retries and to the later save.
            var parameters = new ParametersMakeXml()
            {
                T008 = t008,
                NFeNFCe_Fiscal = new NFeNFCe_AutorizacaoXml()
                {
                    Envio = new NFeNFCe_EnvioXml()
                }
            };

            while (true)
            {
                try
                {
                    TSNumberIteration++;

                    #region SELECIONA O SERVIÇO ADEQUADO AO MODELO DO DOCUMENTO

                    string Sigla = Get_UfEmitente(context, t008);

                    // The authorization endpoint depends on the document model and on the issuer's
                    // state, both read on every pass.
                    parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NFeAutorizacao, t008.T008_Modelo, Sigla);

                    // Model 65 (NFC-e) also needs the QR-code query URLs and CSC data before the
                    // XML is built, because they go into the generated document.
                    if (t008.T008_Modelo.Equals("65"))
                    {
                        var serviceDataConsulta = GetServiceData(Documentos, enum_DFe_ServicosSefaz.ConsultaQRCode, "65", GetUfEmpresa.C005_ID.ToString());

                        parameters.NFeNFCe_Fiscal.QrdCode_Url = serviceDataConsulta.url;
                        parameters.NFeNFCe_Fiscal.QrdCode_UrlChave = serviceDataConsulta.UrlChave;
                        parameters.DadosCscNFce = DadosCscNFce;
                    }
                    #endregion

                    try
                    {
                        // Valida os itens da Nota
                        ValidateItensNota(context, t008);

                        parameters.NFeNFCe_Fiscal.Envio.Xml = DocXml.MakeXml(TipoEvento.Envio, parameters);

                        NFe_Root NFe_Root = Framework.InfraStandard.Commons.XmlHandler.UnSerializer
                                                (parameters.NFeNFCe_Fiscal.Envio.Xml,
                                                typeof(NFe_Root)) as NFe_Root;

                        // The access key is taken from the generated XML's Id with its
                        // three-character prefix dropped. It is stored on the request before
                        // sending so later steps and the situation query can use it.
                        t008.T008_ChaveAcesso = NFe_Root.Dados.Id.Substring(3);

                        // Schema validation uses the schema set named after the service version.
                        // Invalid XML throws here, before anything is sent.
                        XmlHandler.Validate(parameters.NFeNFCe_Fiscal.Envio.Xml,
                            XmlTools.GetXmlSchemaSet("nfe_v" + parameters.ServiceData.Versao, DocXml.Doc));

                        if (t008.T008_Modelo.Equals("65"))
                        {
                            // When the state uses SAT and the database flag forces SAT, an
                            // offline-contingency exception is raised on purpose. The catch below
                            // then switches the request to the SAT model.
                            if (IsUF_CFe_SAT && GetUfEmpresa.C005_IsForcaSatParaUF)
                                throw new ContingenciaOffLineException("Ativado pelo FLAG de SAT na base de dados da tabela C005!");

                            ValidateContingencia(ref TSNumberIteration, IsContingenciaOffLineFenteDex_NFCe, IsInContingenciaOffLine_NFe_NFCe, ExtensionsUsage.GetAtt_Modelo(Documento.NFCe), parameters.NFeNFCe_Fiscal.Envio.Xml);
                        }

                        parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml = Helpers.SefazHelper.WsAutorizacao<retEnviNFe>(parameters.NFeNFCe_Fiscal.Envio.Xml, parameters.ServiceData,
                                                                                                                   Certificado, isResendSvcSVC, false, IsXmlNotConverted);

                        var protocol = parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.Protocolo;

                        responseMsg = parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.XmlRetorno;

                        // Without a protocol in the reply, the status becomes 0 and the reason and
                        // key become empty. A status of 0 is below 200, so it raises no rejection.
                        int RetCodeStatus = protocol == null ? 0 : int.Parse(protocol.infProt.CodigoStatus);

                        string strProtocoloStatus = (protocol == null ? string.Empty : parameters.NFeNFCe_Fiscal.Envio.Objeto_Xml.Protocolo.infProt.Resposta);

                        string chaveAcesso = (protocol == null ? string.Empty : protocol.infProt.ChaveAcesso);

                        #region FENTEDEX 3.0

                        // A status of 204 whose reason text contains square brackets triggers a
                        // query of the authorization return. If that query returns false, the
                        // whole cycle restarts with continue.
                        if (!isResendSvcSVC || (RetCodeStatus == 204 && ((strProtocoloStatus.Contains("[") && strProtocoloStatus.Contains("]")))))
                        {
                            if (!Consulta_RetornoAutorizacao
                                (
                                    t008, parameters, Sigla, protocol, ref responseMsg, ref chaveAcesso
                                )
                               )
                                continue;
                        }

                        IsInContingenciaOffLine_NFe_NFCe = false;

                        bool hasProtocolDifference = false;

                        if (!string.IsNullOrEmpty(chaveAcesso))
                        {
                            // Characters 6 to 19 of an access key hold the issuer's CNPJ. A
                            // protocol whose key names another CNPJ is logged and treated like a
                            // duplicate, which leads to the situation query below.
                            if ((chaveAcesso.Substring(6, 14).ToCPFCNPJ()) != GetEmpresa.CNPJ)
                            {
                                StringBuilder sb = new StringBuilder();
                                sb.Append($"A SEFAZ-{GetUfEmpresa.C005_Sigla} retornou um protocolo inválido " +
                                          $"para o documento!\n");
                                sb.Append($"PROTOCOLO retornado:\n{responseMsg}\n\n");

                                EventLog_Write_DFe(sb.ToString(), NameThread, enum_Notification.Message, null, responseMsg);

                                hasProtocolDifference = true;
                            }
                        }

                        // When a protocol exists, status, reason and key are read from it again.
                        // Otherwise the values already held, including any set through ref by the
                        // return query, are kept.
                        RetCodeStatus = protocol == null ? RetCodeStatus : int.Parse(protocol.infProt.CodigoStatus);

                        strProtocoloStatus = protocol == null ? strProtocoloStatus : protocol.infProt.Resposta;

                        chaveAcesso = protocol == null ? chaveAcesso : protocol.infProt.ChaveAcesso;

                        bool isAutorizadoNaConsulta = false;

                        // A CNPJ mismatch, status 204 or status 539 starts a situation query loop.
                        // This loop either adopts an existing authorization or makes one attempt
                        // with a changed access key.
                        if (hasProtocolDifference || (new List<int>() {204, 539}.Contains(RetCodeStatus)))
                        {
                            bool isRegenerateAccessKey = false;

                            while (true)
                            {
                                var retConsSitNFe = Svc_Consulta_Situacao(t008, false);

                                responseMsg = retConsSitNFe.XmlRetorno;

                                // Status 100 means the document is already authorized. The query's
                                // key is adopted, the contingency flag is read from the
                                // emission-type digit at index 34 ('9' means offline), and the XML
                                // is rebuilt from the query result.
                                if (int.Parse(retConsSitNFe.CodigoStatus) == 100)
                                {
                                    parameters.NFeNFCe_Fiscal.ProtocoloConsultaSituacao = retConsSitNFe;

                                    t008.T008_ChaveAcesso = retConsSitNFe.Protocolo.infProt.ChaveAcesso;

                                    t008.T008_IsContingenciaOffLine = t008.T008_ChaveAcesso.Substring(34, 1).Equals("9");

                                    parameters.NFeNFCe_Fiscal.Envio.Xml = DocXml.UpdateXml(TipoEvento.Envio, parameters);

                                    isAutorizadoNaConsulta = true;

                                    break;
                                }

                                else if (isRegenerateAccessKey)
                                {
                                    // A second non-authorized answer, after the key has already
                                    // been regenerated, ends the loop as a rejection with the
                                    // original status and reason.
                                    throw new NfRejectionException(RetCodeStatus, strProtocoloStatus);
                                }

                                else
                                {
                                    // The emission-type digit at index 34 is toggled. For example,
                                    // a key with '1' becomes '9' and the flag turns true, while
                                    // '9' becomes '1'. The check digit at index 43 is then removed
                                    // and recalculated, so the next query runs with a consistent
                                    // 44-character key.
                                    parameters.T008.T008_IsContingenciaOffLine = !t008.T008_ChaveAcesso.Substring(34, 1).Equals("9"); // TIPO DE EMISSÃO

                                    // ALTERA A CHAVE DE ACESSO PARA REGENERAR O XML
                                    t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(34, 1).Insert(34, parameters.T008.T008_IsContingenciaOffLine ? "9" : "1");

                                    // Remove o dígito verificar...
                                    t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);

                                    //... e recalcula
                                    t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, CalculatingDv(t008.T008_ChaveAcesso));

                                    // VAI REGENERAR O XML
                                    isRegenerateAccessKey = true;
                                }
                            }
                        }

                        if (!isAutorizadoNaConsulta)
                        {
                            // Statuses 205, 301, 302 and 303 are handled as use denied. Any other
                            // status of 200 or above becomes a rejection unless the document was
                            // found authorized by the query.
                            if (new List<int>() {205, 301, 302, 303}.Contains(RetCodeStatus))
                                throw new UsoDenegadoException(responseMsg);

                            if (cStat_Issue.Contains(RetCodeStatus))
                                throw new ContingenciaOffLineException(strProtocoloStatus);

                            else if (RetCodeStatus >= 200)
                                throw new NfRejectionException(RetCodeStatus, strProtocoloStatus);
                        }

                        #endregion

                        // On success the authority's reply becomes the XML that is merged and
                        // saved after the catch blocks.
                        xml = responseMsg;
                    }
                    catch (DfeEmptyReturnMessage)
                    {
                        // An empty reply restarts the cycle without counting as a failure and with
                        // no limit on retries.
                        continue;
                    }
                    catch (UsoDenegadoException exU)
                    {
                        //Quando der USO DENEGADO, por padscrão, salva o retorno COMO VÁLIDO!
                        xml = exU.XmlRetorno;

                        // A denied document is saved as a valid return. Its movement is marked
                        // denied, and each item's sale is undone and reversed through the database
                        // function.
                        if (t008.NotasFiscais_Movimentos != null)
                            t008.NotasFiscais_Movimentos.IsDenegada = true;

                        EventLog_Write_DFe("*** USO DENEGADO *** \n" +
                                                               "=> STORED PROCEDURE ACIONADA!",
                                                               NameThread,
                                                               enum_Notification.Message,
                                                               szXmlSend: null,
                                                               xml);
                                                                        
                        #region TUDO CERTO

                        if (t008.NotasFiscais_Movimentos != null && t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Count() > 0)
                        {
                            foreach (var nfItem in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
                            {
                                context.f_MovimentoDeCaixaPDV_DesfazerVendaNF(iDCV: nfItem.Codigo_Venda, isEstornar: true, IDEmpresa: GetEmpresa.IDEmpresa);
                            }
                        }
                       #endregion

                    }
                    catch (ContingenciaOffLineException e1)
                    {

                        //NFe
                        if (t008.T008_Modelo != "65")
                        {
                            // Offline contingency applies only to NFC-e. For other models the
                            // exception is rethrown as a general one with the same message.
                            throw new Exception(e1.Message, e1.InnerException);
                        }

                        //NFC-e
                        IsInContingenciaOffLine_NFe_NFCe = true;

                        // The issuer's state must allow NFC-e offline contingency. Otherwise the
                        // send fails with the original exception as the inner exception.
                        if (!GetUfEmpresa.C005_IsPermiteNFCeContingenciaOffLine)
                        {
                            throw new InvalidOperationException($"A Unidade da Federeção atual {("("+GetUfEmpresa.C005_Sigla.ToUpper()+")")}, não permite o uso de CONTINGÊNCIA OFF LINE!", e1);
                        }
                        
                        // In SAT states the request and its movement are switched to the SAT
                        // model. That model must exist in the model table, or the send fails with
                        // a message.
                        if (IsUF_CFe_SAT)
                        {

                            var modeloSat = context.Modelo_Notas_Fiscais
                                .FirstOrDefault(a => a.Modelo == idModeloSat);

                            if (modeloSat == null)
                                throw new InvalidOperationException("Não existe modelo de SAT para a nota fiscal solicitada. Entre nos MODELOS DE NOTAS FISCAIS e crie UM.");

                            t008.NotasFiscais_Movimentos.Codigo_Modelo = modeloSat.Codigo;

                            t008.T008_Modelo = idModeloSat;

                        }

                        // The request is flagged as offline, and the formatted contingency message
                        // plus the original reason is stored as its error.
                        t008.T008_IsContingenciaOffLine = true; 
                        t008.T008_MensagemErro = string.Format(IsContingenciaOffLineMsg, GetUfEmpresa.C005_Sigla) + "\n" + "\n" + e1.Message;

                    }
                    // SAT documents skip the NF-e save path. For all other models the sent XML is
                    // merged with the reply and written to disk, then recorded in T009 and
                    // checked.
                    if (t008.T008_Modelo != idModeloSat)
                    {
                        parameters.NFeNFCe_Fiscal.Envio.Xml = XmlTools.SaveXmlToDisk(
                        parameters.NFeNFCe_Fiscal.Envio.Xml,
                        xml,
                        t008.T008_ChaveAcesso,
                        SettingFileStatic.Config_Dfe_PastaXml,
                        parameters.ServiceData.Versao,
                        DocXml.Doc);

                        AddOrUpdateT009(context, t008,
                        parameters.NFeNFCe_Fiscal.Envio.Xml);

                        VerificaXml(context, t008);
                    }
                }
                catch (WrongSefazWSVersionException)
                {
                    throw new WrongSefazWSVersionException();
                    
                }
                catch (WrongTypeResponseSefaz ex)
                {
                    // A wrong-type response on the first pass is retried. From the second pass on
                    // it is logged with its request and response and rethrown.
                    if (TSNumberIteration > 1)
                    {
                        TrataExcecaoRetorno("Envio de NF-e", ex.Request, ex.Response, FenteDex.Framework.InfraStandard.Commons.Extensions.exceptions.FullMessage(ex), NameThread);

                        throw new Exception(ex.Message, ex.InnerException);
                    }
                    else
                    {
                        continue;
                    }
                }
                catch (NfRejectionException e1)
                {
                    // A rejection on the second or later pass adjusts the stored time-zone offset
                    // for the model (55 or NFC-e), logs the exchange and applies status-specific
                    // handling. The cycle then ends normally through the return below.
                    if (TSNumberIteration > 1)
                    {
                        #region TIME ZONE ADJUST

                        if (t008.T008_Modelo == "55")
                            TimeZoneAdjust_Sefaz(e1.cStat, ref BaseControllerSvc.TimeZoneNfe);
                        else
                            TimeZoneAdjust_Sefaz(e1.cStat, ref BaseControllerSvc.TimeZoneNfce);

                        #endregion

                        TrataExcecaoRetorno("Envio de NF-e", parameters.NFeNFCe_Fiscal.Envio.Xml, responseMsg, FenteDex.Framework.InfraStandard.Commons.Extensions.exceptions.FullMessage(e1), NameThread);
                        TrataExcecaoRetornoCodigoStatus(e1, context, t008.T008_IDNF);
                    }
                    else
                    {
                        continue;
                    }
                }
                catch (InvalidCastException e)
                {
                    throw new Exception(e.Message, e.InnerException);
                }

                return;
            }
        }

        
        /// <summary>
        /// Writes the processed XML into the return table. An existing row is found first by access
        /// key and, failing that, by document id, so a row stored under an older key is still
        /// updated.
        /// </summary>
        private void AddOrUpdateT009(ContextModel context, T008_Nfe_Solicitacoes t008,
            string sXML, bool IsAgregateEvento = false)
        {

            #region INIT VARS

            DateTime dataHoraRetorno;

            string chaveAcesso = string.Empty;
            string protocoloAutorizado = string.Empty;
            string qrCode = string.Empty;

            #endregion

            var _NotasFiscaisMovimentos = context.T009_Nfe_Retornos
                .FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso);

            if (_NotasFiscaisMovimentos == null)
            {

                _NotasFiscaisMovimentos = context.T009_Nfe_Retornos
                    .FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF);

            }

            NFeProc_Root result = null;
            try
            {
                // The XML must deserialize as a processed document. A null result throws with the
                // XML appended to the message.
                result = Framework.InfraStandard.Commons.XmlHandler.UnSerializer(sXML, typeof(NFeProc_Root)) as NFeProc_Root;

                if (result != null)
                {

                    protNFe_Root protNFe = result.Protocolo.FirstOrDefault();

                    // The XML's own access key, with the three-character Id prefix dropped, is
                    // kept for the mismatch message below.
                    var Id = result.NFe.Dados.Id.Substring(3);

                    if (protNFe != null)
                    {

                        dataHoraRetorno = DateTime.Parse(protNFe.infProt.DataRecebimento);

                        chaveAcesso = protNFe.infProt.ChaveAcesso;


                        // An empty protocol number is replaced by the document id followed by
                        // today's date in yyyyMMdd form.
                        protocoloAutorizado =
                            string.IsNullOrEmpty(protNFe.infProt.Protocolo)
                            ? t008.T008_IDNF + DateTime.Now.ToString("yyyyMMdd")
                            : protNFe.infProt.Protocolo;

                        #region AFERE INTEGRIDADE DA CHAVE DE ACESSO

                        if (_NotasFiscaisMovimentos != null)
                        {
                            if (!IsAgregateEvento)
                            {
                                // For an existing row outside event aggregation, a true result
                                // from UpdateCodigoAleatorio means the XML key and the protocol
                                // key differ. The save is stopped with both keys in the message.
                                if (UpdateCodigoAleatorio(_NotasFiscaisMovimentos.T009_IDNF, result, t008))
                                {
                                    throw new InvalidOperationException(
                                    $"A chave de acesso da DFe com a chave de acesso do protocolo retornado pela SEFAZ diferem!\n" +
                                    $"XML Gerado : {Id} !\n" +
                                    $"Prot. Sefaz: {protNFe.infProt.ChaveAcesso} !"
                                    );
                                }
                            }
                        }
                        #endregion

                    }

                    else
                    {
                        // With no protocol, the return time is the current time formatted and
                        // parsed in the current culture, which drops fractions of a second. The
                        // key comes from the request.
                        dataHoraRetorno = DateTime.Parse(DateTime.Now.ToString(CultureInfo.CurrentCulture));

                        chaveAcesso = t008.T008_ChaveAcesso;

                        protocoloAutorizado = t008.T008_IDNF + DateTime.Now.ToString("yyyyMMdd");

                    }

                    // The QR-code parameters are null when the XML has no supplementary info.
                    qrCode = result.NFe?.InfSuplementar?.qrCode;
                }
                else
                {
                    throw new InvalidOperationException(
                        "Não foi possível deserializar o XML retornado!\n" + sXML);
                }
            }
            catch (Exception)
            {
                throw;
            }

            #region ATUALIZA OU CRIA

            if (_NotasFiscaisMovimentos == null)
            {
                // A new row records one print, the compressed XML, the QR image built from the
                // parameters, and a link to the request's movement.
                context.T009_Nfe_Retornos.Add(
                    new T009_Nfe_Retornos
                    {
                        T009_DataHora_Retorno = dataHoraRetorno,
                        T009_DataHora_Solicitacao = t008.T008_DataHora,
                        T009_IDNF = t008.T008_IDNF,
                        T009_NumeroTentativas = t008.T008_NumeroTentativas,
                        T009_XML_Zip = ZipFile.Compress_FileToDB(sXML),
                        T009_NumeroImpressoes = 1,
                        T009_ChaveAcesso = chaveAcesso,
                        T009_Protocolo = protocoloAutorizado,
                        T009_Modelo = t008.T008_Modelo,
                        T009_Estacao = t008.T008_Estacao,
                        T009_UsuarioSO = t008.T008_UsuarioSO,
                        T009_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                        T009_QRCode = Utils.QRCode.GetImageQrCode(qrCode),
                        T009_QrCodeParams = qrCode,
                        NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos  // RELAÇAO
                    });
            }
            else
            {
                // Event aggregation replaces only the stored XML and leaves the date, key and
                // protocol of the row unchanged.
                if (IsAgregateEvento)
                {
                    _NotasFiscaisMovimentos.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
                }
                else
                {
                    _NotasFiscaisMovimentos.T009_DataHora_Retorno = dataHoraRetorno;
                    _NotasFiscaisMovimentos.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
                    _NotasFiscaisMovimentos.T009_ChaveAcesso = chaveAcesso;
                    _NotasFiscaisMovimentos.T009_Protocolo = protocoloAutorizado;

                    // Station and QR parameters are filled only when the row has none, so values
                    // already on the row are not overwritten.
                    if (_NotasFiscaisMovimentos.T009_Estacao == null)
                        _NotasFiscaisMovimentos.T009_Estacao = t008.T008_Estacao;

                    if (string.IsNullOrEmpty(_NotasFiscaisMovimentos.T009_QrCodeParams) && !string.IsNullOrEmpty(qrCode))
                        _NotasFiscaisMovimentos.T009_QrCodeParams = qrCode;
                }
            }

            #endregion
        }
    }

    #endregion

}
