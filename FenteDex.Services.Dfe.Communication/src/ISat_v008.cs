/*
 * Builds the XML for a SAT sale and for its cancellation from an invoice request (T008) and rows
 * reloaded from the database context. MakeXml picks a builder from the event type. For a sale,
 * MakeXml_Envia reloads the company, movement and customer, then fills one Sat_A through
 * Identificacao, Emitente, Destinatario, Produtos and FormasPgto, and serializes it. For
 * cancellation or events, MakeXml_Evento builds a CancSat_A with identification, the access key
 * and empty emitter, recipient and total sections. Both builders store their root object on
 * parameters.Sat_Fiscal before serializing, so callers can read the object model after the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Every builder method reads through the DbContext given to the constructor, so that context
    /// must be open for as long as the instance is used.
    /// </summary>
    public class ISat_v008 : ServiceController, IDocumento
    {
        #region Constants

        /// <summary>
        /// Written into versaoDadosEnt of every sale document built by Identificacao.
        /// </summary>
        private const string CONST_Versao = "0.08";
        private const string CONST_Modelo = "59";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Context for all lookups and Reload calls; the constructor assigns it, and the public
        /// setter lets callers replace it.
        /// </summary>
        public ContextModel DbContext { get; set; }
        /// <summary>
        /// Reports Documento.SAiDE as the document kind this implementation handles.
        /// </summary>
        public Documento Doc => Documento.SAiDE;

        #endregion Properties

        #region Construtor

        public ISat_v008(ContextModel dbContext)
        {
            DbContext = dbContext;
        }

        #endregion Construtor

        #region Public Methods

        /// <summary>
        /// Cancelamento and Eventos share one builder. Envio_ConsultaRecibo returns an empty
        /// string. Every other event type throws NotImplementedException.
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
        /// Only Envio is handled, and it builds nothing: it returns the XML text already held in
        /// parameters.NFeNFCe_Fiscal.Envio. Every other type throws NotImplementedException.
        /// </summary>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
                case TipoEvento.Cancelamento:
                case TipoEvento.Inutilizacao:
                case TipoEvento.Eventos:
                case TipoEvento.ConsultaCadastro:
                case TipoEvento.ConsultaDestinadas:
                case TipoEvento.ConsultaStatusSefaz:
                case TipoEvento.ConsultaCsc:
                case TipoEvento.ConsultaSitDFe:
                default:
                    throw new NotImplementedException("Tipo de Evento não implementado...");
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Requires parameters.T008 with its NotasFiscais_Movimentos and
        /// parameters.Sat_Fiscal.Equipamento to be set. The sections are filled in a fixed order on
        /// one Sat_A, which is then stored in Sat_Fiscal.Sat_Envio and serialized.
        /// </summary>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            var sat = new Sat_A();
            // The first Empresa row is the emitter. Reload discards cached values, so changes
            // saved through another context are read.
            var emp = DbContext.Empresa.First();

            if (emp != null)
            {
                DbContext.Entry(emp).Reload();
            }

            // Reloading the movement refreshes Codigo_Cliente and the item list that the later
            // sections read.
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();
            // The municipality is matched on the company's city name and state together. Its only
            // use here is the presence check below.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);
            var cliente = DbContext.NotasFiscais_Clientes.FirstOrDefault(e => e.Codigo == parameters.T008.NotasFiscais_Movimentos.Codigo_Cliente);

            if (cliente != null)
                DbContext.Entry(cliente).Reload();

            // A missing municipality stops the build before any section is filled. The message
            // carries the request id T008_IDNF.
            if (municipio == null)
            {
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            // SignAC from the equipment is used only when Config_Dfe_Ambiente is 1; otherwise
            // Identificacao writes fixed values.
            Identificacao(sat, parameters.T008, parameters.Sat_Fiscal.Equipamento.SignAC);
            Emitente(sat, emp);
            Destinatario(sat, parameters.T008, cliente);
            // The rate returned by GetAliquotIcmsSn decides, inside Produtos, whether each item
            // gets a CST-based or a CSOSN-based ICMS group.
            Produtos(sat, parameters.T008, GetAliquotIcmsSn());
            FormasPgto(sat, parameters.T008);

            // The object model is kept on Sat_Fiscal so callers can inspect it after
            // serialization.
            parameters.Sat_Fiscal.Sat_Envio = new Sat_Root_Envio
                                              {
                                                  Sat = sat
                                              };

            return XmlHandler.DoSerializer(parameters.Sat_Fiscal.Sat_Envio, string.Empty);
        }

        /// <summary>
        /// No XML is produced for this event type; callers receive an empty string.
        /// </summary>
        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            return string.Empty;
        }

        /// <summary>
        /// Reloads the movement first so Identificacao_Canc sees current items. The emitter,
        /// recipient and total sections are created empty, and the root is stored in
        /// Sat_Fiscal.Sat_Canc before serializing.
        /// </summary>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            var cancelamento = new CancSat_A();

            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();
            Identificacao_Canc(cancelamento, parameters.T008, parameters.Sat_Fiscal.Equipamento.SignAC);
            cancelamento.Emitente = new CancSat_C();
            cancelamento.Destinatario = new CancSat_E();
            cancelamento.Total = new CancSat_W();

            parameters.Sat_Fiscal.Sat_Canc = new Sat_Root_Cancelamento
                                            {
                                              Sat = cancelamento
                                            };

            return XmlHandler.DoSerializer(parameters.Sat_Fiscal.Sat_Canc, string.Empty);
        }

        private void Identificacao(Sat_A sat, T008_Nfe_Solicitacoes t008, string sign)
        {
            // When the setting is 1, the digits of the formatted CNPJ string and the equipment
            // signature are used. Any other value writes a fixed CNPJ and signature text.
            if (BaseController.SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                sat.Identificacao = new Sat_B
                {
                    CNPJ_SoftwareHouse = "00.000.000/0001-00".ToOnlyNumbers(),
                    Sign_SoftwareHouse = sign
                };
            }
            else
            {
                sat.Identificacao = new Sat_B
                {
                    CNPJ_SoftwareHouse = "16716114000172",
                    Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"
                };
            }

            sat.versaoDadosEnt = CONST_Versao;

            // Finds the first item whose Codigo_Venda is not zero. IDVenda stays 0 when every item
            // has 0 or there are no items.
            int IDVenda = 0;
            foreach (var item in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (item.Codigo_Venda != 0)
                {
                    IDVenda = item.Codigo_Venda;
                    break;
                }
            }

            var venda = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == IDVenda);
            // The terminal number is written as the fixed text "000".
            sat.Identificacao.NumeroCaixa = "000";
        }

        /// <summary>
        /// When Config_Dfe_Ambiente is 1, the company's CNPJ and IE pass through RemoveIlegalChars.
        /// Only dots and hyphens are stripped from IM. Otherwise fixed CNPJ and IE are written and
        /// IM stays unset. IndRatISSQN is "N" in both branches.
        /// </summary>
        private void Emitente(Sat_A sat, Empresa emp)
        {
            var emitente = new Sat_C();

            if (BaseController.SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                emitente.CNPJ = emp.CNPJ.RemoveIlegalChars();
                emitente.IE = emp.InscricaoEstadual.RemoveIlegalChars();
                emitente.IM = emp.InscricaoMunicipal.Replace(".", "").Replace("-", "");
                emitente.IndRatISSQN = "N";
            }
            else
            {
                emitente.CNPJ = "45170289000125";
                emitente.IE = "688023460111";
                emitente.IndRatISSQN = "N";
            }

            sat.Emitente = emitente;
        }

        /// <summary>
        /// With no customer row, the recipient carries only the default name and no delivery
        /// section is written.
        /// </summary>
        private void Destinatario(Sat_A sat, T008_Nfe_Solicitacoes t008, NotasFiscais_Clientes nfCli)
        {
            if (nfCli != null)
            {
                var dest = new Sat_E();
                
                #region Identificacao Destinatario

                // The document type chosen by GetIdentificationDocType decides which of CPF or
                // CNPJ gets the cleaned digits; the other is null. NA leaves both null, and any
                // other enum value throws ArgumentOutOfRangeException.
                switch (nfCli.CPF_CNPJ.GetIdentificationDocType())
                {
                    case TipoDeDocumentoIDEnum.NA:
                        dest.CNPJ = null;
                        dest.CPF = null;
                        break;

                    case TipoDeDocumentoIDEnum.CPF:
                        dest.CPF = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        dest.CNPJ = null;
                        break;

                    case TipoDeDocumentoIDEnum.CNPJ:
                        dest.CNPJ = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        dest.CPF = null;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                
                #endregion Identificacao Destinatario

                // An empty or null company name falls back to "Venda Consumidor".
                dest.Nome = string.IsNullOrEmpty(nfCli.RazaoSocial) ? "Venda Consumidor" : nfCli.RazaoSocial;
                sat.Destinatario = dest;

                #region Entrega
                // A delivery section is added only when the customer has a street. Street and
                // complement go through FormatText with width 60 and false; the other fields are
                // only cleaned.
                if (!string.IsNullOrEmpty(nfCli.Endereco))
                {
                    sat.Entrega = new Sat_G
                    {
                        XLgr = nfCli.Endereco.RemoveIlegalChars().FormatText(60, false),
                        Nro = nfCli.Numero.RemoveIlegalChars(),
                        XCpl = nfCli.Complemento.RemoveIlegalChars().FormatText(60, false),
                        XBairro = nfCli.Bairro.RemoveIlegalChars(),
                        XMun = nfCli.Municipio.RemoveIlegalChars(),
                        UF = nfCli.UF
                    };
                }
                #endregion
            }
            else
            {
                sat.Destinatario = new Sat_E
                {
                    Nome = "Venda Consumidor"
                };
            }
        }

        /// <summary>
        /// Builds one Sat_H per product returned by GetProducts. Each holds the product data and a
        /// tax group of ICMS, PIS and COFINS. pCredSn selects the ICMS table.
        /// </summary>
        private void Produtos(Sat_A sat, T008_Nfe_Solicitacoes t008, decimal pCredSn)
        {
            #region [ Declarações ]

            var produtos = new List<Sat_H>();
            // Products are loaded by the request id T008_IDNF, not from the movement's item list.
            var listaDeProdutos = GetProducts(DbContext, t008.T008_IDNF);

            #endregion [ Declarações ]

            foreach (var item in listaDeProdutos)
            {
                var imposto = new Sat_M
                {
                    ValorTributos = item.vTotTrib.FormatValue(2)
                };

                #region [ Local Variables ]

                var vDescSubItem = string.Empty;
                var vOutrosSubItem = string.Empty;
                var nItens = listaDeProdutos.Count();
                // This reduces to produtos.Count() + 1, a 1-based position. With 3 products, on
                // the second pass produtos.Count() is 1, so 3 - (3 - 2) = 2. It becomes nItem and
                // appears in the CFOP error.
                var restantesItens = nItens - (nItens - (produtos.Count() + 1));

                #endregion [ Local Variables ]

                #region [ VDesc - vOutros - indRegra - nCFOP ]

                // Amounts above 0.005 are formatted to two decimals and amounts at or below it
                // become null. A null source value leaves the field as string.Empty instead. The
                // discount below follows the same rule.
                if (item.vOutro != null)
                {
                    vOutrosSubItem = ((item.vOutro != null && item.vOutro.Value > 0.005)
                                            ? item.vOutro.Value.FormatValue(2)
                                            : null);
                }

                if (item.VDesc != null)
                {
                    vDescSubItem = ((item.VDesc.Value > 0.005) ? item.VDesc.Value.FormatValue(2) : null);
                }


                // Each item's CFOP must exist in S010_CFOP; otherwise the build stops and names
                // the item's position.
                var cfop = DbContext.S010_CFOP.FirstOrDefault(c => c.S010_ID == item.Cfop);

                if (cfop == null)
                    throw new InvalidOperationException(
                        $"Código C.F.O.P. ({item.Cfop}) para o item {restantesItens} não encontrado na base de dados.");

                #endregion [ VDesc - vOutros - indRegra - nCFOP ]

                // vUnCom is formatted with three decimals, and its final character is then removed
                // before it is assigned to the product.
                var vUnCom = item.ValorUnitario.FormatValue(3);
                var prod = new Sat_I
                {
                    cProd = item.CProd,
                    #region [ cEAN ]

                    cEAN = string.IsNullOrEmpty(item.CEan) ? null : item.CEan,

                    #endregion [ cEAN ]
                    xProd = item.XProd.RemoveIlegalChars(),
                    NCM = item.Ncm,
                    CEST = item.Cest,
                    CFOP = item.Cfop.RemoveIlegalChars(),
                    uCom = item.UCom,
                    qCom = item.QCom.Value.FormatQtd(),
                    vUnCom = vUnCom.Substring(0, vUnCom.Length - 1),
                    indRegra = item.indRegra,
                    vDesc = vDescSubItem,
                    vOutro = vOutrosSubItem
                };

                // Items with an ANP code get one fiscal observation labelled "Cod. Produto ANP"
                // carrying that code.
                if (!string.IsNullOrEmpty(item.IdAnp))
                {
                    prod.obsFiscoDet = new List<Sat_I17>
                    {
                        new Sat_I17
                        {
                            xCampoDet = "Cod. Produto ANP",
                            xTextoDet = item.IdAnp
                        }
                    };
                }

                // The item is added to the list before its ICMS, PIS and COFINS groups are filled.
                // Those groups are set on imposto further down.
                produtos.Add(
                    new Sat_H
                    {
                        nItem = restantesItens.ToString(),
                        Produto = prod,
                        Imposto = imposto
                    });

                var icms = new Sat_N();
                #region [ CSON ]

                // A rate of zero or less uses the CST table: 00, 20 and 90 give ICMS00 with the
                // rate, and 40, 41, 50 and 60 give ICMS40. Any other CST leaves the Sat_N with no
                // group set.
                if (pCredSn <= 0)
                {
                    switch (item.CST_ICMS)
                    {
                        case "00":
                        case "20":
                        case "90":
                            icms.ICMS00 = new Sat_N02
                                          {
                                              Origem = item.OrigemDaCompra.ToString(),
                                              CST = item.CST_ICMS,
                                              pICMS = item.AL_Icms.Value.FormatValue(2)
                                          };
                            break;

                        case "40":
                        case "41":
                        case "50":
                        case "60":
                            icms.ICMS40 = new Sat_N03
                                          {
                                              Origem = item.OrigemDaCompra.ToString(),
                                              CST = item.CST_ICMS
                                          };
                            break;
                    }
                }
                else
                {
                    // A positive rate converts the CST to a CSOSN through GetConvertCstToCson.
                    // 102, 300 and 500 give ICMSSN102, 900 gives ICMSSN900 with the rate, and any
                    // other result leaves no group set.
                    var csnCst = GetConvertCstToCson(item.CST_ICMS);

                    switch (csnCst)
                    {
                        case "102":
                        case "300":
                        case "500":
                            icms.ICMSSN102 = new Sat_N04
                                             {
                                                 Origem = item.OrigemDaCompra.ToString(),
                                                 CSOSN = csnCst
                                             };
                            break;

                        case "900":
                            icms.ICMSSN900 = new Sat_N05
                                             {
                                                 CSOSN = csnCst,
                                                 Origem = item.OrigemDaCompra.ToString(),
                                                 pICMS = item.AL_Icms.Value.FormatValue(2)
                                             };
                            break;
                    }
                }

                #endregion [ CSON ]

                imposto.ICMS = icms;

                #region [ PIS ]

                // The PIS group depends on CstPis. 01 and 02 write rate and base, 03 a
                // quantity-based value, 04 and 06 to 09 only the CST, 49 the SN group, and 99 rate
                // and base. Any other code leaves the Sat_Q empty.
                var pis = new Sat_Q();

                switch (item.CstPis)
                {
                    case "01":
                    case "02":
                        pis.PISAliq = new Sat_Q02
                                      {
                                          CST = item.CstPis,
                                          pPIS = item.AlPis.Value.FormatValue(2),
                                          vBC = item.BcPis.Value.FormatValue(2)
                                      };
                        break;

                    case "03":
                        // vAliqProd is the rate as a percentage of the product value. For example,
                        // AlPis 1.65 and VProd 100 give 0.0165 × 100 = 1.65, written with two
                        // decimals.
                        pis.PISQtde = new Sat_Q03
                                      {
                                          CST = item.CstPis,
                                          qBCProd = item.QCom.Value.FormatQtd(),
                                          vAliqProd =
                                              ((item.AlPis.Value / 100) * item.VProd.Value).FormatValue(2)
                                      };
                        break;

                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        pis.PISNT = new Sat_Q04
                                    {
                                        CST = item.CstPis
                                    };
                        break;

                    case "49":
                        pis.PISSN = new Sat_Q05
                                    {
                                        CST = item.CstPis
                                    };
                        break;

                    case "99":
                        pis.PISOutr = new Sat_Q06
                                      {
                                          CST = item.CstPis,
                                          pPIS = item.AlPis.Value.FormatValue(2),
                                          vBC = item.BcPis.Value.FormatValue(2)
                                      };
                        break;
                }

                imposto.PIS = pis;

                #endregion [ PIS ]

                #region [ COFINS ]

                // COFINS follows the same CST mapping as PIS, using the Cofins rate, base and the
                // same percentage-of-VProd formula for code 03.
                var cofins = new Sat_S();

                switch (item.CstCofins)
                {
                    case "01":
                    case "02":
                        cofins.COFINSAliq = new Sat_S02
                                            {
                                                CST = item.CstCofins,
                                                pCOFINS = item.AlCofins.Value.FormatValue(2),
                                                vBC = item.BcCofins.Value.FormatValue(2)
                                            };
                        break;

                    case "03":
                        cofins.COFINSQtde = new Sat_S03
                                            {
                                                CST = item.CstCofins,
                                                qBCProd = item.QCom.Value.FormatQtd(),
                                                vAliqProd =
                                                    ((item.AlCofins.Value / 100) * item.VProd.Value).FormatValue(2)
                                            };
                        break;

                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        cofins.COFINSNT = new Sat_S04
                                          {
                                              CST = item.CstCofins
                                          };
                        break;

                    case "49":
                        cofins.COFINSSN = new Sat_S05
                                          {
                                              CST = item.CstCofins
                                          };
                        break;

                    case "99":
                        cofins.COFINSOutr = new Sat_S06
                                            {
                                                CST = item.CstCofins,
                                                pCOFINS = item.AlCofins.Value.FormatValue(2),
                                                vBC = item.BcCofins.Value.FormatValue(2)
                                            };
                        break;
                }

                imposto.COFINS = cofins;

                #endregion [ COFINS ]
            }

            // The total section is attached empty; no totals are computed here.
            sat.Produtos = produtos;
            sat.Total = new Sat_W();
        }
        
        /// <summary>
        /// Copies the movement's DadosAdicionais, cleaned by RemoveIlegalCharsDFe, into the
        /// additional information section.
        /// </summary>
        private void InformacoesAdicionais(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            sat.InfAdicional = new Sat_Z
                               {
                                   infCpl = t008.NotasFiscais_Movimentos.DadosAdicionais.RemoveIlegalCharsDFe()
                               };
        }

        /// <summary>
        /// Always leaves at least one payment entry in Pagto.MP. It adds one entry per (sale,
        /// payment form) pair found, or a single code-99 entry of zero value when none are found.
        /// </summary>
        private void FormasPgto(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            sat.Pagto = new Sat_WA();
            // Sale ids come from every item, zeros and repeats included; they only filter the
            // query through Contains.
            var idsVenda = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(e => e.Codigo_Venda);
            // Payment rows are grouped by sale id and form name, so repeated rows of the same form
            // in one sale are summed into one value. The query is deferred: Any and the foreach
            // below each run it.
            var formasDePgto = DbContext.T011_ImagemDosMeiosDePagtoUtilizados
                                        .Where(fp => idsVenda.Contains(fp.IDVenda.Value))
                                        .GroupBy(g => new { g.IDVenda, g.T011_FormaDePagto })
                                        .Select(s => new
                                                     {
                                                         s.Key.IDVenda,
                                                         FormaDePagto = s.Key.T011_FormaDePagto,
                                                         Percentual = s.Sum(p => p.T011_Percentual),
                                                         Valor = s.Sum(p => p.T011_Valor),
                                                     });
            sat.Pagto.MP = new List<Sat_WA02>();
            if (formasDePgto.Any())
            {
                foreach (var item in formasDePgto)
                {
                    var mp = new Sat_WA02();
                    // This match is case-sensitive, while the other forms are compared in lower
                    // case. Because this branch is tried first, a name such as "Cartão de Crédito"
                    // is handled here and never reaches the "crédito" check.
                    if (item.FormaDePagto.Contains("Cartão"))
                    {
                        // Card movements are looked up by the group's sale id. With none, the code
                        // is 99, but the summed value is still written.
                        var movCartao = DbContext.Movimentacoes_em_Cartoes_de_Credito.Where(cc => cc.Código_Venda == item.IDVenda).ToList();
                        if (movCartao.Any())
                        {
                            // When several card movements exist, each one overwrites cMP, so the
                            // last card decides between 03 (credit) and 04 (debit). If no card
                            // movement is found, cMP is 99.
                            foreach (var movCartao1 in movCartao)
                            {
                                // Joins the card with its supplier to read the debit flag and the
                                // brand code S051_ID for the card used in this movement. Any and
                                // First each run the query.
                                var verifyCartao = DbContext.Cartoes_de_Credito.Join(DbContext.Fornecedores,
                                                                                     cc => cc.IDFornecedor,
                                                                                     f => f.Codigo,
                                                                                     (cc, f) => new
                                                                                                { cc, f })
                                                            .Where(co => co.cc.Codigo == movCartao1.Cartão)
                                                            .Select(s => new
                                                            {
                                                                s.f.CGC,
                                                                IsCartaoDeDebito = s.cc.IsCartaoDeDebito,
                                                                S051_ID = s.cc.S051_ID
                                                            });
                                if (verifyCartao.Any())
                                {
                                    // An empty brand code stops the whole build, as does a card
                                    // code with no matching card and supplier row.
                                    if (string.IsNullOrEmpty(verifyCartao.First().S051_ID))
                                    {
                                        throw new Exception("Código da Bandeira da operadora de cartão de crédito e/ou débito não informado.");
                                    }
                                    mp.cMP = !verifyCartao.First().IsCartaoDeDebito ? ("03") : ("04");
                                }
                                else
                                {
                                    throw new Exception($"Informações do cartão não encontradas. Id de Venda: {item.IDVenda} Id Cartão: {movCartao1.Cartão}");
                                }
                            }
                        }
                        else
                        {
                            mp.cMP = "99";
                        }
                        mp.vMP = item.Valor.FormatValue(2);
                    }
                    else
                    {
                        // Each check lowercases the form name and tests one keyword. The first
                        // keyword found decides the code, and a name matching none gets 99.
                        if (item.FormaDePagto.ToLower().Contains("dinheiro"))
                        {
                            mp.cMP = "01";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("cheque"))
                        {
                            mp.cMP = "02";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("crédito"))
                        {
                            mp.cMP = "05";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("alimentação"))
                        {
                            mp.cMP = "10";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("refeição"))
                        {
                            mp.cMP = "11";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("presente"))
                        {
                            mp.cMP = "12";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("combustível"))
                        {
                            mp.cMP = "13";
                        }
                        else
                        {
                            mp.cMP = "99";
                        }
                        mp.vMP = item.Valor.FormatValue(2);
                    }
                    sat.Pagto.MP.Add(mp);
                }
            }
            else
            {
                // No payment rows for the sale ids still yields one entry: code 99 with zero
                // formatted to two decimals.
                sat.Pagto.MP.Add(new Sat_WA02
                {
                    cMP = "99",
                    vMP = (0d).FormatValue(2)
                });
            }
        }

        /// <summary>
        /// Uses the same identification rules as Identificacao, selected by Config_Dfe_Ambiente,
        /// and also sets the key of the document being cancelled.
        /// </summary>
        private void Identificacao_Canc(CancSat_A sat, T008_Nfe_Solicitacoes t008, string sign)
        {
            if (BaseController.SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                sat.Identificacao = new CancSat_B
                {
                    CNPJ_SoftwareHouse = "00.000.000/0001-00".ToOnlyNumbers(),
                    Sign_SoftwareHouse = sign
                };
            }
            else
            {
                sat.Identificacao = new CancSat_B
                {
                    CNPJ_SoftwareHouse = "16716114000172",
                    Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT"
                };
            }

            // The cancelled document is named by the prefix "CFe" followed by the stored access
            // key T008_ChaveAcesso.
            sat.chCanc = "CFe" + t008.T008_ChaveAcesso;
            int IDVenda = 0;
            foreach (var item in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (item.Codigo_Venda != 0)
                {
                    IDVenda = item.Codigo_Venda;
                    break;
                }
            }

            var venda = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == IDVenda);
            sat.Identificacao.NumeroCaixa = "000";
        }

        /// <summary>
        /// Returns the previously stored XML text unchanged; no field of it is rebuilt or checked.
        /// </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            return parameters.NFeNFCe_Fiscal.Envio.Xml;
        }

        #endregion Private Methods
    }
}
