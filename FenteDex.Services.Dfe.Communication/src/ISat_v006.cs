/*
 * Builds the XML payloads for a SAT fiscal coupon from database records, and also returns a stored
 * XML for manual resend or constant sample strings. MakeXml, UpdateXml and MakeXmlTeste pick a
 * builder by event type, and any type without a case throws NotImplementedException. For a sale,
 * MakeXml_Envia reloads the company, movement and client through the shared DbContext. It then
 * fills one Sat_A through Identificacao, Emitente, Destinatario, Produtos and FormasPgto, stores
 * it on parameters.Sat_Fiscal and serializes it. A cancellation fills a CancSat_A the same way.
 * Several steps choose between configured data and fixed values depending on whether
 * SettingFileStatic.Config_Dfe_Ambiente equals 1.
 */
using System.Xml.Serialization;
using FenteDex.Framework;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Serves the CFe document kind through IDocumento. All database reads go through the context
    /// given to the constructor, so every call on one instance sees the same tracked entities.
    /// </summary>
    public class ISat_v006 : ServiceController, IDocumento
    {
        /// <summary>
        /// Written into versaoDadosEnt of the sale identification by Identificacao.
        /// </summary>
        private const string CONST_Versao = "0.06";
        private const string CONST_Modelo = "59";


        /// <summary>
        /// Set by the constructor and read by every builder step. Replacing it between calls
        /// changes which context later reloads and queries use.
        /// </summary>
        public FenteDex.Framework.Model.ContextModel DbContext { get; set; }

        /// <summary>
        /// Always reports Documento.CFe, whatever event is built.
        /// </summary>
        public Documento Doc { get => Documento.CFe; }

        public ISat_v006(ContextModel dbContext)
        {
            DbContext = dbContext;
        }

        #region Actions

        #region "MakeXml"

        /// <summary>
        /// Realiza a montagem do XML de acordo com o evento requisitado.
        /// </summary>
        /// <param name="eTipo">Tipo de evento a ser realizado.</param>
        /// <param name="parameters">Parametros requeridos pelo Make do evento</param>
        /// <returns></returns>
        public string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Envio builds a sale and Envio_ConsultaRecibo yields an empty string. Cancelamento
            // and Eventos share the cancellation builder, and every other type throws.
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
        /// Atualiza o parametro para reenvio manual.
        /// </summary>
        /// <param name="eTipo">Tipo de evento a ser realizado.</param>
        /// <param name="parameters">Parametros requeridos pelo Update do evento</param>
        /// <returns></returns>
        public string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters)
        {
            // Only Envio is handled. It does not rebuild anything and hands back the XML already
            // stored in the parameters.
            switch (eTipo)
            {
                case TipoEvento.Envio:
                    return UpdateXml_Envia(parameters);
                case TipoEvento.Envio_ConsultaRecibo:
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
        /// Returns constant XML without touching DbContext. Cancelamento and Eventos both map to
        /// the same cancellation sample.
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

        /// <summary>
        /// Reloads fresh data, fills the Sat_A section by section, keeps the root object on
        /// parameters.Sat_Fiscal.Sat_Envio and returns its serialized text. The caller must supply
        /// T008 with a loaded NotasFiscais_Movimentos and a Sat_Fiscal whose Equipamento is set.
        /// </summary>
        private string MakeXml_Envia(ParametersMakeXml parameters)
        {
            var xml = string.Empty;
            var sat = new Sat_A();

            // First throws InvalidOperationException when the Empresa table has no rows, so a
            // company record must exist before a sale can be built.
            var emp = DbContext.Empresa.First();
            //reload emp
            if (emp != null)
            {
                // Reload re-reads the row from the database and drops unsaved in-memory changes,
                // so the emitter data reflects what is stored.
                DbContext.Entry(emp).Reload();
            }

            // Refreshes the movement so the client code and items read below come from the
            // database, not from a stale tracked copy.
            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();
            // Matches the municipality by the company's city name and UF exactly as stored. A
            // spelling difference gives null and leads to the exception below.
            var municipio = DbContext.C002_Municipios.FirstOrDefault(m => m.C002_Nome == emp.Cidade && m.C002_UF == emp.UF);

            // The client is optional. When no row matches the movement's client code, cliNf stays
            // null and Destinatario writes an empty recipient.
            var cliNf = DbContext.NotasFiscais_Clientes.FirstOrDefault(e => e.Codigo == parameters.T008.NotasFiscais_Movimentos.Codigo_Cliente);
            if (cliNf != null)
            {
                //reload cli
                DbContext.Entry(cliNf).Reload();
            }

            if (municipio == null)
            {
                throw new Exception($"Informações do emitente[municipio] não encontradas para a requisição n°: {parameters.T008.T008_IDNF}");
            }

            // Preenchendo o atributo "identificacao" da tag <infSAT> e colocando a nova instancia em sat, que sera utilizada a logo adiante.            
            Identificacao(sat, parameters.T008, municipio, parameters.Sat_Fiscal.Equipamento.SignAC);
            // Each section step writes its own property of sat, and the product step also assigns
            // an empty Total.
            Emitente(sat, emp);
            Destinatario(sat, parameters.T008, cliNf);
            // The value passed here selects the tax layout in Produtos. Zero or less uses the CST
            // cases, and anything above zero converts to CSOSN.
            Produtos(sat, parameters.T008, GetAliquotIcmsSn());
            FormasPgto(sat, parameters.T008);

            // Keeps the populated root on the shared parameter object, so the caller can inspect
            // the built structure as well as the returned string.
            parameters.Sat_Fiscal.Sat_Envio = new Sat_Root_Envio { Sat = sat };

            xml = XmlHandler.DoSerializer(parameters.Sat_Fiscal.Sat_Envio, string.Empty);
            return xml;
        }

        private string MakeXml_EnviaConsultaRecibo(ParametersMakeXml parameters)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a cancellation request. It refreshes the movement because Identificacao_Canc
        /// walks its items to find the sale id.
        /// </summary>
        private string MakeXml_Evento(ParametersMakeXml parameters)
        {
            var xml = string.Empty;
            var sat = new CancSat_A();

            DbContext.Entry(parameters.T008.NotasFiscais_Movimentos).Reload();

            //Identificacao
            Identificacao_Canc(sat, parameters.T008, parameters.Sat_Fiscal.Equipamento.SignAC);

            // Emitter, recipient and total are set to new, empty instances. No data from the
            // movement or company is copied into them.
            sat.Emitente = new CancSat_C();

            sat.Destinatario = new CancSat_E();

            sat.Total = new CancSat_W();

            //Envelopando na classe principal
            parameters.Sat_Fiscal.Sat_Canc = new Sat_Root_Cancelamento { Sat = sat };

            xml = XmlHandler.DoSerializer(parameters.Sat_Fiscal.Sat_Canc, string.Empty);
            return xml;
        }

        #endregion

        #region "Sub Methods to Make"

        /// <summary>
        /// When Config_Dfe_Ambiente is 1, it uses a fixed CNPJ reduced to digits and the equipment
        /// sign from the caller. Any other value uses a fixed CNPJ and fixed sign text and ignores
        /// the sign argument.
        /// </summary>
        private void Identificacao(Sat_A sat, T008_Nfe_Solicitacoes t008, C002_Municipios municipio, string sign)
        {
            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                sat.Identificacao = new Sat_B()
                {
                    CNPJ_SoftwareHouse = "04.539.073/0001-07".ToOnlyNumbers(),
                    Sign_SoftwareHouse = sign,
                };
            }
            else
            {
                sat.Identificacao = new Sat_B()
                {
                    CNPJ_SoftwareHouse = "16716114000172",
                    Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT",
                };
            }

            // Stamps the data-entry version from the class constant on every sale.
            sat.versaoDadosEnt = CONST_Versao;

            //Recuperar o Id da venda relacionado a essa NF
            int IDVenda = 0;
            // Takes the first item whose Codigo_Venda is not zero. When every item has zero, or
            // there are no items, IDVenda stays 0.
            foreach (var nfitem in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (nfitem.Codigo_Venda != 0)
                {
                    IDVenda = nfitem.Codigo_Venda;
                    break;
                }
            }

            Movimentacoes_em_Vendas venda = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == IDVenda);

            // The register number is always "000" and does not depend on the sale looked up above.
            sat.Identificacao.NumeroCaixa = "000";
        }

        /// <summary>
        /// Fills the emitter from the company when Config_Dfe_Ambiente is 1, and from fixed CNPJ
        /// and IE values otherwise. IndRatISSQN is "N" in both cases.
        /// </summary>
        private void Emitente(Sat_A sat, Empresa emp)
        {
            var emit = new Sat_C();

            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                emit.CNPJ = emp.CNPJ.RemoveIlegalChars();
                emit.IE = emp.InscricaoEstadual.RemoveIlegalChars();
                // Only dots and hyphens are stripped here, so other characters such as slashes
                // stay in IM. Replace on a null InscricaoMunicipal throws NullReferenceException.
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

        /// <summary>
        /// With no client, the sale gets an empty recipient. Otherwise the document type of
        /// CPF_CNPJ decides which of CPF or CNPJ is filled. An Indefinido type leaves both null and
        /// only the name is sent.
        /// </summary>
        private void Destinatario(Sat_A sat, T008_Nfe_Solicitacoes t008, NotasFiscais_Clientes nfCli)
        {
            if (nfCli != null)
            {
                var dest = new Sat_E();

                switch (nfCli.CPF_CNPJ.GetIdentificationDocType())
                {
                    case Framework.InfraStandard.Commons.Enumerators.TipoDeDocumentoIDEnum.Indefinido:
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
                        // Reached only for an enum value outside the three handled ones.
                        throw new ArgumentOutOfRangeException();
                }

                // An empty or null RazaoSocial falls back to the fixed consumer label, so the name
                // is never empty.
                dest.Nome = string.IsNullOrEmpty(nfCli.RazaoSocial) ? "Venda Consumidor" : nfCli.RazaoSocial;

                sat.Destinatario = dest;

                // A delivery block is added only when the client has a street. Street and
                // complement are cleaned and passed through FormatText(60), while number, district
                // and city are only cleaned.
                if (!string.IsNullOrEmpty(nfCli.Endereco))
                {
                    sat.Entrega = new Sat_G()
                    {
                        XLgr = nfCli.Endereco.RemoveIlegalChars().FormatText(60),
                        Nro = nfCli.Numero.RemoveIlegalChars(),
                        XCpl = nfCli.Complemento.RemoveIlegalChars().FormatText(60),
                        XBairro = nfCli.Bairro.RemoveIlegalChars(),
                        XMun = nfCli.Municipio.RemoveIlegalChars(),
                        UF = nfCli.UF,
                    };
                }
                // Returning here keeps the filled recipient from being replaced by the empty one
                // assigned below for the no-client case.
                return;
            }

            sat.Destinatario = new Sat_E();
        }

        /// <summary>
        /// Creates one Sat_H per row returned by GetProducts for the request id, each with product
        /// data and ICMS, PIS and COFINS groups. It finishes with an empty total.
        /// </summary>
        private void Produtos(Sat_A sat, T008_Nfe_Solicitacoes t008, decimal pCredSn)
        {
            var produtos = new List<Sat_H>();
            var products = GetProducts(DbContext, t008.T008_IDNF);

            foreach (var item in products)
            {
                var impostoProd = new Sat_M
                {
                    ValorTributos = item.vTotTrib.FormatValue(2)
                };

                string vRateioDesconto = string.Empty;
                string vRateioOutros = string.Empty;

                // Algebraically this is produtos.Count() + 1, the 1-based number of the item being
                // built. For 3 products on the second pass, produtos holds 1, so 3 - (3 - 2) = 2.
                int QtdItensAtuais = products.Count() - (products.Count() - (produtos.Count() + 1));

                // A null vOutro leaves the field as an empty string, and a value of 0.005 or less
                // sets it to null. Anything larger is formatted with two decimals, so 1.5 is sent
                // formatted. VDesc follows the same rule.
                if (item.vOutro != null)
                    vRateioOutros = item.vOutro > 0.005 ? item.vOutro.Value.FormatValue(2) : null;
                if (item.VDesc != null)
                    vRateioDesconto = item.VDesc > 0.005 ? item.VDesc.Value.FormatValue(2) : null;

                // Requires the item's CFOP to exist in S010_CFOP. A missing code aborts the whole
                // sale, with the 1-based item number in the message.
                var CFOP = DbContext.S010_CFOP.FirstOrDefault(c => c.S010_ID == item.Cfop);

                if (CFOP == null)
                    throw new InvalidOperationException($"Código C.F.O.P. ({item.Cfop}) para o item {QtdItensAtuais} não encontrado na base de dados.");

                // Formatted with three decimals, then the last character is cut off by Substring.
                // For example, a formatted "4.490" is sent as "4.49".
                var vUnCom = item.ValorUnitario.FormatValue(3);

                var prod = new Sat_I()
                {
                    cProd = item.CProd,
                    cEAN = string.IsNullOrEmpty(item.CEan) ? null : item.CEan,
                    xProd = item.XProd.RemoveIlegalChars(),
                    NCM = item.Ncm,
                    CFOP = item.Cfop.RemoveIlegalChars(),
                    uCom = item.UCom,
                    qCom = item.QCom.Value.FormatQtd(),
                    vUnCom = vUnCom.Substring(0, vUnCom.Length - 1),
                    indRegra = item.indRegra,
                    vDesc = vRateioDesconto,
                    vOutro = vRateioOutros,
                };

                // The entry is added before its taxes are built. impostoProd is the same object
                // that the ICMS, PIS and COFINS groups are assigned to below, so they still appear
                // in this entry.
                produtos.Add(new Sat_H
                {
                    nItem = QtdItensAtuais.ToString(),
                    Produto = prod,
                    Imposto = impostoProd,
                });

                var icms = new Sat_N();

                // CST 00, 20 and 90 produce ICMS00 with the rate, and 40, 41, 50 and 60 produce
                // ICMS40 with origin and CST only. Any other CST leaves the Sat_N with no group
                // set.
                if (pCredSn <= 0m)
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
                                pICMS = item.AL_Icms.Value.FormatValue(2),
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
                    // The CST is converted to CSOSN by GetConvertCstToCson. Results 102, 300 and
                    // 500 share ICMSSN102, 900 adds the rate in ICMSSN900, and any other result
                    // leaves the ICMS group empty.
                    var cson = GetConvertCstToCson(item.CST_ICMS);
                    switch (cson)
                    {
                        case "102":
                        case "300":
                        case "500":
                            icms.ICMSSN102 = new Sat_N04
                            {
                                Origem = item.OrigemDaCompra.ToString(),
                                CSOSN = cson,
                            };
                            break;

                        case "900":
                            icms.ICMSSN900 = new Sat_N05
                            {
                                CSOSN = cson,
                                Origem = item.OrigemDaCompra.ToString(),
                                pICMS = item.AL_Icms.Value.FormatValue(2),
                            };
                            break;
                    }
                }

                impostoProd.ICMS = icms;


                var pis = new Sat_Q();
                // The PIS CST picks the group. Codes without a case, such as 05, leave pis with
                // nothing set.
                switch (item.CstPis)
                {
                    /*caso  01                    Operação Tributável (base de cálculo = valor da operação alíquota normal (cumulativo/não cumulativo);*/
                    /*caso  02                    Operação Tributável (base de cálculo = valor da operação (alíquota diferenciada);*/
                    case "01":
                    case "02":
                        // The rate and base come straight from the item, and both AlPis and BcPis
                        // must be non-null.
                        pis.PISAliq = new Sat_Q02
                        {
                            CST = item.CstPis,
                            pPIS = item.AlPis.Value.FormatValue(2),
                            vBC = item.BcPis.Value.FormatValue(2),
                        };
                        break;



                    /*caso  '03'                    Operação Tributável (base de cálculo = quantidade x alíquota (Reservado para uso futuro)`*/
                    case "03":
                        // The per-unit amount is rate percent times the item value. For example,
                        // AlPis 1.65 with VProd 100 gives (1.65 / 100) * 100 = 1.65, formatted
                        // with two decimals.
                        pis.PISQtde = new Sat_Q03
                        {
                            CST = item.CstPis,
                            qBCProd = item.QCom.Value.FormatQtd(),
                            vAliqProd = ((item.AlPis.Value / 100) * item.VProd.Value).FormatValue(2),
                        };
                        break;


                    /*caso    04,06,07               Operação Tributável: Monofasica - (Reservado para uso futuro) (Alíquota Zero);*/
                    /*caso    08,09                  Operação Tributável: Monofasica - (Reservado para uso futuro) (ST);*/
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        pis.PISNT = new Sat_Q04
                        {
                            CST = item.CstPis,
                        };
                        break;

                    /*caso          49                   Outras Operações de Saída;*/
                    case "49":
                        pis.PISSN = new Sat_Q05
                        {
                            CST = item.CstPis,
                        };
                        break;

                    case "99":
                        // Same fields as the 01/02 case, but in the PISOutr group.
                        pis.PISOutr = new Sat_Q06
                        {
                            CST = item.CstPis,
                            pPIS = item.AlPis.Value.FormatValue(2),
                            vBC = item.BcPis.Value.FormatValue(2),
                        };

                        break;

                    default:
                        break;
                }
                impostoProd.PIS = pis;

                var cofins = new Sat_S();
                // Same CST mapping as PIS, using the COFINS fields of the item.
                switch (item.CstCofins)
                {
                    /*caso  01                    Operação Tributável (base de cálculo = valor da operação alíquota normal (cumulativo/não cumulativo)*/
                    /*caso  02                    Operação Tributável (base de cálculo = valor da operação (alíquota diferenciada)*/
                    case "01":
                    case "02":
                        cofins.COFINSAliq = new Sat_S02
                        {
                            CST = item.CstCofins,
                            pCOFINS = item.AlCofins.Value.FormatValue(2),
                            vBC = item.BcCofins.Value.FormatValue(2),
                        };
                        break;

                    /*caso '03'                    Operação Tributável (base de cálculo = quantidade x alíquota (Reservado para uso futuro)`*/
                    case "03":
                        // For example, AlCofins 7.6 with VProd 50 gives (7.6 / 100) * 50 = 3.8,
                        // sent with two decimals.
                        cofins.COFINSQtde = new Sat_S03
                        {
                            CST = item.CstCofins,
                            qBCProd = item.QCom.Value.FormatQtd(),
                            vAliqProd = ((item.AlCofins.Value / 100) * item.VProd.Value).FormatValue(2),
                        };
                        break;


                    /*caso    04,06,07               Operação Tributável: Monofasica - (Reservado para uso futuro) (Alíquota Zero);*/
                    /*caso    08,09                  Operação Tributável: Monofasica - (Reservado para uso futuro) (ST);*/
                    case "04":
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                        cofins.COFINSNT = new Sat_S04
                        {
                            CST = item.CstCofins,
                        };
                        break;

                    /*caso          49                   Outras Operações de Saída;*/
                    case "49":
                        cofins.COFINSSN = new Sat_S05
                        {
                            CST = item.CstCofins,
                        };
                        break;

                    case "99":
                        cofins.COFINSOutr = new Sat_S06
                        {
                            CST = item.CstCofins,
                            pCOFINS = item.AlCofins.Value.FormatValue(2),
                            vBC = item.BcCofins.Value.FormatValue(2),
                        };

                        break;

                    default:
                        break;
                }
                impostoProd.COFINS = cofins;
            }
            // Assigned once after the loop. An empty product list still yields an empty Produtos
            // list and an empty Total.
            sat.Produtos = produtos;
            sat.Total = new Sat_W();
        }

        /// <summary>
        /// Copies the movement's additional data into infCpl after RemoveIlegalCharsDFe and sets it
        /// as the sale's additional information.
        /// </summary>
        private void InformacoesAdicionais(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            var infAdic = new Sat_Z
            {
                infCpl = t008.NotasFiscais_Movimentos.DadosAdicionais.RemoveIlegalCharsDFe()
            };

            sat.InfAdicional = infAdic;
        }

        /// <summary>
        /// Fills payment entries from the payment records of every sale linked to the movement's
        /// items. Values are grouped by sale and payment form, with one MP per group, plus change
        /// when any exists. With no payment records, it writes a single "99" entry of zero.
        /// </summary>
        private void FormasPgto(Sat_A sat, T008_Nfe_Solicitacoes t008)
        {
            var pgto = new Sat_WA();
            // pgto is attached first and filled in place, so later additions reach sat without a
            // second assignment.
            sat.Pagto = pgto;

            //Carregamento 
            var idsVenda = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(e => e.Codigo_Venda);
            // This is a query, not a list. fmas.Any() and the foreach below each send it to the
            // database. Percentual is summed but not written to the XML.
            var fmas = DbContext.T011_ImagemDosMeiosDePagtoUtilizados
                .Where(fp => idsVenda.Contains(fp.IDVenda.Value))
                .GroupBy(fp => new { fp.IDVenda, fp.T011_FormaDePagto })
                .Select(g => new
                {
                    g.Key.IDVenda,
                    FormaDePagto = g.Key.T011_FormaDePagto,
                    Percentual = g.Sum(p => p.T011_Percentual),
                    Valor = g.Sum(p => p.T011_Valor)
                });

            pgto.MP = new List<Sat_WA02>();

            if (fmas.Any())
            {
                foreach (var item in fmas)
                {
                    var itemPagto = new Sat_WA02();

                    #region Identificação Bandeira

                    // This test is case-sensitive and runs before the keyword tests below. So a
                    // form named, for example, "Cartão de Crédito" is handled as a card, not as
                    // code "05".
                    if (item.FormaDePagto.Contains("Cartão"))
                    {
                        var movs = DbContext.Movimentacoes_em_Cartoes_de_Credito
                            .Where(cc => cc.Código_Venda == item.IDVenda)
                            .ToList();                       

                        // Every card movement of the sale overwrites cMP and cAdmC. When there are
                        // several movements, the last one decides the values for this MP entry;
                        // without any, cMP is 99.
                        itemPagto.cMP = "99";
                        foreach (var movCartao in movs)
                        {
                            // Joins the card to its supplier and keeps the card flags and brand
                            // code for the card used in this movement.
                            var ccNfce = DbContext.Cartoes_de_Credito
                                .Join(DbContext.Fornecedores,
                                    cc => cc.IDFornecedor,
                                    f => f.Codigo,
                                    (cc, f) => new { cc, f })
                                .Where(o => o.cc.Codigo == movCartao.Cartão)
                                .Select(c => new
                                {
                                    c.f.CGC,
                                    c.cc.IsCartaoDeDebito,
                                    c.cc.S051_ID,
                                });

                            // Any and each First call run the query again. A card with no matching
                            // row aborts the whole sale.
                            if (ccNfce.Any())
                            {
                                if (string.IsNullOrEmpty(ccNfce.First().S051_ID))
                                    throw new Exception("Código da Bandeira da operadora de cartão de crédito e/ou débito não informado.");

                                // IsCartaoDeDebito equal to false gives "03", and any other value
                                // gives "04". The brand code goes to cAdmC.
                                itemPagto.cMP = ccNfce.First().IsCartaoDeDebito == false ? "03" : "04";
                                itemPagto.cAdmC = ccNfce.First().S051_ID;
                            }
                            else
                            {
                                throw new Exception($"Informações do cartão não encontradas. Id de Venda: {item.IDVenda} Id Cartão: {movCartao.Cartão}");
                            }
                        }

                        // The value is the group's summed amount, not the card movement's own
                        // value.
                        itemPagto.vMP = item.Valor.FormatValue(2);
                        }
                    else
                    {
                        // The remaining forms are matched on lowercase text in this order, and the
                        // first keyword found wins. For example, "Crédito Loja" gives "05", and a
                        // form with no known keyword gives "99".
                        if (item.FormaDePagto.ToLower().Contains("dinheiro"))
                        {
                            itemPagto.cMP = "01";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("cheque"))
                        {
                            itemPagto.cMP = "02";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("crédito"))
                        {
                            itemPagto.cMP = "05";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("alimentação"))
                        {
                            itemPagto.cMP = "10";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("refeição"))
                        {
                            itemPagto.cMP = "11";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("presente"))
                        {
                            itemPagto.cMP = "12";
                        }
                        else if (item.FormaDePagto.ToLower().Contains("combustível"))
                        {
                            itemPagto.cMP = "13";
                        }
                        else
                        {
                            itemPagto.cMP = "99";
                        }

                        itemPagto.vMP = item.Valor.FormatValue(2);
                        
                    }

                    #endregion

                    pgto.MP.Add(itemPagto);
                }

               

                //Preencher Troco
                var troco = DbContext.T012_ImagemDosMeiosDeTrocoUtilizados
                    .Where(t => idsVenda.Contains(t.IDVenda.Value))
                    .ToList();

                    if (troco.Any())
                        pgto.vTroco = troco.Sum(t => t.T012_Valor).FormatValue(2);
            }
            else
            {
                // The fallback entry keeps pgto.MP from being empty when the sale has no payment
                // records.
                pgto.MP.Add(new Sat_WA02
                {
                    cMP = "99",
                    vMP = 0d.FormatValue(2),
                });
            }
        }

        /// <summary>
        /// Uses the same identity rules as the sale identification, keyed on Config_Dfe_Ambiente,
        /// and names the coupon being cancelled by its access key.
        /// </summary>
        private void Identificacao_Canc(CancSat_A sat, T008_Nfe_Solicitacoes t008, string sign)
        {
            if (SettingFileStatic.Config_Dfe_Ambiente == 1)
            {
                sat.Identificacao = new CancSat_B()
                {
                    CNPJ_SoftwareHouse = "04.539.073/0001-07".ToOnlyNumbers(),
                    Sign_SoftwareHouse = sign,
                };
            }
            else
            {
                sat.Identificacao = new CancSat_B()
                {
                    CNPJ_SoftwareHouse = "16716114000172",
                    Sign_SoftwareHouse = "SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT",
                };
            }

            // The cancelled key is the stored access key with the "CFe" prefix added in front.
            sat.chCanc = "CFe" + t008.T008_ChaveAcesso;

            //Recuperar o Id da venda relacionado a essa NF
            int IDVenda = 0;
            // Same first-non-zero sale id search as in the sale identification. It yields 0 when
            // no item has a sale.
            foreach (var nfitem in t008.NotasFiscais_Movimentos.NotasFiscais_Itens)
            {
                if (nfitem.Codigo_Venda != 0)
                {
                    IDVenda = nfitem.Codigo_Venda;
                    break;
                }
            }

            Movimentacoes_em_Vendas venda = DbContext.Movimentacoes_em_Vendas.FirstOrDefault(a => a.IdVenda == IDVenda);

            // The register number is fixed at "000", as in the sale.
            sat.Identificacao.NumeroCaixa = "000";
        }

        #endregion

        #region Update Methods

        /// <summary>
        /// Reads from NFeNFCe_Fiscal, not Sat_Fiscal, and returns the stored text unchanged. The
        /// caller must set Envio on that object, or the access throws NullReferenceException.
        /// </summary>
        private string UpdateXml_Envia(ParametersMakeXml parameters)
        {
            return parameters.NFeNFCe_Fiscal.Envio.Xml;
        }
        #endregion

        #region Test Methods

        /// <summary>
        /// Returns a constant sale document. It reads no parameters and no database data.
        /// </summary>
        private string MakeXmlTeste_Envia()
        {
            return "<?xml version=\"1.0\"?><CFe>< infCFe Id=\"CFe35150761099008000141599000026310000100500297\" versao=\"0.06\" versaoDadosEnt=\"0.06\" versaoSB=\"010100\"><ide><cUF>35</cUF><cNF>050029</cNF><mod>59</mod><nserieSAT>900002631</nserieSAT><nCFe>000010</nCFe><dEmi>20150709</dEmi><hEmi>172317</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>08427847000169</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>fMery4SK4Q69PiHNSRSwjMKloMUGA4D6+6cPERqpsuJlC1MmUnGWuZi2+zEURx46vEqgQIETlJGkWDIiKQcCoqpKtjxdDNJG6Z3ZDtuVML9j6APmapy+DK1fELW76XFrjMvDSL3IePRkOD64/Xx1irNdlbWjLa6swsz2O87Q+PNEPRIkJofmwr+GO4F+6Wyi0JMx+ZCfbSX8R6LZUQKCvfA5ogaJEpvFpAuMf9zoCa3P37tqLuleWz0YtLJB8YXwHHQ3jSkCTUDit0a1uteDnuTGqJ22GFb7IfULU6HatX3Fitxmc8jIjNp6bsPm7gx2pee8ZOoBgSUdEuJI2BCucA==</assinaturaQRCODE><numeroCaixa>002</numeroCaixa></ide><emit><CNPJ>61099008000141</CNPJ><xNome>DIMAS DE MELO PIMENTA SISTEMAS DE PONTO E ACESSO LTDA</xNome><xFant>DIMEP</xFant><enderEmit><xLgr>AVENIDA MOFARREJ</xLgr><nro>840</nro><xCpl>908</xCpl><xBairro>VL. LEOPOLDINA</xBairro><xMun>SAO PAULO</xMun><CEP>05311000</CEP></enderEmit><IE>111111111111</IE><IM>12345</IM><cRegTrib>3</cRegTrib><cRegTribISSQN>3</cRegTribISSQN><indRatISSQN>N</indRatISSQN></emit><dest><CPF>11122233396</CPF><xNome>Joao de Teste</xNome></dest><entrega><xLgr>Rua Exemplo</xLgr><nro>100</nro><xBairro>Jardim Exemplo</xBairro><xMun>Cidade Exemplo</xMun><UF>SP</UF></entrega><det nItem=\"1\"><prod><cProd>123456</cProd><xProd>BORRACHA STAEDTLER pvc-free</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>1.0000</qCom><vUnCom>5.75</vUnCom><vProd>5.75</vProd><indRegra>A</indRegra><vItem>5.75</vItem></prod><imposto><ICMS><ICMSSN102><Orig>2</Orig><CSOSN>500</CSOSN></ICMSSN102></ICMS><PIS><PISSN><CST>49</CST></PISSN></PIS><COFINS><COFINSSN><CST>49</CST></COFINSSN></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>5.75</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>5.75</vCFe></total><pgto><MP><cMP>01</cMP><vMP>10.00</vMP></MP><vTroco>4.25</vTroco></pgto></infCFe><Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/><SignatureMethod Algorithm=\"http://www.w3.org/2001/04/xmldsig-more#rsa-sha256\"/><Reference URI=\"#CFe35150761099008000141599000026310000100500297\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\"/><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\"/></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2001/04/xmlenc#sha256\"/><DigestValue>ZaM4D/tOxLMGRqPpgDp5iDJyc9tFRIrty+UYGIGlTe4=</DigestValue></Reference></SignedInfo><SignatureValue>JYCByJND++mEdkaCHBjLj+NLcwO1dVOlBV2awUzXndHIpfffouqQyWQJFpwGSdXtrPq1cjXg0cLdJKs//pdAQrb6FD74Hmj+/Zyuus2IVqw34qv69vvkRqM5cBUJgUzQz9IG1zOIs4d16zcblgbTwTVW1q+3qt2t9HwGc0nKY4tpITp8ihceY2Z4UKLie3K2/HnPq6B5L5aozQmDto/gCNQ1BJRF92RAwMlRepuciXN/HRUU73Bc1pu7HBUqE9pGpnKZfJ7SCAaKwQg9Q/ILguXBQ2qoVtA1qmJ9tSs65zCiLA7Mi+rIM5rRh3/ALay0vsPEpRI9vO+GIis9jSNjBg==</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIG7zCCBNegAwIBAgIQPYgMyeNxYCOCHVsMXFBvODANBgkqhkiG9w0BAQsFADBnMQswCQYDVQQGEwJCUjE1MDMGA1UEChMsU2VjcmV0YXJpYSBkYSBGYXplbmRhIGRvIEVzdGFkbyBkZSBTYW8gUGF1bG8xITAfBgNVBAMTGEFDIFNBVCBkZSBUZXN0ZSBTRUZBWiBTUDAeFw0xNTA0MjkwMDAwMDBaFw0yMDA0MjYyMzU5NTlaMIHsMQswCQYDVQQGEwJCUjESMBAGA1UECBMJU2FvIFBhdWxvMREwDwYDVQQKFAhTRUZBWi1TUDEPMA0GA1UECxQGQUMtU0FUMSgwJgYDVQQLFB9BdXRlbnRpY2FkbyBwb3IgQVIgU0VGQVogU1AgU0FUMRwwGgYDVQQLFBMxNDMwMzM3MzM1MTQ3NTExNjUxMRIwEAYDVQQFEwk5MDAwMDI2MzExSTBHBgNVBAMTQERJTUFTIERFIE1FTE8gUElNRU5UQSBTSVNURU1BUyBERSBQT05UTyBFIEFDRVNTTyA6NjEwOTkwMDgwMDAxNDEwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQCC9Suy7jPw4ahFJem/Sg4cOokkV7WYxRjxFLNJEnFb3n31kmhlqICAAYRTazeJuaR/qkuvc5MjyVmI5cMR+GWhvrOK7Dm4y8kpMyJ/Kqo8A887jUlqpUs4aJ+TwUnK0w8Hf7SUYofwteKPlfXsEHbpn3kJHVoUyNMnIu8nkqdlhnYXWwPBbn56Xc2aZgJS4IQFd/z/C4T01KC5f31jehZTc+ColHsvG6xgH9dEx9Bk9NVaPBMYBuNNOJOEOWw+Lh1cc8Jn1UOOOTDyiOy8vfzCVIeMRVncY1mKFtHy4DmIXg+1dYgYLaEYd3WQxtq1AXuPk9cDfZw3hXbBkp6lH7HHAgMBAAGjggIPMIICCzAkBgNVHREEHTAboBkGBWBMAQMDoBAEDjYxMDk5MDA4MDAwMTQxMAkGA1UdEwQCMAAwDgYDVR0PAQH/BAQDAgXgMB8GA1UdIwQYMBaAFI45QQBc8rgF2qhtmLkBRm1uY98CMGsGA1UdHwRkMGIwYKBeoFyGWmh0dHA6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2xjci9hY3NhdHNlZmF6c3AvYWNzYXRzZWZhenNwY3JsLmNybDB7BgNVHSAEdDByMHAGCSsGAQQBgewtAzBjMGEGCCsGAQUFBwIBFlVodHRwOi8vYWNzYXQuaW1wcmVuc2FvZmljaWFsLmNvbS5ici9yZXBvc2l0b3Jpby9kcGMvYWNzYXRzZWZhenNwL2RwY19hY3NhdHNlZmF6c3AucGRmMBMGA1UdJQQMMAoGCCsGAQUFBwMCMIGnBggrBgEFBQcBAQSBmjCBlzBfBggrBgEFBQcwAoZTaHR0cHM6Ly9hY3NhdC10ZXN0ZS5pbXByZW5zYW9maWNpYWwuY29tLmJyL3JlcG9zaXRvcmlvL2NlcnRpZmljYWRvcy9hY3NhdC10ZXN0ZS5wN2MwNAYIKwYBBQUHMAGGKGh0dHA6Ly9vY3NwLXBpbG90LmltcHJlbnNhb2ZpY2lhbC5jb20uYnIwDQYJKoZIhvcNAQELBQADggIBAMPeBgVj5JdK7Zy0fzLVUXuJB5HLWXmziimAn7QOEzg/1Mjqi0+SV82g2mf7gbKNvEV9w5gKrTGw6rkTTYf5HpqPtb3KNxsCeKpAfkdupT8WkRM9FANfW0kPH2adHdcNOdEfEiSmOIjFVnTDfoIcb83LCGxqtaNGOlEzvkTSGpJjYOgP8GXXBdE/eTVbzflwqhBpAXzyYWN2bCZDqlFNAhib1vIe/cz8i6OHYrXk602qw4vnAcOpB0rlHtZCXIUiCZCanBjdn5PmSZVh88bzpJd3ltMd116YFAyShSJXCi8SqOLRVzQXkXvbL0iUqg6TO2gMCqRfin7prc/mCvTQCuuDq4EGljXW1FAy8rS732r4BKzJ7xWo5BGZKZp4jANo62cECSJhApwzQBnfiDWil353rtxGUweTP92dJGcGraiLHP7wuil+ucQSlZOpEmrmGMIZYWqdlh6ubBIAIMz+7Q5fxF5Wkr/hRAUiDpliiQZaBaXsKxVk4uxFKn7/86BB4GTqTQMW4XXzE6hG4PhwriPiG9cPYDt68hR2LK1vHZXzBc6P3QxGlh/rdiJMpzt6RY5luEciP1+LI8YCZVIvqY0YZwoCG3vVkDYwpNpHnlZVct2ugYBCd9cDgXRUD3kO0GU2P+xnaiAMfsLSo3JhfXzi5fU48KjmZRi6xGot+08s</X509Certificate></X509Data></KeyInfo></Signature></CFe>";

        }

        /// <summary>
        /// Returns a constant string for cancellation tests, again without reading any parameter or
        /// database data.
        /// </summary>
        private string MakeXmlTeste_Cancelamento()
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><infSat><CFe><infCFe Id=\"CFe35190645170289000125599000112150000266992727\" versao=\"0.06\" versaoDadosEnt=\"0.06\" versaoSB=\"010000\"><ide><cUF>35</cUF><cNF>699272</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000026</nCFe><dEmi>20190628</dEmi><hEmi>140255</hEmi><cDV>7</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>cTac8lvRDvB8RNd83SSDBMYtPBJbsGVXEc9XKaM77azgHRTym0zOPxgqpNV/UCsRvdnKgnKvwRVXuMysc6r5pj6xA876TmhEWu9argZaj5gf1Alj9Z2JQHYpRS2jenvGtaygXCi3bPNdFAeudj3B5iZruuwSBOtbH8fwlPyudhZ3K2XBKtVwppq+ndAiZSeCyZ/WfOhnYBG14RRlIPd0VLSvs2gFh4oHKQzSt42wMEp+FRuFsIi4PdLmUqv0CqV61KsDi1rF/KcEDNPSRFA0W2yczDdYzjcbrLyP/2fKEShiLcW0yjx6cp27jIjccazZX38b7r9PkssIyE9fYSh6hw==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE><cRegTrib>3</cRegTrib><indRatISSQN>N</indRatISSQN></emit><dest /><det nItem=\"1\"><prod><cProd>00000000000001</cProd><xProd>GASOLINA C COMUM</xProd><NCM>27101259</NCM><CFOP>5656</CFOP><uCom>LT</uCom><qCom>3.3400</qCom><vUnCom>4.490</vUnCom><vProd>15.00</vProd><indRegra>A</indRegra><vItem>15.00</vItem></prod><imposto><vItem12741>6.23</vItem12741><ICMS><ICMS40><Orig>0</Orig><CST>60</CST></ICMS40></ICMS><PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>0.00</vICMS><vProd>15.00</vProd><vDesc>0.00</vDesc><vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>15.00</vCFe></total><pgto><MP><cMP>01</cMP><vMP>15.02</vMP></MP><vTroco>0.02</vTroco></pgto><infAdic /></infCFe></CFe><CFeCanc><infCFe versao=\"0.06\" Id=\"CFe35190645170289000125599000112150000279868272\" chCanc=\"CFe35190645170289000125599000112150000266992727\"><dEmi>20190628</dEmi><hEmi>140255</hEmi><ide><cUF>35</cUF><cNF>986827</cNF><mod>59</mod><nserieSAT>900011215</nserieSAT><nCFe>000027</nCFe><dEmi>20190628</dEmi><hEmi>140509</hEmi><cDV>2</cDV><CNPJ>16716114000172</CNPJ><signAC>SGR-SAT SISTEMA DE GESTAO E RETAGUARDA DO SAT</signAC><assinaturaQRCODE>B3YzBHAX81kqKKsPkVUJa7WKbjrJ0/JFKoUZbK9JbgbPsZU9pNpMkb5k2ECqunttpX7Lm1cwoHWpwYtVs7kBuoKfI0kecrcplcH2XVWPwD6i1+QiUnlGM6LOixXc5I/SXaC9FIW4yck1whWR7wB9ySNVdcRNjdtDlrYPClRiFADbTHdmWzk9PeRmRPpmDMSnYKpbXMdTc5nm1TaAmZnGhb0N34ErV/ZSLj9xVZTDXnm13IOBSxRWHX20PS+ldZh8J/rwsk7DBpo/s6+DbUxmN3uBJPJb7GPGZLy7JDp8zVlLmaGuR2miJFz6ZQ5ZQSfdIGk8cUQRjI6rwILzfMndEA==</assinaturaQRCODE><numeroCaixa>001</numeroCaixa></ide><emit><CNPJ>45170289000125</CNPJ><xNome>DARUMA TELECOMUNICACOES E INFORMATICA S/A</xNome><xFant>URMET DARUMA</xFant><enderEmit><xLgr>AVENIDA INDEPENDENCIA</xLgr><nro>3500</nro><xBairro>LOT INDUSTRIAL</xBairro><xMun>TAUBATE</xMun><CEP>12032000</CEP></enderEmit><IE>688023460111</IE></emit><dest /><total><vCFe>15.00</vCFe></total><infAdic><obsFisco><xTexto>xTexto1</xTexto></obsFisco></infAdic></infCFe></CFeCanc></infSat>";

        }

        #endregion

        #endregion
    }


}
