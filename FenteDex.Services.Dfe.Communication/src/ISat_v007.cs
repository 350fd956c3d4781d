/*
 * Builds the XML of a CF-e-SAT sale (data-entry layout 0.07) or of its cancellation from a fiscal
 * request, and returns fixed sample XML for tests. MakeXml picks a builder by event type. For a
 * sale it reloads the company, the sale movement and the client from the shared DbContext, fills
 * one Sat_A through Identificacao, Emitente, Destinatario, Produtos and FormasPgto, stores it on
 * parameters.Sat_Fiscal.Sat_Envio and serializes it. A cancellation fills a CancSat_A with
 * identification and the key being cancelled, stored on Sat_Canc. UpdateXml only handles a sale
 * and returns the XML already held on the parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using static FenteDex.Framework.CommonsBase.BaseController;
using FenteDex.Framework.Model;
using FenteDex.Framework.Infra;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Every query and reload in the class goes through the one ContextModel given to the
    /// constructor. Doc always reports Documento.SAT.
    /// </summary>
    public class ISat_v007 : ServiceController, IDocumento
    {
        /// <summary>
        /// Written into versaoDadosEnt of every sale built by MakeXml_Envia.
        /// </summary>
        private const string CONST_Versao = "0.07";
        private const string CONST_Modelo = "59";

        /// <summary>
        /// The setter is public, so the context can be replaced after construction; later calls
        /// then read from the new one.
        /// </summary>
        public ContextModel DbContext { get; set; }

        public Documento Doc => Documento.SAT;

        public ISat_v007(ContextModel dbContext)
        {
            DbContext = dbContext;
        }

        /// <summary>
        /// Cancelamento and Eventos both go to MakeXml_Evento, so any generic event produces the
        /// cancellation layout. Envio_ConsultaRecibo returns an empty string, and any other type
        /// throws NotImplementedException.
        /// </summary>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return MakeXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
                    return MakeXml_EnviaConsultaRecibo(parameters);
                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                    return MakeXml_Evento(parameters);
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary>
        /// Only Envio is handled. Every other listed type, and any value not listed, falls through
        /// to the NotImplementedException.
        /// </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.Eventos:
                case TipoEvento.Cancelamento:
                case TipoEvento.Inutilizacao:
                case TipoEvento.ConsultaCadastro:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                case TipoEvento.ConsultaCsc:
                case TipoEvento.ConsultaSitDFe:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        /// <summary>
        /// Returns the constant strings below, with no database or parameter access. Cancelamento
        /// and Eventos share one sample, and every other type throws.
        /// </summary>
        public string MakeXmlTeste(TipoEvento eTipo)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return MakeXmlTeste_Envia();
                case TipoEvento.Cancelamento:
                case TipoEvento.Eventos:
                    return MakeXmlTeste_Cancelamento();
                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.Inutilizacao:
                case TipoEvento.ConsultaCadastro:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                case TipoEvento.ConsultaCsc:
                case TipoEvento.ConsultaSitDFe:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        //private

        #region MakeXml Enviar

        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            // content is overwritten by the serializer result before it is returned.
            var content = string.Empty;
            var sat = new Sat_A();

            // First throws InvalidOperationException when the Empresa set is empty. Reload
            // overwrites the tracked entity with the current database values, so changes saved
            // through other contexts are seen.
            var emp = DbContext.Empresa.First();
            if (emp != null) DbContext.Entry(emp).Reload();

            // Reloading the movement refreshes Codigo_Cliente before the client lookup below and
            // the item list used by Identificacao and FormasPgto.
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();
            // nfCli is null when no client row matches. Destinatario then writes only the generic
            // consumer name.
            var nfCli = DbContext.NotasFiscais_Clientes.FirstOrDefault(e => e.Codigo == parameters.T008.NotasFiscais_Movimentos.Codigo_Cliente);
            if (nfCli != null) DbContext.Entry(nfCli).Reload();

            // Each helper fills its own part of sat, in this order. Produtos receives the Simples
            // Nacional ICMS credit rate: zero or less makes it choose ICMS groups by CST, and a
            // positive rate makes it choose them by CSOSN.
            Identificacao(sat, parameters.T008, parameters.Sat_Fiscal.Equipamento.SignAC);
            Emitente(sat, emp);
            Destinatario(sat, parameters.T008, nfCli);
            Produtos(sat, parameters.T008, GetAliquotIcmsSn());

            FormasPgto(sat, parameters.T008);

            // The root object is kept on Sat_Fiscal, so the caller holds both the object graph and
            // the XML that is returned.
            parameters.Sat_Fiscal.Sat_Envio = new Sat_Root_Envio { Sat = sat };

            content = parameters.Sat_Fiscal.Sat_Envio.DoSerializer(string.Empty);

            return content;
        }

        /// <summary>
        /// Receipt queries produce no XML here, and the result is always an empty string.
        /// </summary>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            return string.Empty;
        }

        /// <summary>
        /// When Config_Dfe_Ambiente is 1, the software-house sign is the SignAC passed in from the
        /// SAT equipment. Any other value uses fixed software-house constants for both the CNPJ and
        /// the sign.
        /// </summary>
        private void Identificacao(Sat_A sat, T008_Nfe_Solicitacoes t008, string sign)
        {
            //Testes de amostra com homologado da Secretaria da Fazenda de SP
            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
                sat.Identificacao = new Sat_B() { CNPJ_SoftwareHouse = "00.000.000/0001-91".ToOnlyNumbers(), Sign_SoftwareHouse = sign };
            else
                sat.Identificacao = new Sat_B() { CNPJ_SoftwareHouse = "16716114000172", Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT" };

            // Only the sale layout sets versaoDadosEnt. The cancellation identification does not.
            sat.versaoDadosEnt = CONST_Versao;

            // Finds the first item with a non-zero Codigo_Venda and keeps it. When every item is
            // zero, or there are no items, idVenda stays 0.
            var idVenda = 0;
            foreach (var nfItem in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (nfItem.Codigo_Venda != 0)
                {
                    idVenda = nfItem.Codigo_Venda;
                    break;
                }
            }
            var objMov = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == idVenda);
            // The cashier number is always "000", whatever sale was found above.
            sat.Identificacao.NumeroCaixa = "000";
        }

        /// <summary>
        /// With Config_Dfe_Ambiente 1 the emitter comes from the company record. Otherwise a fixed
        /// CNPJ and IE are used and IM is left unset. IndRatISSQN is "N" in both branches.
        /// </summary>
        private void Emitente(Sat_A sat, Empresa emp)
        {
            var emit = new Sat_C();
            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                emit.CNPJ = emp.CNPJ.RemoveIlegalChars();
                emit.IE = emp.InscricaoEstadual.RemoveIlegalChars();
                // Only dots and hyphens are stripped from IM. CNPJ and IE go through
                // RemoveIlegalChars instead.
                emit.IM = emp.InscricaoMunicipal.Replace(".", "").Replace("-", "");
                emit.IndRatISSQN = "N";
            }
            else
            {
                emit.CNPJ = "45170289000125";
                emit.IE = "688023460111";
                emit.IndRatISSQN = "N";
            }

            sat.Emitente = emit;
        }

        private void Destinatario(Sat_A sat, T008_Nfe_Solicitacoes t008, NotasFiscais_Clientes nfCli)
        {
            var content = string.Empty;
            var aux = string.Empty;

            if (nfCli != null)
            {
                var dest = new Sat_E();

                // The CPF/CNPJ text decides which document field is filled and the other is set to
                // null. Nenhum leaves both null, and any enum value outside the three cases throws
                // ArgumentOutOfRangeException.
                var idDocType = nfCli.CPF_CNPJ.GetIdentificationDocType();
                var doc = string.Empty;

                switch (idDocType)
                {
                    case Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.Nenhum:
                        dest.CNPJ = null;
                        dest.CPF = null;
                        break;
                    case Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CPF:
                        dest.CPF = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        dest.CNPJ = null;
                        break;
                    case Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.CNPJ:
                        dest.CNPJ = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        dest.CPF = null;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // A client with an empty or null RazaoSocial is written with the same name as a
                // sale with no client.
                dest.Nome = string.IsNullOrEmpty(nfCli.RazaoSocial) ? "Venda Consumidor" : nfCli.RazaoSocial;
                sat.Destinatario = dest;

                // The delivery group is added only when the client has a street. Street and
                // complement go through FormatText with width 60, left alignment and space fill.
                // Number, district and city are only stripped of illegal characters, and UF is
                // copied as is.
                if (!string.IsNullOrEmpty(nfCli.Endereco))
                {
                    var entrega = new Sat_G();
                    entrega.XLgr = nfCli.Endereco.RemoveIlegalChars().FormatText(60, false, Framework.InfraStandard.Commons.Enumerators.enum_Alignment.Left, ' ');
                    entrega.Nro = nfCli.Numero.RemoveIlegalChars();
                    entrega.XCpl = nfCli.Complemento.RemoveIlegalChars().FormatText(60, false, Framework.InfraStandard.Commons.Enumerators.enum_Alignment.Left, ' ');
                    entrega.XBairro = nfCli.Bairro.RemoveIlegalChars();
                    entrega.XMun = nfCli.Municipio.RemoveIlegalChars();
                    entrega.UF = nfCli.UF;
                    sat.Entrega = entrega;
                }
            }
            else
                sat.Destinatario = new Sat_E { Nome = "Venda Consumidor" };
        }

        /// <summary>
        /// Adds one det entry per product row of the request, numbered from 1. It attaches ICMS,
        /// PIS and COFINS groups chosen by tax codes and leaves the totals group empty.
        /// </summary>
        private void Produtos(Sat_A sat, T008_Nfe_Solicitacoes t008, decimal pCredSn)
        {
            var produtos = new List<Sat_H>();
            // Products are loaded by the request id T008_IDNF. Their order sets the item numbers.
            var itens = GetProducts(DbContext, t008.T008_IDNF);

            //Se o documento fiscal for: 59 – CF-e-SAT, 
            //o “Valor aproximado dos tributos do item” é o somatório dos tributos totais incidentes no item. Poderá ser informado o “Valor aproximado dos tributos do item” do Campo 17 da NF-e/NFC-e.
            foreach (var item in itens)
            {
                // The approximate tax value comes straight from the item's vTotTrib.
                var impostoProd = new Sat_M { ValorTributos = item.vTotTrib.FormatValue() };

                var vDesc = string.Empty;
                var vOutro = string.Empty;
                // This reduces to produtos.Count + 1, because the item is added later in the loop.
                // With 3 products, the second pass has produtos.Count 1, so 3 - (3 - 2) = 2 and
                // nItem is "2".
                var nItem = (itens.Count - (itens.Count - (produtos.Count + 1))).ToString();

                // vOutro and vDesc stay string.Empty when the source is null and become null when
                // the value is 0.005 or less. For example, 0.004 is dropped and 0.12 is formatted.
                if (item.vOutro != null)
                    vOutro = item.vOutro > 0.005 ? ((double)item.vOutro).FormatValue() : null;

                if (item.VDesc != null)
                    vDesc = item.VDesc > 0.005 ? ((double)item.VDesc).FormatValue() : null;

                // A CFOP missing from S010_CFOP aborts the whole sale XML. The message carries the
                // CFOP and the 1-based item number.
                if (DbContext.S010_CFOP.FirstOrDefault(c => c.S010_ID == item.Cfop) == null)
                    throw new InvalidOperationException($"Código C.F.O.P. ({item.Cfop}) para o item {nItem} não encontrado na base de dados.");

                // Formatted with three decimals, and the last character is cut off when assigned
                // below. If FormatValue(3) yields "4.490", vUnCom becomes "4.49".
                var vUnCom = item.ValorUnitario.FormatValue(3);

                // An empty or null EAN is sent as null. NCM, uCom and indRegra are copied without
                // cleaning.
                var prod = new Sat_I
                {
                    cProd = item.CProd,
                    cEAN = string.IsNullOrEmpty(item.CEan) ? null : item.CEan,
                    xProd = item.XProd.RemoveIlegalChars(),
                    NCM = item.Ncm,
                    CFOP = item.Cfop.RemoveIlegalChars(),
                    uCom = item.UCom,
                    qCom = ((double)item.QCom).FormatQtd(),
                    vUnCom = vUnCom.Substring(0, vUnCom.Length - 1),
                    indRegra = item.indRegra,
                    vDesc = vDesc,
                    vOutro = vOutro
                };

                // obsFiscoDet is created only when there is an ANP code or a CEST. It gets one
                // entry for each code that is present, ANP first.
                if (!string.IsNullOrEmpty(item.IdAnp) || !string.IsNullOrEmpty(item.Cest))
                {
                    prod.obsFiscoDet = new List<Sat_I17>();
                    if (!string.IsNullOrEmpty(item.IdAnp))
                    {
                        prod.obsFiscoDet.Add(new Sat_I17()
                        {
                            xCampoDet = "Cod. Produto ANP",
                            xTextoDet = item.IdAnp
                        });
                    }
                    if (!string.IsNullOrEmpty(item.Cest))
                    {
                        prod.obsFiscoDet.Add(new Sat_I17()
                        {
                            xCampoDet = "Cod. CEST",
                            xTextoDet = item.Cest
                        });
                    }
                }

                // The item is added before its tax groups are filled. impostoProd is the same
                // object assigned ICMS, PIS and COFINS below, so those groups still end up in the
                // added item.
                produtos.Add(new Sat_H { nItem = nItem, Produto = prod, Imposto = impostoProd });

                var icms = new Sat_N();

                if (pCredSn <= 0.00M)
                {
                    // CST 00, 20 and 90 give an ICMS00 group with the item rate, and 40, 41, 50
                    // and 60 give ICMS40 without a rate. 10, 30, 51, 70 and any code not listed
                    // leave icms with no group.
                    switch (item.CST_ICMS)
                    {
                        //Tributada Integralmente
                        case "00":
                        case "20":
                        case "90":
                            icms.ICMS00 = new Sat_N02 { Origem = ((int)item.OrigemDaCompra).ToString(), CST = item.CST_ICMS, pICMS = ((double)item.AL_Icms).FormatValue() };
                            break;

                        //Isenta, Não Tributada e Suspensa
                        case "40":
                        case "41":
                        case "50":
                        case "60":
                            icms.ICMS40 = new Sat_N03 { Origem = ((int)item.OrigemDaCompra).ToString(), CST = item.CST_ICMS };
                            break;

                        //Tributada com Redução de Base de Cálculo - NÃO PREVISTO PELA LEI NO ART.15 DO LIVRO II DO RICMS-SP/2000
                        case "10":
                        //Com redução de base de cálculo
                        case "30":
                        //Tributada com cobrança do ICMS por substituição tributária - NÃO PREVISTO PELA LEI NO ART.15 DO LIVRO II DO RICMS-SP/2000
                        case "51":
                        //Tributada com cobrança do ICMS por substituição tributária
                        case "70":
                            //NÃO tributada por terem ICMS 00/20/60 e agora calcularão a tributação resumida
                            break;
                    }
                }
                else
                {
                    //Crédito de ICMS das empr. do Simples Nacional... Lei 123
                    switch (GetConvertCstToCson(item.CST_ICMS))
                    {
                        //Tributada com permissão de crédito
                        case "101":
                        case "103":
                        case "201":
                        //Não tributada
                        case "400":
                            // These CSOSN codes, and any code the conversion returns that is not
                            // listed, leave icms with no group.
                            break;

                        //Tributada sem permissão de crédito
                        case "102":

                        //Imune
                        case "300":

                        //Isenta
                        case "500":
                            // The converted code is written as CSOSN, so 102, 300 and 500 each
                            // keep their own value inside the ICMSSN102 group.
                            icms.ICMSSN102 = new Sat_N04 { Origem = ((int)item.OrigemDaCompra).ToString(), CSOSN = GetConvertCstToCson(item.CST_ICMS) };
                            break;

                        //Outros
                        case "900":
                            // Only CSOSN 900 carries the ICMS rate in the Simples Nacional branch.
                            icms.ICMSSN900 = new Sat_N05 { Origem = ((int)item.OrigemDaCompra).ToString(), CSOSN = GetConvertCstToCson(item.CST_ICMS), pICMS = ((double)item.AL_Icms).FormatValue() };
                            break;
                    }
                }

                // icms is attached even when neither switch filled a group.
                impostoProd.ICMS = icms;

                var pis = new Sat_Q();
                // The group depends on CstPis. 01 and 02 send the rate and base. 03 sends quantity
                // and a value in reais. 04 and 06 to 09 are non-taxed, 49 is Simples Nacional and
                // 99 is other. Codes not listed, such as 05, leave pis with no group.
                switch (item.CstPis)
                {
                    //Aliquota normal
                    case "01":
                    case "02":
                        pis.PISAliq = new Sat_Q02 { CST = item.CstPis, pPIS = ((double)item.AlPis).FormatValue(), vBC = ((decimal)item.BcPis).FormatValue() };
                        break;

                    //Aliquota em reais
                    case "03":
                        // vAliqProd is AlPis read as a percentage of VProd. AlPis 1.65 on VProd
                        // 200.00 gives 0.0165 × 200 = 3.30. The quantity base is QCom.
                        pis.PISQtde = new Sat_Q03 { CST = item.CstPis, qBCProd = ((double)item.QCom).FormatQtd(), vAliqProd = ((((double)item.AlPis) / 100) * ((double)item.VProd)).FormatValue() };
                        break;

                    //Não tributado
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        pis.PISNT = new Sat_Q04 { CST = item.CstPis };
                        break;

                    case "49":
                        pis.PISSN = new Sat_Q05 { CST = item.CstPis };
                        break;

                    //Outros
                    case "99":
                        pis.PISOutr = new Sat_Q06 { CST = item.CstPis, pPIS = ((double)item.AlPis).FormatValue(), vBC = ((decimal)item.BcPis).FormatValue() };
                        break;
                    default:
                        break;
                }
                impostoProd.PIS = pis;

                var cofins = new Sat_S();
                // The COFINS group type is chosen by the item's PIS code, while the CST written
                // inside the group comes from CstCofins. When the two codes differ, the group
                // follows the PIS code.
                switch (item.CstPis)
                {
                    //Aliquota Normal
                    case "01":
                    case "02":
                        cofins.COFINSAliq = new Sat_S02 { CST = item.CstCofins, pCOFINS = ((double)item.AlCofins).FormatValue(), vBC = ((decimal)item.BcCofins).FormatValue() };
                        break;

                    //Aliquota em reais
                    case "03":
                        // Same formula as PIS with AlCofins. AlCofins 7.6 on VProd 100.00 gives
                        // 7.60.
                        cofins.COFINSQtde = new Sat_S03 { CST = item.CstCofins, qBCProd = ((double)item.QCom).FormatQtd(), vAliqProd = ((((double)item.AlCofins) / 100) * ((double)item.VProd)).FormatValue() };
                        break;

                    //Não Tributada
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        cofins.COFINSNT = new Sat_S04 { CST = item.CstCofins };
                        break;

                    case "49":
                        cofins.COFINSSN = new Sat_S05 { CST = item.CstCofins };
                        break;
                    //Outros
                    case "99":
                        cofins.COFINSOutr = new Sat_S06 { CST = item.CstCofins, pCOFINS = ((double)item.AlCofins).FormatValue(), vBC = ((decimal)item.BcCofins).FormatValue() };
                        break;
                    default:
                        break;
                }

                impostoProd.COFINS = cofins;
            }
            // Total is an empty Sat_W. No item values are summed here.
            sat.Produtos = produtos;
            sat.Total = new Sat_W();

        }

        /// <summary>
        /// Fills infCpl from the movement's DadosAdicionais after RemoveIlegalCharsDFe.
        /// MakeXml_Envia does not call it.
        /// </summary>
        private void InformacoesAdicionais(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            var infAdic = new Sat_Z { infCpl = t008.NotasFiscais_Movimentos.DadosAdicionais.RemoveIlegalCharsDFe() };
            sat.InfAdicional = infAdic;
        }

        /// <summary>
        /// Builds one MP entry per distinct pair of sale id and payment-form name. The amount is
        /// the sum of that pair's rows, and the cMP code is read from the form name or, for cards,
        /// from the card records.
        /// </summary>
        private void FormasPgto(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            sat.Pagto = new Sat_WA();

            // Takes every item's sale code, including zeros and repeats. The query below runs
            // against this sequence.
            var idsVenda = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(e => e.Codigo_Venda);

            // Grouping by sale and form name merges repeated rows. Two "Dinheiro" rows of 10.00
            // and 5.00 on one sale become a single entry of 15.00. Percentual is summed but not
            // used afterwards.
            var formasPgto = (from fp in DbContext.T011_ImagemDosMeiosDePagtoUtilizados
                              where idsVenda.Contains((int)fp.IDVenda.Value)
                              group fp by new { fp.IDVenda, fp.T011_FormaDePagto } into g
                              select new { g.Key.IDVenda, FormaDePagto = g.Key.T011_FormaDePagto, Percentual = g.Sum(p => p.T011_Percentual), Valor = g.Sum(p => p.T011_Valor) }).ToList();

            sat.Pagto.MP = new List<Sat_WA02>();
            // When no payment row matches, a single MP with code 99 and a zero amount is written,
            // so the list is never empty.
            if (formasPgto.Any())
            {
                foreach (var item in formasPgto)
                {
                    var itemPagto = new Sat_WA02();

                    // This check is case-sensitive on the original name. The other forms are
                    // matched on the lower-cased name.
                    if (item.FormaDePagto.Contains("Cartão"))
                    {
                        var movCartao = DbContext.Movimentacoes_em_Cartoes_de_Credito.Where(cc => cc.Código_Venda == item.IDVenda).ToList();
                        // With several card movements on one sale, each pass overwrites cMP, so
                        // the last card decides between credit "03" and debit "04"; without any,
                        // cMP is 99.
                        itemPagto.cMP = "99";
                        foreach (var m in movCartao)
                        {
                            // Joins the card with its supplier and looks only at the first row. A
                            // missing card row, or a card with an empty S051_ID, throws and stops
                            // the whole XML.
                            var info = (from cc in DbContext.Cartoes_de_Credito
                                        join f in DbContext.Fornecedores on cc.IDFornecedor equals f.Codigo
                                        where cc.Codigo == m.Cartão
                                        select new { CGC = f.CGC, IsCartaoDeDebito = cc.IsCartaoDeDebito, S051_ID = cc.S051_ID }).ToList();

                            if (info.Any())
                            {
                                if (string.IsNullOrEmpty(info.First().S051_ID))
                                    throw new Exception("Código da Bandeira da operadora de cartão de crédito e/ou débito não informado.");
                                else
                                    itemPagto.cMP = !info.First().IsCartaoDeDebito ? "03" : "04";
                            }
                            else
                                throw new Exception($"Informações do cartão não encontradas. Id de Venda: {item.IDVenda} Id Cartão: {m.Cartão}");
                        }
                        // The amount is the grouped total for the form, whatever cards were found.
                        itemPagto.vMP = item.Valor.FormatValue();
                    }
                    else
                    {
                        // The first match wins, so order matters. A name containing both "cheque"
                        // and "crédito" gets "02". A name matching none of these words gets "99".
                        if (item.FormaDePagto.ToLower().Contains("dinheiro"))
                            itemPagto.cMP = "01";
                        else if (item.FormaDePagto.ToLower().Contains("cheque"))
                            itemPagto.cMP = "02";
                        else if (item.FormaDePagto.ToLower().Contains("crédito"))
                            itemPagto.cMP = "05";
                        else if (item.FormaDePagto.ToLower().Contains("alimentação"))
                            itemPagto.cMP = "10";
                        else if (item.FormaDePagto.ToLower().Contains("refeição"))
                            itemPagto.cMP = "11";
                        else if (item.FormaDePagto.ToLower().Contains("presente"))
                            itemPagto.cMP = "12";
                        else if (item.FormaDePagto.ToLower().Contains("combustível"))
                            itemPagto.cMP = "13";
                        else
                            itemPagto.cMP = "99";

                        itemPagto.vMP = item.Valor.FormatValue();
                    }
                    sat.Pagto.MP.Add(itemPagto);
                }
            }
            else
                sat.Pagto.MP.Add(new Sat_WA02
                {
                    cMP = "99",
                    vMP = 0.00.FormatValue()
                });
        }
        #endregion

        #region MakeXml Cancelar

        /// <summary>
        /// Reloads the movement so its items are current for the sale lookup in Identificacao_Canc.
        /// Emitter, recipient and total are left as empty objects.
        /// </summary>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            var canc = new CancSat_A();

            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            //Identificacao
            Identificacao_Canc(canc, parameters.T008, parameters.Sat_Fiscal.Equipamento.SignAC);

            canc.Emitente = new CancSat_C();
            canc.Destinatario = new CancSat_E();
            canc.Total = new CancSat_W();

            // As with a sale, the root is kept on Sat_Fiscal and its serialized form is returned.
            parameters.Sat_Fiscal.Sat_Canc = new Sat_Root_Cancelamento { Sat = canc };

            return parameters.Sat_Fiscal.Sat_Canc.DoSerializer(string.Empty);
        }

        /// <summary>
        /// Chooses the software-house CNPJ and sign the same way as the sale identification, based
        /// on Config_Dfe_Ambiente. It also sets the key of the document being cancelled.
        /// </summary>
        private void Identificacao_Canc(CancSat_A sat, T008_Nfe_Solicitacoes t008, string sign)
        {
            //Segundo a RF: aquele que produz a solução aplicativo que faz uso da interface SAT para emissão de CF-e-SAT.
            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
                sat.Identificacao = new CancSat_B() { CNPJ_SoftwareHouse = "00.000.000/0001-91".ToOnlyNumbers(), Sign_SoftwareHouse = sign };
            else
                sat.Identificacao = new CancSat_B() { CNPJ_SoftwareHouse = "16716114000172", Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT" };

            // The stored access key gets the "CFe" prefix, the same prefix the sample Id
            // attributes use. An empty key gives just "CFe".
            sat.chCanc = "CFe" + t008.T008_ChaveAcesso;

            // Same search as in Identificacao: the first non-zero Codigo_Venda, or 0 when there is
            // none.
            var idVenda = 0;
            foreach (var nfItem in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (nfItem.Codigo_Venda != 0)
                {
                    idVenda = nfItem.Codigo_Venda;
                    break;
                }
            }
            var objMov = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == idVenda);
            // Fixed at "000", as in the sale identification.
            sat.Identificacao.NumeroCaixa = "000";
        }

        #endregion

        #region UpdateXml Enviar
        /// <summary>
        /// Returns the XML already held on NFeNFCe_Fiscal.Envio unchanged, without rebuilding it.
        /// </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            return parameters.NFeNFCe_Fiscal.Envio.Xml;
        }
        #endregion

        #region XML de Teste
        /// <summary>
        /// Fixed signed sale document returned by MakeXmlTeste for Envio. It does not read
        /// parameters or the database.
        /// </summary>
        private string MakeXmlTeste_Envia()
        {
            return "<?xml version=\"1.0\"?><CFe><infCFe Id=\"CFe35161261099008000141599000026310003024947916\" versao=\"0.07\" versaoDadosEnt=\"0.07\" versaoSB=\"010300\"><ide><cUF>35</cUF><cNF>494791</cNF><mod>59</mod><nserieSAT>900002631</nserieSAT><nCFe>000302</nCFe><dEmi>20161220</dEmi><hEmi>095111</hEmi><cDV>6</cDV><tpAmb>2</tpAmb><CNPJ>08427847000169</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>EKP6q5FOMSxPfTr4yf2LHBw4UTp6vsFsJ6cM3c6Lc0AjLExZ63tERLucVgp5Ao69fzmS103/PiTyw2XdweVebq1hfLiK7vbPRqgVWJySxjcLUCzMJacVlPCJyOwTxDL34tyvbW6Vr+c2+jBB3HsqO3zxW9ZsrzBWhhkxx9zWgFC6CSf5wOZe88+cTU+JVpWN6pPUEKIoeO3Z0/1+WZz1ESoU+kGfpVu+z45j70AZu0bIRjFT6bqs65BUDtUKRtMsq72vocnSD9yQgYHwNpZglCGkREyF2qQu18oqN0RQvi9L8DBSFhxf8QW2RC13XpqfmLWwFXc8sjp1VjjgDH6CYQ==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>61099008000141</CNPJ><xNome>DIMAS DE MELO PIMENTA SISTEMAS DE PONTO E ACESSO LTDA</xNome><xFant>DIMEP Teste para quebrar linha</xFant><enderEmit><xLgr>AVENIDA MOFARREJ</xLgr><nro>840</nro><xCpl>908</xCpl><xBairro>VL. LEOPOLDINA</xBairro><xMun>SAO PAULO</xMun><CEP>05311000</CEP></enderEmit><IE>111111111111</IE><IM>12345</IM><cRegTrib>3</cRegTrib><cRegTribISSQN>3</cRegTribISSQN><indRatISSQN>N</indRatISSQN></emit><dest><CPF>01234567890</CPF><xNome>Cliente Exemplo</xNome></dest><entrega><xLgr>Sao Sebastiao</xLgr><nro>840</nro><xCpl>Ao lado otica</xCpl><xBairro>Centro</xBairro><xMun>Rio Verde</xMun><UF>GO</UF></entrega><det nItem=\"1\"><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Etanol Hidratado C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>0.5000</qCom><vUnCom>4.00</vUnCom><vDesc>0.12</vDesc><vOutro>0.12</vOutro><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.39</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><det nItem=\"2\"><prod><cProd>00000000000116</cProd><cEAN>9990000001163</cEAN><xProd>Gasolina C - Comum</xProd><CFOP>5405</CFOP><uCom>LT</uCom><qCom>1.0000</qCom><vUnCom>2.00</vUnCom><vProd>2.00</vProd><indRegra>A</indRegra><vItem>2.00</vItem></prod><imposto><vItem12741>0.59</vItem12741><ICMS><ICMSSN102><Orig>0</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>4.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>4.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>5.00</vMP></MP><vTroco>1.00</vTroco></pgto><infAdic><infCpl>Teste para checagem de Inf Adicional em geral</infCpl></infAdic></infCFe><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/><SignatureMethod Algorithm=\"http://www.w3.org/2001/04/xmldsig-more#rsa-sha256\"/><Reference URI=\"#CFe35161261099008000141599000026310003024947916\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2001/04/xmlenc#sha256\"/><DigestValue>3sW0ay6BB4wbJUVnp9B1SQpqCka+ga8gwxHy/ViCXuw=</DigestValue></Reference></SignedInfo><SignatureValue>G9hWhCmhaFn4FYNU+ukYm4a8OfvFR5fZz9CYGj0XN5ayr43p2ugho7oCY1ySlwhrl0dTfnvQrE6S1IvD/W7LcS8PSnCx4G7X4wzZpTQojDAwbAZBBHjEe4Xhj7gIHRKhHvwiHwBsuBF64zZgUCcs91SgVJNFc1pfor/RP37pfwfFNQtobhvvFak99J0aPsHsmYoPeQBH2HzrmGfqLvZvpZQX7xJlpgU/D/wPxWpSTjHUOr2UegT0LYMPudpUQ96rBLgByvwx2rkJ+fmXz94T9WNPQxRyhJduDjChCFkwqFZ+3Ik4+s3LiQDVM/MonHvXB9BPIYRJOjiN3C6Nc3WMSA==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIG7zCCBNegAwIBAgIQPYgMyeNxYCOCHVsMXFBvODANBgkqhkiG9w0BAQsFADBnMQswCQYDVQQGEwJCUjE1MDMGA1UEChMsU2VjcmV0YXJpYSBkYSBGYXplbmRhIGRvIEVzdGFkbyBkZSBTYW8gUGF1bG8xITAfBgNVBAMTGEFDIFNBVCBkZSBUZXN0ZSBTRUZBWiBTUDAeFw0xNTA0MjkwMDAwMDBaFw0yMDA0MjYyMzU5NTlaMIHsMQswCQYDVQQGEwJCUjESMBAGA1UECBMJU2FvIFBhdWxvMREwDwYDVQQKFAhTRUZBWi1TUDEPMA0GA1UECxQGQUMtU0FUMSgwJgYDVQQLFB9BdXRlbnRpY2FkbyBwb3IgQVIgU0VGQVogU1AgU0FUMRwwGgYDVQQLFBMxNDMwMzM3MzM1MTQ3NTExNjUxMRIwEAYDVQQFEwk5MDAwMDI2MzExSTBHBgNVBAMTQERJTUFTIERFIE1FTE8gUElNRU5UQSBTSVNURU1BUyBERSBQT05UTyBFIEFDRVNTTyA6NjEwOTkwMDgwMDAxNDEwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCC9Suy7jPw4ahFJem/Sg4cOokkV7WYxRjxFLNJEnFb3n31kmhlqICAAYRTazeJuaR/qkuvc5MjyVmI5cMR+GWhvrOK7Dm4y8kpMyJ/Kqo8A887jUlqpUs4aJ+TwUnK0w8Hf7SUYofwteKPlfXsEHbpn3kJHVoUyNMnIu8nkqdlhnYXWwPBbn56Xc2aZgJS4IQFd/z/C4T01KC5f31jehZTc+ColHsvG6xgH9dEx9Bk9NVaPBMYBuNNOJOEOWw+Lh1cc8Jn1UOOOTDyiOy8vfzCVIeMRVncY1mKFtHy4DmIXg+1dYgYLaEYd3WQxtq1AXuPk9cDfZw3hXbBkp6lH7HHAgMBAAGjggIPMIICCzAkBgNVHREEHTAboBkGBWBMAQMDoBAEDjYxMDk5MDA4MDAwMTQxMAkGA1UdEwQCMAAwDgYDVR0PAQH/BAQDAgXgMB8GA1UdIwQYMBaAFI45QQBc8rgF2qhtmLkBRm1uY98CMGsGA1UdHwRkMGIwYKBeoFyGWmh0dHA6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2xjci9hY3NhdHNlZmF6c3AvYWNzYXRzZWZhenNwY3JsLmNybDB7BgNVHSAEdDByMHAGCSsGAQQBgewtAzBjMGEGCCsGAQUFBwIBFlVodHRwOi8vYWNzYXQuaW1wcmVuc2FvZmljaWFsLmNvbS5ici9yZXBvc2l0b3Jpby9kcGMvYWNzYXRzZWZhenNwL2RwY19hY3NhdHNlZmF6c3AucGRmMBMGA1UdJQQMMAoGCCsGAQUFBwMCMIGnBggrBgEFBQcBAQSBmjCBlzBfBggrBgEFBQcwAoZTaHR0cHM6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9hY3NhdC10ZXN0ZS5wN2MwNAYIKwYBBQUHMAGGKGh0dHA6Ly9vY3NwLXBpbG90LmltcHJlbnNhb2ZpY2lhbC5jb20uYnIwDQYJKoZIhvcNAQELBQADggIBAMPeBgVj5JdK7Zy0fzLVUXuJB5HLWXmziimAn7QOEzg/1Mjqi0+SV82g2mf7gbKNvEV9w5gKrTGw6rkTTYf5HpqPtb3KNxsCeKpAfkdupT8WkRM9FANfW0kPH2adHdcNOdEfEiSmOIjFVnTDfoIcb83LCGxqtaNGOlEzvkTSGpJjYOgP8GXXBdE/eTVbzflwqhBpAXzyYWN2bCZDqlFNAhib1vIe/cz8i6OHYrXk602qw4vnAcOpB0rlHtZCXIUiCZCanBjdn5PmSZVh88bzpJd3ltMd116YFAyShSJXCi8SqOLRVzQXkXvbL0iUqg6TO2gMCqRfin7prc/mCvTQCuuDq4EGljXW1FAy8rS732r4BKzJ7xWo5BGZKZp4jANo62cECSJhApwzQBnfiDWil353rtxGUweTP92dJGcGraiLHP7wuil+ucQSlZOpEmrmGMIZYWqdlh6ubBIAIMz+7Q5fxF5Wkr/hRAUiDpliiQZaBaXsKxVk4uxFKn7/86BB4GTqTQMW4XXzE6hG4PhwriPiG9cPYDt68hR2LK1vHZXzBc6P3QxGlh/rdiJMpzt6RY5luEciP1+LI8YCZVIvqY0YZwoCG3vVkDYwpNpHnlZVct2ugYBCd9cDgXRUD3kO0GU2P+xnaiAMfsLSo3JhfXzi5fU48KjmZRi6xGot+08s</X509Certificate></X509Data></KeyInfo></Signature></CFe>";
        }

        /// <summary>
        /// Fixed sample returned for Cancelamento and Eventos. It wraps both a sale CFe and its
        /// CFeCanc inside one infSat root.
        /// </summary>
        private string MakeXmlTeste_Cancelamento()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><infSat><CFe><infCFe Id=\"CFe35190645170289000125599000112150000266992727\" versao=\"0.07\" versaoDadosEnt=\"0.07\" versaoSB=\"010000\"><ide><cUF>35</cUF><cNF>699272</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000026</nCFe><dEmi>20190628</dEmi><hEmi>140255</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>cTac8lvRDvB8RNd83SSDBMYtPBJbsGVXEc9XKaM77azgHRTym0zOPxgqpNV/UCsRvdnKgnKvwRVXuMysc6r5pj6xA876TmhEWu9argZaj5gf1Alj9Z2JQHYpRS2jenvGtaygXCi3bPNdFAeudj3B5iZruuwSBOtbH8fwlPyudhZ3K2XBKtVwppq+ndAiZSeCyZ/WfOhnYBG14RRlIPd0VLSvs2gFh4oHKQzSt42wMEp+FRuFsIi4PdLmUqv0CqV61KsDi1rF/KcEDNPSRFA0W2yczDdYzjcbrLyP/2fKEShiLcW0yjx6cp27jIjccazZX38b7r9PkssIyE9fYSh6hw==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit><dest /><det nItem=\"1\"><prod><cProd>00000000000001</cProd><xProd>GASOLINA C COMUM</xProd><NCM>27101259</NCM><CFOP>5656</CFOP><uCom>LT</uCom><qCom>3.3400</qCom><vUnCom>4.490</vUnCom><vProd>15.00</vProd><indRegra>A</indRegra><vItem>15.00</vItem></prod><imposto><vItem12741>6.23</vItem12741><ICMS><ICMS40><Orig>0</Orig><CST>60</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>15.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>15.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>15.02</vMP></MP><vTroco>0.02</vTroco></pgto><infAdic /></infCFe></CFe><CFeCanc><infCFe versao=\"0.07\" Id=\"CFe35190645170289000125599000112150000279868272\" chCanc=\"CFe35190645170289000125599000112150000266992727\"><dEmi>20190628</dEmi><hEmi>140255</hEmi><ide><cUF>35</cUF><cNF>986827</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000027</nCFe><dEmi>20190628</dEmi><hEmi>140509</hEmi><cDV>2</cDV><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>B3YzBHAX81kqKKsPkVUJa7WKbjrJ0/JFKoUZbK9JbgbPsZU9pNpMkb5k2ECqunttpX7Lm1cwoHWpwYtVs7kBuoKfI0kecrcplcH2XVWPwD6i1+QiUnlGM6LOixXc5I/SXaC9FIW4yck1whWR7wB9ySNVdcRNjdtDlrYPClRiFADbTHdmWzk9PeRmRPpmDMSnYKpbXMdTc5nm1TaAmZnGhb0N34ErV/ZSLj9xVZTDXnm13IOBSxRWHX20PS+ldZh8J/rwsk7DBpo/s6+DbUxmN3uBJPJb7GPGZLy7JDp8zVlLmaGuR2miJFz6ZQ5ZQSfdIGk8cUQRjI6rwILzfMndEA==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE></emit><dest /><total><vCFe>15.00</vCFe></total><infAdic><obsFisco><xTexto>xTexto1</xTexto></obsFisco></infAdic></infCFe></CFeCanc></infSat>";
        }
        #endregion
    }
}
