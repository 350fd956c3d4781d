/*
 * Turns the product rows loaded for a fiscal document request into the document's item list,
 * totals and transport block. Produtos goes through the products in order. For each one it builds
 * a tax group through the per-tax helper methods and a product detail, with fuel data from
 * Produtos_Combustivel, and adds up the IBPT tax value. After the loop it fills the totals from
 * totalizer helpers that read the finished item list, then picks the transport data.
 * Produtos_Combustivel reads the CFOP, pump, tank and automation-sale tables to build the fuel
 * group and its meter readings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Gma.QrCodeNet.Encoding;
using System.Drawing.Imaging;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons.Constants;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.Model;
using FenteDex.Framework.Infra;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        /// <summary>
        /// Mutates nfe (Totais, Transporte, ProdutosServicos) and may zero ICMS fields on t008's
        /// movement. Items must all be built before the totals, because the totalizers receive the
        /// finished prod list. The list is assigned to nfe only at the end.
        /// </summary>
        private void Produtos(NFe_A nfe, T008_Nfe_Solicitacoes t008, decimal pCredSn, List<ProductNFe> productsBD)
        {
            var prod = new List<NFe_H>();
            var valorDoIBPT = 0m;
            // True when the recipient has no IE, or its IE is "ISENTO", and pCredSn is positive. A
            // null Destinatario makes IE null, so it also counts as having no IE.
            var isSimplesSemTributosNoDFe = (string.IsNullOrEmpty(nfe.Destinatario?.IE) || nfe.Destinatario?.IE == "ISENTO") && pCredSn > 0;
            
            foreach (var item in productsBD)
            {
                var tax = new NFe_M();
                tax.ICMS = new NFe_N();

                // A null value makes the lifted comparison false, so both null and amounts up to
                // 0.005 become zero. Zero later makes the XML field null.
                var vOutro = item.vOutro > 0.005 ? (decimal) item.vOutro.Value : decimal.Zero;
                var vDesc = item.VDesc > 0.005 ? (decimal) item.VDesc.Value : decimal.Zero;

                // Reduces to prod.Count() + 1, a 1-based item number, since each pass adds exactly
                // one entry to prod. For example, the third product sees two entries and gets
                // nItem 3.
                var nItem = productsBD.Count() - (productsBD.Count() - (prod.Count() + 1));

                // The ANP record is looked up only when the product has an ANP id. When it is
                // null, uTrib falls back to the unit rules and Produtos_Combustivel never reads
                // it, because that method checks IdAnp first.
                var anp = string.IsNullOrEmpty(item.IdAnp)
                    ? null
                    : GetDescricaoANP(item.CProd + "-" + item.XProd, item.IdAnp);
                
                // Per-item vTotTrib is written only when the document model enables IBPT printing
                // and the value is positive. The running sum is written to the ICMS totals after
                // the loop.
                if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirIBPTAX && item.vTotTrib > decimal.Zero)
                {
                    tax.vTotTrib = item.vTotTrib.FormatValue(2);
                    valorDoIBPT += item.vTotTrib;
                }

                // The ICMS helper alone receives the Simples flag, the credit rate, the ANP record
                // and the document model.
                Produtos_Imposto_ICMS(tax, item, isSimplesSemTributosNoDFe, pCredSn, anp, t008.T008_Modelo);
                Produtos_Imposto_COFINS(tax, item);
                Produtos_Imposto_PIS(tax, item);
                Produtos_Imposto_IPI(tax, item);
                Produtos_Imposto_DIFAL_FCP(nfe, tax, item);
                
                // The IS and CBS/IBS groups are produced only for products that carry a CstTrib.
                // Otherwise tax.IBSCBS stays unset.
                if (!string.IsNullOrEmpty(item.CstTrib))
                {
                    Produtos_Imposto_IS(tax, item);
                    Produtos_Imposto_CBS_IBS(tax, item);
                }
                
                // Unit value in the taxable unit: VProd divided by the taxable quantity. For
                // example, VProd 100, QCom 10 and an equivalence of 5 give 100 / 50 = 2. Without
                // conversion the same item gives 100 / 10 = 10.
                var vUnCom = (double) item.VProd / (item.IsConverterParaUnidadeTributavelVendaPorDFe
                    ? (double) (item.QCom.Value * item.UnidadeTributada_Equivale.Value)
                    : (double) item.QCom.Value);
                // A 0/0 division (zero value and zero quantity) yields NaN, which is replaced by 0
                // before formatting.
                if (double.IsNaN(vUnCom)) vUnCom = 0;

                // vUnCom comes from the stored ValorUnitario, while vUnTrib uses the computed
                // value above. uTrib prefers the ANP unit, then the taxable unit when converting,
                // then the commercial unit. qTrib follows the same conversion rule. A missing EAN
                // becomes "SEM GTIN" in both EAN fields.
                var prd = new NFe_I
                {
                    cProd = item.CProd,
                    cEAN = string.IsNullOrEmpty(item.CEan) ? "SEM GTIN" : item.CEan,
                    NCM = item.Ncm,
                    CFOP = item.Cfop.RemoveIlegalChars(),
                    uCom = item.UCom,
                    uTrib = anp != null ? anp.S074_UnidadeMedida : item.IsConverterParaUnidadeTributavelVendaPorDFe ? item.UnidadeTributada : item.UCom,
                    qCom = item.QCom.Value.FormatQtd(),
                    qTrib = !item.IsConverterParaUnidadeTributavelVendaPorDFe
                        ? item.QCom.Value.FormatQtd()
                        : (item.QCom.Value * item.UnidadeTributada_Equivale.Value).FormatQtd(),
                    vUnCom = item.ValorUnitario.FormatUnitValue(),
                    vProd = item.VProd.Value.FormatValue(2),
                    vDesc = vDesc != decimal.Zero ? vDesc.FormatValue(2) : null,
                    cEANTrib = string.IsNullOrEmpty(item.CEan) ? "SEM GTIN" : item.CEan,
                    vUnTrib = vUnCom.FormatUnitValue(),
                    indTot = "1",
                    vOutro = vOutro != decimal.Zero ? vOutro.FormatValue(2) : null,
                    vFrete = item.vFrete > decimal.Zero ? item.vFrete.Value.FormatValue(2) : null,
                    vSeg = item.vSeguro > decimal.Zero ? item.vSeguro.Value.FormatValue(2) : null,
                    Combustiveis = Produtos_Combustivel(nfe, item, anp, nItem),
                    CEST = item.Cest,
                    cBenef = CodigoBeneficio(nfe.Emitente.Endereco.UF, item.CST_ICMS, item.CodBenefFiscal)
                };

                // When the configured environment is 2, only the first item's description is
                // replaced by the fixed homologation text. Every other item keeps its cleaned
                // product name.
                if (nItem == 1 && BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2)
                    prd.xProd = "NOTA FISCAL EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                else
                    prd.xProd = item.XProd.RemoveIlegalChars();
                
                // ValorItem is the formatted vProd parsed back, plus other costs, minus discount.
                // For example, "100.00" + 5 − 10 gives "95.00".
                prod.Add(new NFe_H
                {
                    nItem = nItem.ToString(),
                    Produto = prd,
                    Imposto = tax,
                    ValorItem = (prd.vProd.ToDecimalDFe() + vOutro - vDesc).FormatValue(2)
                });
            }

            // Clears the movement's ICMS base and value before Produtos_Totalizacao_ICMS receives
            // the movement.
            if (isSimplesSemTributosNoDFe)
            {
                t008.NotasFiscais_Movimentos.ValorBaseDeCalculoDoICMS = decimal.Zero;
                t008.NotasFiscais_Movimentos.ValorDoICMS = decimal.Zero;
            }

            // The document total comes from the movement's stored total, not from a sum of the
            // items.
            nfe.Totais = new NFe_W
            {
                ICMSTot = Produtos_Totalizacao_ICMS(t008.NotasFiscais_Movimentos, prod, isSimplesSemTributosNoDFe),
                retTrib = Produtos_Totalizacao_IRRF(productsBD),
                ISTot = Produtos_Totalizacao_IS(prod),
                IBSCBSTot = Produtos_Totalizacao_CBSIBS(nfe, prod),
                vNFTot = t008.NotasFiscais_Movimentos.ValorTotalDaNota.FormatValue(2)
            };
            
            // Replaces the ICMS totals' vTotTrib with the sum collected in the loop. This becomes
            // zero if no item had a positive value.
            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirIBPTAX)
            {
                nfe.Totais.ICMSTot.vTotTrib = valorDoIBPT.FormatValue(2);
            }

            // For model 55, when some product requires a carrier and some product's ANP id is in
            // Anp_Transportador, modFrete is "3". An outgoing document (tpNF "1") names the
            // emitter's CNPJ as carrier, and an incoming one ("0") names the recipient's. The two
            // Any checks may match different products.
            if (productsBD.Any(p => p.IsExigeTransportador) && productsBD.Any(a => Anp_Transportador.Contains(a.IdAnp)) && nfe.Identificacao.mod.Equals("55") && nfe.Identificacao.tpNF.Equals("1"))
            {
                nfe.Transporte = new NFe_X
                {
                    modFrete = "3",
                    Transportador = new NFe_X03
                    {
                        CNPJ = nfe.Emitente.CNPJ
                    }
                };
            }
            else if (productsBD.Any(p => p.IsExigeTransportador) && productsBD.Any(a => Anp_Transportador.Contains(a.IdAnp)) && nfe.Identificacao.mod.Equals("55") && nfe.Identificacao.tpNF.Equals("0"))
            {
                nfe.Transporte = new NFe_X
                {
                    modFrete = "3", 
                    Transportador = new NFe_X03
                    {
                       CNPJ = nfe.Destinatario.CNPJ
                    }
                };
            }
            else
            {
                // In every other case the movement's carrier records decide. With none, modFrete
                // is "9"; otherwise only the first record is used.
                var transportadores = t008.NotasFiscais_Movimentos.T013_NFSaida_Transportadores;
                if (!transportadores.Any())
                {
                    nfe.Transporte = new NFe_X {modFrete = "9"};
                }
                else
                {
                    var cpfStr = string.Empty;
                    var cnpjStr = string.Empty;
                    var notaFiscaisTransporte = transportadores.First();
                    // A zero volume count becomes null, and the weights are included only when
                    // positive. Convert.ToInt32 rounds them to whole numbers, so 12.6 becomes 13.
                    var transOBJ = new NFe_X26
                    {
                        qVol = notaFiscaisTransporte.T013_Volume_Quantidade.Value != 0 ? notaFiscaisTransporte.T013_Volume_Quantidade.Value.ToString() : null,
                        esp = notaFiscaisTransporte.T013_Volume_Especie.RemoveIlegalChars(),
                        marca = notaFiscaisTransporte.T013_Volume_Marca.RemoveIlegalChars(),
                        nVol = notaFiscaisTransporte.T013_Volume_Numero.RemoveIlegalChars(),
                        pesoB = notaFiscaisTransporte.T013_Volume_PesoBruto.Value > 0
                            ? Convert.ToInt32(transportadores.First().T013_Volume_PesoBruto!.Value)
                                .ToString()
                            : null,
                        pesoL = notaFiscaisTransporte.T013_Volume_PesoLiquido.Value > 0
                            ? Convert.ToInt32(transportadores.First().T013_Volume_PesoLiquido!.Value)
                                .ToString()
                            : null
                    };

                    // The document type of the carrier's number chooses whether it fills CPF or
                    // CNPJ, and the other is null. An unrecognised number throws with the raw
                    // value in the message.
                    switch (notaFiscaisTransporte.T013_Transportador_CPFCNPJ.GetIdentificationDocType())
                    {
                        case TipoDeDocumentoIDEnum.Cnpj:
                            cpfStr = null;
                            cnpjStr = notaFiscaisTransporte.T013_Transportador_CPFCNPJ.RemoveIlegalChars();
                            break;
                        case TipoDeDocumentoIDEnum.Cpf:
                            cpfStr = notaFiscaisTransporte.T013_Transportador_CPFCNPJ.RemoveIlegalChars();
                            cnpjStr = null;
                            break;
                        case TipoDeDocumentoIDEnum.NaoDefinido:
                            throw new InvalidOperationException("O número informado para CPF/CNPJ do Transporador é ínválido! [" +
                                                   notaFiscaisTransporte.T013_Transportador_CPFCNPJ + "]");
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    // Volumes starts as an empty list, and the single volume built above is
                    // appended after the optional vehicle.
                    nfe.Transporte = new NFe_X
                    {
                        modFrete = notaFiscaisTransporte.T013_ModalidadeDoFrete.Value.ToString(),
                        Transportador = new NFe_X03
                        {
                            CPF = cpfStr,
                            CNPJ = cnpjStr,
                            IE = notaFiscaisTransporte.T013_Transportador_IE.RemoveIlegalChars(),
                            UF = notaFiscaisTransporte.T013_Transportador_UF.RemoveIlegalChars(),
                            xEnder = notaFiscaisTransporte.T013_Transportador_Endereco.RemoveIlegalChars(),
                            xMun = notaFiscaisTransporte.T013_Transportador_Municipio.RemoveIlegalChars(),
                            xNome = notaFiscaisTransporte.T013_Transportador_RazaoSocial.RemoveIlegalChars()
                        },
                        Volumes = [] 
                    };

                    // The vehicle block is added only when a plate is recorded. The plate UF and
                    // ANTT code come from the same carrier record.
                    if (!string.IsNullOrEmpty(notaFiscaisTransporte.T013_Transportador_Placa))
                        nfe.Transporte.Veiculo = new NFe_X18
                        {
                            placa = notaFiscaisTransporte.T013_Transportador_Placa.RemoveIlegalChars(),
                            UF = notaFiscaisTransporte.T013_Transportador_PlacaUF.RemoveIlegalChars(),
                            RNTC = notaFiscaisTransporte.T013_Transportador_CodigoANTT.RemoveIlegalChars()
                        };
                    nfe.Transporte.Volumes.Add(transOBJ);
                }
            }

            nfe.ProdutosServicos = prod;
        }

        /// <summary>
        /// Returns null unless the item has an ANP id and its CFOP row requires the fuel group. The
        /// CFOP must exist in S010_CFOP, otherwise it throws, naming the CFOP and item number. This
        /// check runs for every item, fuel or not.
        /// </summary>
        private NFe_LA01 Produtos_Combustivel(NFe_A nfe, ProductNFe item, S074_ANP_Produtos anp, int itemNumber)
        {
            var s010 = DbContext.S010_CFOP.FirstOrDefault(c => c.S010_ID == item.Cfop) ?? throw new InvalidOperationException($"Código C.F.O.P. ({item.Cfop}) para o item {itemNumber} não encontrado na base de dados.");
            NFe_LA01? combustivel = null;
            
            if (!string.IsNullOrEmpty(item.IdAnp) && s010.S010_IsExigeL101NFe)
            {
                combustivel = new NFe_LA01()
                {
                    cProdANP = item.IdAnp,
                    descANP = anp.S074_Nome.RemoveIlegalChars(),
                    UFCons = nfe.Destinatario?.Endereco == null ? nfe.Emitente.Endereco.UF : nfe.Destinatario?.Endereco.UF
                };
                
                // For emitters in MA, the consumption UF is always the emitter's UF, whatever the
                // recipient's address.
                if (nfe.Emitente.Endereco.UF == "MA") combustivel.UFCons = nfe.Emitente.Endereco.UF;

                // GLP products get pGLP fixed at 100. The unit value goes into vPart only on model
                // 55.
                if (Anp_GLP.Contains(item.IdAnp))
                {
                    combustivel.pGLP = new decimal(100).FormatValue(2);
                    if (nfe.Identificacao.mod.Equals("55"))
                    {
                        combustivel.vPart = item.ValorUnitario.FormatValue(2);
                    }
                }
                
                if (item.IsCombustivel)
                {
                    // The ad rem rate is taken from the item, then from the ANP record, then 0.
                    // pBio is set only when the ANP record's flag is 1 and that rate is positive.
                    var alRemICMS = (double)(item.AlAdRem ?? anp?.S074_AdRemICMS ?? 0);
                    
                    if (anp.S074_pBio == 1 && alRemICMS > 0) 
                        combustivel.pBio = alRemICMS.FormatValue(4);
                    
                    // Biodiesel ANP ids get one origin entry: the company's UF, indImport "0" and
                    // 100% origin.
                    if (Anp_Biodisel.Contains(anp.S074_ID))
                        combustivel.origComb = [new NFe_LA18() { cUFOrig = base.GetUfEmpresa.C005_ID.ToString(), indImport = "0", pOrig = new decimal(100).FormatValue(4) }];
                    
                    // Meter readings are produced only for CFOPs 5.667 and 5.656 when LMC is not
                    // hidden for the item.
                    if (new[] { "5.667", "5.656" }.Contains(item.Cfop) && item.IsOcultarLMC == false)
                    {
                        if (!string.IsNullOrEmpty(item.Tanque))
                        {
                            combustivel.encerrante = new NFe_LA11() { nBico = item.Bico, nTanque = item.Tanque };

                            // The starting reading is back-computed from the final one. For
                            // example, vEncFin 1500 and QCom 40 give vEncIni 1460. Without a final
                            // reading, fixed values 0 and 1 are used.
                            if (item.vEncFin > 0)
                            {
                                combustivel.encerrante.vEncIni = (item.vEncFin - item.QCom.Value).FormatEncerrante();
                                combustivel.encerrante.vEncFin = item.vEncFin.FormatEncerrante();
                            }
                            else
                            {
                                combustivel.encerrante.vEncIni = 0d.FormatEncerrante();
                                combustivel.encerrante.vEncFin = 1d.FormatEncerrante();
                            }

                            // The pump id comes from the pump matching the item's tank and nozzle
                            // code. Failing that, it comes from the automation sale with the
                            // item's CodigoVenda. If neither exists, an InvalidDataException names
                            // the product.
                            var bomba = DbContext.Bombas.FirstOrDefault(b => b.Tanque == item.Tanque && b.Codigo == item.Bico);
                            if (bomba != null)
                            {
                                combustivel.encerrante.nBomba = bomba.IDBomba;
                            }
                            else
                            {
                                var venda = DbContext.Movimentacoes_em_Vendas_Automacao.FirstOrDefault(a => a.IDVenda == item.CodigoVenda);

                                if (venda == null)
                                    throw new InvalidDataException(
                                        $"Não foi possivel obter o IDBomba por não existir Bomba vinculado a venda e nem mesmo Mov. de Abastecimento vinculado a venda, para o produto {item.CProd}-{item.XProd}!");

                                combustivel.encerrante.nBomba = venda.IDBomba;
                            }
                        }
                        else
                        {
                            // Without a tank on the item, it uses the first active tank whose fuel
                            // id equals the product code and that tank's first pump. The nozzle
                            // and pump number are both taken from the pump's code, with readings 0
                            // and 1.
                            var tanque = DbContext.Tanques.FirstOrDefault(t => t.IDCombustivel.Equals(item.CProd) && !t.Desativado.Value);
                            var bomba = tanque.Bombas.FirstOrDefault();
                            combustivel.encerrante = new NFe_LA11()
                            {
                                nBico = bomba.Codigo, nBomba = bomba.Codigo, nTanque = bomba.Tanque,
                                vEncIni = 0d.FormatEncerrante(), vEncFin = 1d.FormatEncerrante()
                            };
                        }
                    }
                }
            }

            return combustivel;
        }

        /// <summary>
        /// The group with CST and class is always created. The IBS/CBS detail is added only when no
        /// entry is NaoSeAplica and some entry is NormalCBSIBS. The municipal IBS part is zero, and
        /// the group's Valor equals the state IBS value. Both taxes share the CBS base.
        /// </summary>
        private void Produtos_Imposto_CBS_IBS(NFe_M tax, ProductNFe item)
        {
            tax.IBSCBS = new NFe_UB_12 { CST = item.CstTrib, ClasseTributaria = item.ClassTrib };
            
            if (!item.eTributacoes!.Any(a => a == enumGpRefTrib.NaoSeAplica))
            {
                if (item.eTributacoes!.Any(a => a == enumGpRefTrib.NormalCBSIBS))
                {
                    tax.IBSCBS.IBSCBS = new NFe_UB_15
                    {
                        BaseCalculo = item.BaseCalculo_CBS.FormatValue(2),
                        IBS_Uf = new NFe_UB_17
                        {
                            Aliquota = item.Aliquota_IBS.FormatValue(4),
                            Valor = item.Valor_IBS.FormatValue(2)
                        },
                        IBS_Mun = new NFe_UB_36
                        {
                            Aliquota = decimal.Zero.FormatValue(4),
                            Valor = decimal.Zero.FormatValue(2)
                        },
                        Valor = item.Valor_IBS.FormatValue(2),
                        CBS = new NFe_UB_55
                        {
                            Aliquota = item.Aliquota_CBS.FormatValue(4),
                            Valor = item.Valor_CBS.FormatValue(2)
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Maps CST 01 and 02 to S02, with rate, base and value from the item. CST 04 to 09 map to
        /// S04 with the CST only. The listed codes 75, 98, 49, 99, 70 and 73 map to S05 with zero
        /// rate and value and the product value as base. Any other code, including null, throws
        /// NotImplementedException.
        /// </summary>
        private void Produtos_Imposto_COFINS(NFe_M tax, ProductNFe item)
        {
            switch (item.CstCofins)
            {
                case "01":
                case "02":
                    tax.COFINS = new NFe_S
                    {
                        S02 = new NFe_S02()
                        {
                            CST = item.CstCofins,
                            pCOFINS = item.AlCofins.Value.FormatValue(2),
                            vBC = item.BcCofins.Value.FormatValue(2),
                            vCOFINS = item.VlCofins.Value.FormatValue(2)
                        }
                    };
                    break;
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                    tax.COFINS = new NFe_S
                    {
                        S04 = new NFe_S04
                        {
                            CST = item.CstCofins
                        }
                    };

                    break;
                case "75":
                case "98":
                case "49":
                case "99":
                case "70":
                case "73":
                    tax.COFINS = new NFe_S
                    {
                        S05 = new NFe_S05
                        {
                            CST = item.CstCofins,
                            pCOFINS = decimal.Parse("0").FormatValue(2),
                            vBC = item.VProd.Value.FormatValue(2),
                            vCOFINS = decimal.Parse("0").FormatValue(2)
                        }
                    };
                    break;
                default:
                    throw new NotImplementedException("CST do Cofins " + item.CstCofins + " não implementado.");
            }
        }
    }
}
