/*
 * Builds the XML for NF-e event requests sent to SEFAZ, and fills the identification and issuer
 * groups of an NF-e/NFC-e model object, as part of the partial INfe_Nfce_v400 controller.
 * MakeXml_Evento starts from the pending request in parameters.T008 and finds the matching T027
 * event row through DbContext. It writes that row, the note's T009 return and the chosen schema
 * name back into parameters.Evento, then returns the serialized envEventoNFe. Identificacao and
 * Emitente return nothing and only set properties on the NFe_A they receive. All three read shared
 * state from the base controller: DbContext, GetEmpresa, GetUfEmpresa, the settings file and the
 * server time adjustments.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Transactions;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using static FenteDex.Framework.CommonsBase.BaseController;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {

        /// <summary>
        /// Método responsável por criar o XML de eventos de Documentos para a SEFAZ
        /// </summary>
        /// <returns></returns>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            // Only filled for the four recipient manifestation events further down.
            string szDescEvento = string.Empty;
            envEventoNFe envEventoNFe = new envEventoNFe();
            // Takes the two characters at index 20 of the access key, which is the document model
            // in the NF-e key layout. "65" is rejected below for correction letters and
            // manifestations, and the value also selects the server time adjustment.
            string AD_Parte = parameters.T008.T008_ChaveAcesso.Substring(20, 2);
            string szEvento = string.Empty;

            // Maps the request type to the event type code or codes that are used to look up the
            // T027 row. A type not listed here leaves szEvento empty.
            switch (parameters.T008.T008_Tipo)
            {
                case (int)enum_BeltaDex_T008.Cancelamento: szEvento = ((int)enum_EventoNfe.RECEPCAO_DE_EVENTO_DE_CANCELAMENTO).ToString(); break;
                case (int)enum_BeltaDex_T008.CartaCorrecao:
                    if (AD_Parte.Equals("65")) throw new InvalidOperationException("Não é possível emitir carta de correção para NFC-e!");
                    szEvento = ((int)enum_EventoNfe.CARTA_DE_CORRECAO).ToString();
                    break;
                case (int)enum_BeltaDex_T008.ConciliacaoFinanceira: szEvento = ((int)enum_EventoNfe.ECONF_CONF_FINANCEIRA_DECIDIBO).ToString(); break;
                case (int)enum_BeltaDex_T008.CancelamentoConciliacaoFinanceira: szEvento = ((int)enum_EventoNfe.ECONF_CANC_CONF_FINANCEIRA_DECIDIBO).ToString(); break;
                case 5:
                case (int)enum_BeltaDex_T008.ManifestacaoDestinatario:
                case (int)enum_BeltaDex_T008.ManifestacaoDestinatarioAuto:
                    if (AD_Parte.Equals("65")) throw new InvalidOperationException("Não é possível emitir manifestação do destinatário para NFC-e!");
                    // The four manifestation codes are joined into one quoted string, so the
                    // Contains test below matches a T027 row of any of these types. Which
                    // manifestation is sent is decided later by the row's own T027_Tipo.
                    szEvento = $"'{((int)enum_EventoNfe.CONFIRMACAO_DA_OPERACAO)}" +
                               $"{((int)enum_EventoNfe.CIENCIA_DA_OPERACAO)}" +
                               $"{((int)enum_EventoNfe.DESCONHECIMENTO_DA_OPERACAO)}" +
                               $"{((int)enum_EventoNfe.OPERACAO_NAO_REALIZADA)}'";
                    break;
            }

            // Prefers an event that has not been protocolled yet. Only when none exists does it
            // take one that already has a protocol. If neither exists, the request fails with
            // InvalidDataCanRemoveException. Contains checks whether the row's type code occurs
            // inside szEvento.
            FenteDex.Framework.InfraStandard.Model.T027_EventosNFe eventNFe = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo == null);

            if (eventNFe == null)
            {
                eventNFe = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && szEvento.Contains(e.T027_Tipo) && e.T027_Protocolo != null);

                if (eventNFe == null) throw new InvalidDataCanRemoveException($"As informações do evento para a solicitação {parameters.T008.T008_IDNF} não foram encontradas!");
            }

            // Hands the chosen row to the caller through parameters.Evento.
            parameters.Evento.T027 = eventNFe;

            // The batch id and the event sequence come from the row's T027_Sequencial only when
            // the request type is 7. Every other type uses 1.
            int lote = parameters.T008.T008_Tipo.Equals(7) ? eventNFe.T027_Sequencial : 1;

            // On a retry the tracked entity is reloaded from the database, so values changed since
            // the rejected attempt replace the cached ones. With 0 or 1 attempts the instance
            // already loaded is used as is.
            if (parameters.T008.T008_NumeroTentativas > 1) DbContext.Entry(eventNFe).Reload(); //Atualiza informações do evento (Após tentativa anterior de envio reprovada)

            // May be null. Only the cancellation branch needs it, and that branch throws when it
            // is missing.
            FenteDex.Framework.InfraStandard.Model.T009_Nfe_Retornos retornoNFe = DbContext.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == parameters.T008.T008_IDNF);

            // Current time, shifted by the server adjustment for the model taken from the access
            // key.
            DateTime dataHoraSolicitacao = DateTime.Now.Add(GetTimeAdjustSrv(AD_Parte));
            parameters.Evento.T009 = retornoNFe;
            envEventoNFe.Versao = parameters.Evento.Versao;
            envEventoNFe.IdLote = lote.ToString();
            envEventoNFe.Evento = new EventoNFe { Versao = parameters.Evento.Versao };

            // Id is "ID" + event type + access key + sequence padded to two digits, so sequence 1
            // gives the suffix "01". When Uf is not "91", the timestamp offset is TimeZoneNfe for
            // model "55" and TimeZoneNfce for any other model; when Uf is "91" the offset is a
            // fixed "-03:00". Only CNPJ is sent; CPF stays null.
            envEventoNFe.Evento.infEvento = new InfEventoNFe()
            {
                Ambiente = ((int)FenteDex.Framework.CommonsBase.BaseController.SettingFileStatic.Config_Dfe_Ambiente).ToString(),
                ChaveAcesso = eventNFe.T027_ChaveAcesso,
                CNPJ = strings.RemoveIlegalChars(GetEmpresa.CNPJ),
                CPF = null,
                DataHora_Evento = dataHoraSolicitacao.ToString("yyyy-MM-ddTHH:mm:ss") + (!parameters.Evento.Uf.Equals("91") ? (parameters.T008.T008_Modelo == "55" ? BaseControllerSvc.TimeZoneNfe : BaseControllerSvc.TimeZoneNfce) : "-03:00"),
                Id = "ID" + eventNFe.T027_Tipo + eventNFe.T027_ChaveAcesso + lote.ToString("00"),
                Orgao = parameters.Evento.Uf,
                Sequencial = lote.ToString(),
                Tipo_Evento = eventNFe.T027_Tipo,
                Versao = parameters.Evento.Versao
            };

            // Branches on the type stored in the found row, not on the request type. A
            // manifestation request is therefore completed as whichever of the four types the row
            // holds. int.Parse throws if T027_Tipo is not numeric, and a number with no case
            // reaches the default exception.
            switch (int.Parse(eventNFe.T027_Tipo))
            {
                case (int)enum_EventoNfe.CARTA_DE_CORRECAO:
                    // The fixed usage-condition text is sent with every correction letter. The
                    // correction itself comes from T027_xTExto with illegal characters removed.
                    StringBuilder condicaoUso = new StringBuilder();
                    condicaoUso.Append("A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970 ");
                    condicaoUso.Append("e pode ser utilizada para regularizacao de erro ocorrido na emissao de documento fiscal, desde que o erro nao esteja relacionado com: ");
                    condicaoUso.Append("I - as variaveis que determinam o valor do imposto tais como: base de calculo, aliquota, diferenca de preco, quantidade, valor da operacao ou da prestacao; ");
                    condicaoUso.Append("II - a correcao de dados cadastrais que implique mudanca do remetente ou do destinatario; ");
                    condicaoUso.Append("III - a data de emissao ou de saida.");
                    envEventoNFe.Evento.infEvento.detEvento = new DetEventoNFe() { DescricaoEvento = "Carta de Correcao", TextoCorrecao = strings.RemoveIlegalChars(eventNFe.T027_xTExto), CondicaoUso = condicaoUso.ToString(), Versao = "1.00" };
                    // The schema name is a prefix plus the event version, e.g. version "1.00"
                    // gives "envCCe_v1.00". The same pattern applies in every branch.
                    parameters.Evento.Schema = "envCCe_v" + parameters.Evento.Versao;
                    break;
                case (int)enum_EventoNfe.RECEPCAO_DE_EVENTO_DE_CANCELAMENTO:
                    // Cancellation must quote the note's authorization protocol, which is taken
                    // from the T009 return found above.
                    if (retornoNFe == null) throw new Exception("Retorno da nota com chave de acesso nº " + parameters.T008.T008_ChaveAcesso + " não encontrado. Contate o suporte!");
                    envEventoNFe.Evento.infEvento.detEvento = new DetEventoNFe() { Versao = parameters.Evento.Versao, DescricaoEvento = "Cancelamento", Protocolo = retornoNFe.T009_Protocolo, Justificativa = strings.RemoveIlegalChars(eventNFe.T027_xTExto) };
                    parameters.Evento.Schema = "envEventoCancNFe_v" + parameters.Evento.Versao;
                    break;
                // A Dapper query with NOLOCK finds each distinct combination of management id,
                // sale id, customer document and customer UF for the receivables tied to the
                // note's items. The document is CGC concatenated with CPF.
                case (int)enum_EventoNfe.ECONF_CONF_FINANCEIRA_DECIDIBO:

                    //buscarNF infoDup
                    List<(int IdGestao, int IdVenda, string Documento, string UF)> documentos =
                       DbContext.Dapper_Query<(int IdGestao, int IdVenda, string Documento, string UF)>
                       ("SELECT c.IDGestao, a.Código_Venda AS IDVenda,(d.CGC + d.CPF) AS Documento,d.UF AS UF FROM [Contas a Receber] a WITH (NOLOCK) " +
                             "INNER JOIN NotasFiscais_Itens b WITH (NOLOCK) ON a.Código_Venda = b.Codigo_Venda " +
                             "INNER JOIN T031_IDGestao_IDMovimento c WITH (NOLOCK) ON a.Código = c.IDMovimento " +
                             "INNER JOIN Clientes d WITH (NOLOCK) ON a.Cliente = d.Código " +
                             "WHERE " +
                             "b.Codigo_NF = @IdNF " +
                             "GROUP BY c.IDGestao,a.Código_Venda,(d.CGC + d.CPF),d.UF", new { IdNF = parameters.T008.T008_IDNF }).ToList();

                    // Payments from every row found are collected into one list. An empty query
                    // result leaves the list empty, and the event is still built.
                    List<NFe_P17> pagamentos = new List<NFe_P17>();

                    foreach (var Id in documentos)
                    {
                        // Only payment records of kinds A, H and E for that management id are
                        // used.
                        foreach (var Pag in DbContext.T030_IDGestao_FP.Where(a => a.IDGestao == Id.IdGestao && new string[] { "A", "H", "E" }.Contains(a.S038_ID)).ToList())
                        {
                            if (Pag.S038_ID == "A")
                            {
                                // Kind A expands into the sale's card payments, which carry the
                                // authorization code and the card brand. Nothing is added when the
                                // sale has no card payments.
                                var formasPgto = GetFormasPgtos_Cartao(Id.IdVenda);
                                if (formasPgto.Any()) pagamentos.AddRange(formasPgto.Select(a =>
                                {
                                    // The payer falls back to the company CNPJ and the company UF
                                    // when the customer document or UF is null. The receiver is
                                    // always the company. The payment date is the request date
                                    // formatted as yyyy-MM-dd.
                                    return new NFe_P17 { dPag = parameters.T008.T008_DataHora.ToString("yyyy-MM-dd"), CNPJPag = Id.Documento?.RemoveIlegalChars() ?? GetEmpresa.CNPJ.RemoveIlegalChars(), UFPag = Id.UF?.RemoveIlegalChars() ?? GetUfEmpresa.C005_Sigla, CNPJReceb = GetEmpresa.CNPJ.RemoveIlegalChars(), UFReceb = GetUfEmpresa.C005_Sigla, cAut = a.card.cAut, indPag = a.indPag, tBand = a.card.tBand, tPag = a.tPag, vPag = a.vPag };
                                }).ToList());
                            }
                            else
                            {
                                // E is passed as "Dinheiro" and H as "Movimentacao Bancaria",
                                // together with the T030 value. These entries carry xPag instead
                                // of card fields.
                                var formasPgto = GetFormasPgtos_Outros(Pag.S038_ID == "E" ? "Dinheiro" : "Movimentacao Bancaria", Pag.T030_Valor);
                                pagamentos.AddRange(formasPgto.Select(a =>
                                {
                                    return new NFe_P17 { dPag = parameters.T008.T008_DataHora.ToString("yyyy-MM-dd"), CNPJPag = Id.Documento?.RemoveIlegalChars() ?? GetEmpresa.CNPJ.RemoveIlegalChars(), UFPag = Id.UF?.RemoveIlegalChars() ?? GetUfEmpresa.C005_Sigla, CNPJReceb = GetEmpresa.CNPJ.RemoveIlegalChars(), UFReceb = GetUfEmpresa.C005_Sigla, indPag = a.indPag, tPag = a.tPag, vPag = a.vPag, xPag = a.xPag };
                                }).ToList());
                            }
                        }
                    }

                    envEventoNFe.Evento.infEvento.detEvento = new DetEventoNFe() { Versao = parameters.Evento.Versao, DescricaoEvento = "ECONF", VersaoAplicacao = "BeltaDex v6.1.20", Pagamentos = pagamentos };
                    parameters.Evento.Schema = "procEventoEConf_v" + parameters.Evento.Versao;
                    break;
                case (int)enum_EventoNfe.ECONF_CANC_CONF_FINANCEIRA_DECIDIBO:
                    string szTipoConf = ((int)enum_EventoNfe.ECONF_CONF_FINANCEIRA_DECIDIBO).ToString();
                    // Cancelling a financial conciliation points to the protocol of a conciliation
                    // event for the same access key that has already been protocolled.
                    var retorno = DbContext.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == parameters.T008.T008_ChaveAcesso && e.T027_Tipo == szTipoConf && e.T027_Protocolo != null);
                    envEventoNFe.Evento.infEvento.detEvento = new DetEventoNFe() { Versao = parameters.Evento.Versao, DescricaoEvento = "Cancelamento Conciliação Financeira", ProtocoloEvento = retorno.T027_Protocolo };
                    parameters.Evento.Schema = "procEventoCancEConf_v" + parameters.Evento.Versao;
                    break;
                case (int)enum_EventoNfe.CONFIRMACAO_DA_OPERACAO:
                case (int)enum_EventoNfe.CIENCIA_DA_OPERACAO:
                case (int)enum_EventoNfe.DESCONHECIMENTO_DA_OPERACAO:
                case (int)enum_EventoNfe.OPERACAO_NAO_REALIZADA:
                    // All four manifestations share one detail object. Only the description
                    // differs between them, and only "Operacao nao Realizada" also carries a
                    // justification from T027_xTExto.
                    envEventoNFe.Evento.infEvento.detEvento = new DetEventoNFe()
                    {
                        Versao = parameters.Evento.Versao
                    };

                    switch (int.Parse(eventNFe.T027_Tipo))
                    {
                        case (int)enum_EventoNfe.CONFIRMACAO_DA_OPERACAO:
                            szDescEvento = "Confirmacao da Operacao";
                            break;
                        case (int)enum_EventoNfe.CIENCIA_DA_OPERACAO:
                            szDescEvento = "Ciencia da Operacao";
                            break;
                        case (int)enum_EventoNfe.DESCONHECIMENTO_DA_OPERACAO:
                            szDescEvento = "Desconhecimento da Operacao";
                            break;
                        case (int)enum_EventoNfe.OPERACAO_NAO_REALIZADA:
                            szDescEvento = "Operacao nao Realizada";
                            envEventoNFe.Evento.infEvento.detEvento.Justificativa = strings.RemoveIlegalChars(eventNFe.T027_xTExto);
                            break;
                    }

                    envEventoNFe.Evento.infEvento.detEvento.DescricaoEvento = szDescEvento;
                    parameters.Evento.Schema = "envConfRecebto_v" + parameters.Evento.Versao;
                    break;
                // Reached for any type code stored in T027 that none of the cases above cover.
                default:
                    throw new Exception("Evento de NF-e desconhecido. Contate o Suporte!");
            }

            // Serializes with the NF-e portal namespace as the default namespace.
            return XmlHandler.DoSerializer(envEventoNFe, "http://www.portalfiscal.inf.br/nfe");
        }

        /// <summary>
        /// Fills nfe.Identificacao, and optionally nfe.LocalEntrega, from the request, its
        /// movement, the municipality, the company and the recipient. dest may be null and is read
        /// only in the final destination fallback.
        /// </summary>
        private void Identificacao(NFe_A nfe, T008_Nfe_Solicitacoes t008, C002_Municipios municipio, Empresa emp, NotasFiscais_Clientes dest, bool isCbsIbs = false)
        {
            // The setting is read with the default "1". When it is true and the note is not
            // avulsa, the company's own address becomes the delivery location. The same flag later
            // forces an internal destination in the fallback branch.
            bool IsEntregaLocal = base.GetSysConfig<bool>(ConstS084_Field_IsEntregaLocal, "1", enum_SysConfig.Settings);

            if (!t008.NotasFiscais_Movimentos.IsNFAvulsa && IsEntregaLocal)
            {
                nfe.LocalEntrega = new NFe_G()
                {
                    CNPJ = emp.CNPJ.RemoveIlegalChars(),
                    xLgr = emp.Endereco.RemoveIlegalChars()?.FormatText(60, false),
                    nro = emp.Numero.RemoveIlegalChars(),
                    xCpl = (string.IsNullOrEmpty(emp.Complemento) ? null : emp.Complemento.RemoveIlegalChars()?.FormatText(60, false)),
                    xBairro = emp.Bairro.RemoveIlegalChars(),
                    cMun = municipio.C002_GeoCodigo,
                    xMun = emp.Cidade.RemoveIlegalChars(),
                    UF = emp.UF
                };
            }

            // natOp is the CFOP id, a space and the CFOP description, passed through
            // FormatText(60, false) and illegal-character removal.
            string szNatOper = (t008.NotasFiscais_Movimentos.S010_CFOP.S010_ID + " " + t008.NotasFiscais_Movimentos.S010_CFOP.S010_Descricao)?.FormatText(60, false).RemoveIlegalChars();
            // Normal issue uses the current time, but offline contingency uses the stored
            // T008_DataHora of the request. Both are shifted by the server adjustment for the
            // model.
            string dataEmissao = (!t008.T008_IsContingenciaOffLine ? DateTime.Now.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss") : t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss"));

            // cUF is the first two digits of the municipality geo code. For tpImp, model "65"
            // always uses Danfe80_Inf_Adicionais; other models use the configured page orientation
            // plus one, so orientation 0 gives "1". indPag is left null.
            nfe.Identificacao = new NFe_B()
            {
                cUF = municipio.C002_GeoCodigo.Substring(0, 2),
                cNF = t008.NotasFiscais_Movimentos.CodigoAleatorio,
                natOp = szNatOper,
                indPag = null,  //0 - Pagamento à vista / 1 - Pagamento à Prazo / 2 - Other
                mod = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo,
                serie = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie,
                nNF = t008.NotasFiscais_Movimentos.Numero_Nota_Fiscal.ToString(),
                cMunFG = municipio.C002_GeoCodigo,
                tpAmb = ((int)BaseController.SettingFileStatic.Config_Dfe_Ambiente).ToString(),
                finNFe = ((int)t008.NotasFiscais_Movimentos.Finalidade).ToString(),
                procEmi = ((int)enum_TipoEmissaoProcesso.EmissaoComAppContribuinte).ToString(),
                verProc = "BeltaDex v6.1.20",
                dhEmi = dataEmissao + GetTimeZone(t008.T008_Modelo, municipio.C002_UF),
                tpImp = t008.T008_Modelo.Equals("65") ? ((int)enum_TipoImpressao.Danfe80_Inf_Adicionais).ToString() : (BaseController.SettingFileStatic.Config_Dfe_PaginaOrientacao + 1).ToString(),
                indFinal = ((int)enum_ClienteCNPJ_CPJ.SIM).ToString(),
                indPres = ((int)enum_IndPres.OperacaoPresencial).ToString()
            };

            nfe.Identificacao.tpNF = t008.NotasFiscais_Movimentos.IsEntrada ? ((int)enum_FaturamentoTipoNf.Entrada).ToString() : ((int)enum_FaturamentoTipoNf.Saida).ToString();

            // The exit/entry time is written only for model "55" when the movement asks for it. It
            // is the request time, raised to the emission time when it is earlier: a request at
            // 10:00 and an emission at 10:05 give 10:05.
            if (t008.T008_Modelo == "55" && t008.NotasFiscais_Movimentos.IsImprimirDataHoraSaida)
            {
                string dtSaida = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss");
                nfe.Identificacao.dhSaiEnt = ((Convert.ToDateTime(dtSaida) < Convert.ToDateTime(dataEmissao) ? dataEmissao : dtSaida) + GetTimeZone(t008.T008_Modelo, municipio.C002_UF));
            }

            // Always computed, but used only by the two contingency branches below.
            string dataContingencia = t008.T008_DataHora.Add(GetTimeAdjustSrv(t008.T008_Modelo)).ToString("yyyy-MM-ddTHH:mm:ss") + GetTimeZone(t008.T008_Modelo, municipio.C002_UF);

            // Model "55" switches to SCAN when the company's state has contingency active or the
            // series is marked IsScan. Model "65" uses the offline type only when the request is
            // flagged offline. Every other case is normal emission without xJust or dhCont.
            if (t008.T008_Modelo == "55" && (GetUfEmpresa.C005_ContigenciaNFAtivada || t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsScan))
            {
                nfe.Identificacao.tpEmis = ((int)enum_TipoEmissao.ScanNormal_SCAN).ToString();
                nfe.Identificacao.xJust = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                nfe.Identificacao.dhCont = dataContingencia;
            }
            else if (t008.T008_Modelo == "65" && t008.T008_IsContingenciaOffLine)
            {
                nfe.Identificacao.tpEmis = ((int)enum_TipoEmissao.OffLine_Nfce).ToString();
                nfe.Identificacao.xJust = "Indisponibilidade de conexao com o servico na SEFAZ de origem.";
                nfe.Identificacao.dhCont = dataContingencia;
            }
            else
                nfe.Identificacao.tpEmis = ((int)enum_TipoEmissao.Normal).ToString();



            // A CFOP starting with 5 means internal and one starting with 6 means interstate.
            // Otherwise, no recipient means internal, and a recipient gives internal when its UF
            // equals the company UF or IsEntregaLocal is set. For example, CFOP 1102 with a
            // recipient in another UF and IsEntregaLocal false gives interstate.
            if (t008.NotasFiscais_Movimentos.S010_CFOP.S010_ID.StartsWith("5"))
                nfe.Identificacao.idDest = ((int)enum_DestinoOperacao.OperacaoInterna).ToString();
            else if (t008.NotasFiscais_Movimentos.S010_CFOP.S010_ID.StartsWith("6"))
                nfe.Identificacao.idDest = ((int)enum_DestinoOperacao.OperacaoInterestadual).ToString();
            else
                nfe.Identificacao.idDest = dest == null ? ((int)enum_DestinoOperacao.OperacaoInterna).ToString() : dest.UF == emp.UF | IsEntregaLocal ?
                    ((int)enum_DestinoOperacao.OperacaoInterna).ToString() : ((int)enum_DestinoOperacao.OperacaoInterestadual).ToString();
        }


        /// <summary>
		/// Informações do Emitente
		/// </summary>
		private void Emitente(NFe_A nfe, Empresa emp, C002_Municipios municipio)
        {
            // The issuer group comes entirely from the company record. Trade name, legal name,
            // street and complement go through FormatText(60, false), and an empty complement is
            // left null. The country code and name are fixed, while CNPJ, CEP, phone, number and
            // IE only have illegal characters removed.
            nfe.Emitente = new NFe_C
            {
                CNPJ = emp.CNPJ.RemoveIlegalChars(),
                xFant = emp.Fantasia?.FormatText(60, false),
                xNome = emp.RazaoSocial?.FormatText(60, false),
                Endereco = new NFe_C05
                {
                    CEP = emp.CEP.RemoveIlegalChars(),
                    cMun = municipio.C002_GeoCodigo,
                    cPais = "1058",
                    fone = emp.NumeroTelefone.RemoveIlegalChars(),
                    nro = emp.Numero.RemoveIlegalChars(),
                    xCpl = (string.IsNullOrEmpty(emp.Complemento) ? null : emp.Complemento.RemoveIlegalChars()?.FormatText(60, false)),
                    UF = emp.UF,
                    xBairro = emp.Bairro.RemoveIlegalChars(),
                    xLgr = emp.Endereco.RemoveIlegalChars()?.FormatText(60, false),
                    xMun = emp.Cidade.RemoveIlegalChars(),
                    xPais = "BRASIL"
                },
                CRT = emp.CRT,
                IE = emp.InscricaoEstadual.RemoveIlegalChars()
            };
        }


    }
}
