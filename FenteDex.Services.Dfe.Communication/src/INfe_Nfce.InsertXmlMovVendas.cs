/*
 * Turns one item line of an electronic invoice (NF-e/NFC-e) into a Movimentacoes_em_Vendas row and
 * stages it in the EF Core context. It first resolves the local product, either through the
 * orphan-product mapping or by falling back to InsertXml_AddProduct. It then fills the row with
 * fixed defaults and overlays values from the XML in a set order: fuel pump data, discounts and
 * surcharges, the buyer, PIS/COFINS, ICMS and finally the payment letters. Each call adds exactly
 * one row and saves nothing itself.
 */
using System;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Net.Http;
using System.Net.Mail;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.CommonsBase.Commons;  
using FenteDex.Framework.Infra;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce : ServiceController, IService  
    {
        /// <summary>
        /// One call per invoice item. ecf supplies IdPdv, codigovenda links the row to its sale,
        /// and datamovimento is split into a date part and a time part. pgtos covers the whole
        /// note, not just this item. orphanProducts maps XML descriptions to local product codes.
        /// </summary>
        private void InsertXml_AddMovVendas(ContextModel dbContext, NFe_H item, NFe_E destinatario, List<NFe_YA01> pgtos, Impressoras_Fiscais ecf, int codigovenda, DateTime datamovimento, int numeronf, string cnpjemitente, ObservableCollection<OrphanProduct> orphanProducts)
        {
            // The company is looked up by exact CNPJ match. It is read only in the COFINS S03/S04
            // and PIS Q03/Q04 branches, so a company with this CNPJ must exist whenever an item
            // uses one of those groups.
            Empresa empresa = dbContext.Empresa.FirstOrDefault(p => p.CNPJ.Equals(cnpjemitente));
            Produtos produto = null;
            // The orphan mapping is consulted only when it has entries. With an empty collection
            // the product always comes from InsertXml_AddProduct below.
            if (orphanProducts.Any())
            {
                // The entry's Description must start with the XML xProd, and the first such entry
                // wins. For example, xProd "ABC" matches a Description of "ABC 1L".
                OrphanProduct orpP = orphanProducts.FirstOrDefault(p => p.Description.StartsWith(item.Produto.xProd));
                if (orpP == null) 
                {
                    // When a mapping exists but has no entry for this item, the throw stops the
                    // method before anything is added to the context.
                    throw new InvalidOperationException($"O produto com código {item.Produto.cProd} não pode ser encontrado!");
                }
                // An entry with an empty IdTS, or an IdTS that matches no product code, leaves
                // produto null, so the fallback below runs.
                if (!string.IsNullOrEmpty(orpP.IdTS))
                {
                    produto = dbContext.Produtos.FirstOrDefault(p => p.Codigo.Equals(orpP.IdTS));
                }
            }
            if (produto == null)
            {
                // From here on produto is whatever InsertXml_AddProduct returns, and the
                // initializer below reads its code, description, unit and tax fields directly.
                produto = InsertXml_AddProduct(dbContext, item);
            }

            // Both dates keep only the date part, and Hora_Movimento keeps only the time on the
            // fixed day 1900-01-01. So 14:05:30 on any day becomes 1900-01-01 14:05:30.
            // Valor_Custo and Valor_Unitario both take vUnCom, while Valor_Venda takes the line
            // total vProd. Codigo_Item needs nItem to parse as an int. S010_ID turns CFOP "5102"
            // into "5.102", which needs a CFOP of at least one character. Tax and customer fields
            // start at zero or empty and are overwritten below.
            Movimentacoes_em_Vendas movVendasItem = new Movimentacoes_em_Vendas
            {
                IdPdv = ecf.Codigo,
                Codigo_Produto = produto.Codigo,
                IdVenda = codigovenda,
                Cupom_Complementar = false,
                Data_ECF = datamovimento.Date,
                Data_Movimento = datamovimento.Date,
                Hora_Movimento = DateTime.Parse($"1900-01-01 {datamovimento.ToString("HH:mm:ss")}"),
                Descricao = produto.Descrição,
                ECF = false,
                Estornado = false,
                Numero_Cupom_Fiscal = 0,
                Numero_Documento = 0,
                Qtde = item.Produto.qCom.ToDouble(),
                Terceiros = false,
                Tipo = produto.IsCombustivel ? "C" : "P",
                Transferencia = false,
                Valor_Custo = item.Produto.vUnCom.ToDouble(),
                Valor_Venda = item.Produto.vProd.ToDouble(),
                NF = true,
                Numero_NF = numeronf,
                Automacao = false,
                Codigo_Item = int.Parse(item.nItem),
                Situacao_Tributaria = produto.Situação_Tributária,
                IAT = "A",
                IPPT = "T",
                Unidade = produto.Unidade,
                CCF = 0,
                GNF = 0,
                Valor_Unitario = item.Produto.vUnCom.ToDouble(),
                IDProduto = produto.Codigo,
                S010_ID = item.Produto.CFOP.Insert(1, "."),
                IsNFAvulsa = false,
                IsNFTerceiro = false,
                Aliquota = 0d,
                Cliente = string.Empty,
                CPF_CNPJ = string.Empty,
                Placa = string.Empty,
                NomeDoCliente = string.Empty,
                ValorDiferencaArredondamento = 0,
                ValorAcrescimoNoItem = 0,
                ValorDescontoNoItem = 0,
                Valor_Acrescimo_SemRateio = 0,
                Valor_Desconto_SemRateio = 0,
                TotalizadorParcial = string.Empty,
                Forma_Pagto = string.Empty,
                LeituraDoEncerrante = 0D,
                Valor_ICMS = decimal.Zero,
                
                BaseDeCalculo_ICMS = decimal.Zero
            };

            // A fuel group with encerrante data takes priority over the pump lookup. When it is
            // present, the pump table is not queried at all.
            if (item.Produto.Combustiveis?.encerrante != null)
            {
                NFe_LA01 combustivel = item.Produto.Combustiveis;
                // LeituraDoEncerrante holds the final reading vEncFin, and Tanque holds the tank
                // number from the XML.
                movVendasItem.LeituraDoEncerrante = combustivel.encerrante.vEncFin.ToDouble();
                movVendasItem.Tanque = combustivel.encerrante.nTanque;
                // Codigo_Produto is overwritten with the nozzle number nBico. IDProduto still
                // holds the product code from the initializer.
                movVendasItem.Codigo_Produto = combustivel.encerrante.nBico;
            }
            else if (produto.IsCombustivel)
            {
                // For a fuel product without encerrante data, the first pump whose tank holds this
                // product supplies both the code and the tank. If no pump matches, Codigo_Produto
                // keeps the product code and Tanque stays unset.
                var bomba = dbContext.Bombas.FirstOrDefault(e => e.Tanques.IDCombustivel == produto.Codigo);
                if (bomba != null)
                {
                    movVendasItem.Codigo_Produto = bomba.Codigo;
                    movVendasItem.Tanque = bomba.Tanque;
                }
            }
            // A missing vOutro or vDesc counts as 0. These are the item-level surcharge and
            // discount values.
            movVendasItem.Valor_Acrescimo = item.Produto.vOutro != null ? item.Produto.vOutro.ToDouble() : 0D;
            movVendasItem.Valor_Desconto = item.Produto.vDesc != null ? item.Produto.vDesc.ToDouble() : 0D;
            // ValorTotalImpostos is assigned only when vTotTrib is present. Otherwise the property
            // keeps whatever value the entity starts with.
            if (item.Imposto.vTotTrib != null)
            {
                movVendasItem.ValorTotalImpostos = item.Imposto.vTotTrib.ToDecimal();
            }
            // Without a buyer, the empty Cliente, CPF_CNPJ, NomeDoCliente and Placa values from
            // the initializer remain.
            if (destinatario != null)
            {
                // A CPF takes precedence over a CNPJ, and the chosen value is normalised with
                // ToCPFCNPJ before the lookup.
                string szCnpfCnpj = destinatario.CPF ?? destinatario.CNPJ;
                szCnpfCnpj = szCnpfCnpj.ToCPFCNPJ();
                // A customer matches on either CPF or CGC. When none matches, Cliente is empty,
                // but the document number and the name from the XML are still stored.
                Clientes cliente = dbContext.Clientes.FirstOrDefault(c => c.CPF.Equals(szCnpfCnpj) || c.CGC.Equals(szCnpfCnpj));
                movVendasItem.Cliente = cliente == null ? string.Empty : cliente.Codigo;
                movVendasItem.CPF_CNPJ = szCnpfCnpj.ToCPFCNPJ();
                movVendasItem.NomeDoCliente = destinatario.xNome;
                movVendasItem.Placa = string.Empty;
            }

            #region COFINS
            // The COFINS variants are tested in order S02, S03, S04, S05, and only the first one
            // present is applied. If COFINS is absent or has none of these groups, every COFINS
            // field keeps its initial state. In S02 and S05, each of rate, base and value is
            // copied only when its XML string is non-empty.
            if (item.Imposto.COFINS?.S02 != null)
            {
                movVendasItem.CST_COFINS = item.Imposto.COFINS.S02.CST;
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S02.pCOFINS))
                {
                    movVendasItem.Aliquota_COFINS = item.Imposto.COFINS.S02.pCOFINS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S02.vBC))
                {
                    movVendasItem.BaseDeCalculo_COFINS = item.Imposto.COFINS.S02.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S02.vCOFINS))
                {
                    movVendasItem.ValorCOFINS = item.Imposto.COFINS.S02.vCOFINS.ToDecimal();
                }
            }
            else if (item.Imposto.COFINS?.S03 != null)
            {
                // S03 takes its rate from the company, not from the XML. Its base is qBCProd, a
                // quantity, rather than a money base.
                movVendasItem.Aliquota_COFINS = empresa.AliquotaCOFINS;
                movVendasItem.CST_COFINS = item.Imposto.COFINS.S03.CST;
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S03.qBCProd))
                {
                    movVendasItem.BaseDeCalculo_COFINS = item.Imposto.COFINS.S03.qBCProd.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S03.vCOFINS))
                {
                    movVendasItem.ValorCOFINS = item.Imposto.COFINS.S03.vCOFINS.ToDecimal();
                }
            }
            else if (item.Imposto.COFINS?.S04 != null)
            {
                // S04 also uses the company rate but forces both base and value to zero.
                movVendasItem.Aliquota_COFINS = empresa.AliquotaCOFINS;
                movVendasItem.CST_COFINS = item.Imposto.COFINS.S04.CST;
                movVendasItem.BaseDeCalculo_COFINS = decimal.Zero;
                movVendasItem.ValorCOFINS = decimal.Zero;
            }
            else if (item.Imposto.COFINS?.S05 != null)
            {
                movVendasItem.CST_COFINS = item.Imposto.COFINS.S05.CST;
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S05.pCOFINS))
                {
                    movVendasItem.Aliquota_COFINS = item.Imposto.COFINS.S05.pCOFINS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S05.vBC))
                {
                    movVendasItem.BaseDeCalculo_COFINS = item.Imposto.COFINS.S05.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.COFINS.S05.vCOFINS))
                {
                    movVendasItem.ValorCOFINS = item.Imposto.COFINS.S05.vCOFINS.ToDecimal();
                }                
            }
            #endregion COFINS

            #region PIS
            // PIS follows the same first-match order as COFINS (Q02, Q03, Q04, Q05). Its CST goes
            // into CST_PISCOFINS, separate from CST_COFINS.
            if (item.Imposto.PIS?.Q02 != null)
            {
                movVendasItem.CST_PISCOFINS = item.Imposto.PIS.Q02.CST;
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q02.pPIS))
                {
                    movVendasItem.Aliquota_PIS = item.Imposto.PIS.Q02.pPIS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q02.vBC))
                {
                    movVendasItem.BaseDeCalculo_PIS = item.Imposto.PIS.Q02.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q02.vPIS))
                {
                    movVendasItem.ValorPIS = item.Imposto.PIS.Q02.vPIS.ToDecimal();
                }
            }
            else if (item.Imposto.PIS?.Q03 != null)
            {
                // Q03 mirrors COFINS S03: the rate comes from the company, and the base is the
                // quantity qBCProd.
                movVendasItem.Aliquota_PIS = empresa.AliquotaPIS;
                movVendasItem.CST_PISCOFINS = item.Imposto.PIS.Q03.CST;
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q03.qBCProd))
                {
                    movVendasItem.BaseDeCalculo_PIS = item.Imposto.PIS.Q03.qBCProd.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q03.vPIS))
                {
                    movVendasItem.ValorPIS = item.Imposto.PIS.Q03.vPIS.ToDecimal();
                }
            }
            else if (item.Imposto.PIS?.Q04 != null)
            {
                // Q04 mirrors COFINS S04, with the company rate and a zero base and value.
                movVendasItem.Aliquota_PIS = empresa.AliquotaPIS;
                movVendasItem.CST_PISCOFINS = item.Imposto.PIS.Q04.CST;
                movVendasItem.BaseDeCalculo_PIS = decimal.Zero;
                movVendasItem.ValorPIS = decimal.Zero;
            }
            else if (item.Imposto.PIS?.Q05 != null)
            {
                movVendasItem.CST_PISCOFINS = item.Imposto.PIS.Q05.CST;
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q05.pPIS))
                {
                    movVendasItem.Aliquota_PIS = item.Imposto.PIS.Q05.pPIS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q05.vBC))
                {
                    movVendasItem.BaseDeCalculo_PIS = item.Imposto.PIS.Q05.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.PIS.Q05.vPIS))
                {
                    movVendasItem.ValorPIS = item.Imposto.PIS.Q05.vPIS.ToDecimal();
                }
            }
            #endregion PIS

            #region ICMS
            // The ICMS group is dereferenced without a null check, so every item must carry one.
            // The variants are tested in a fixed order, and the first one present sets CST_ICMS,
            // the TotalizadorParcial letters and the rate fields.
            if (item.Imposto.ICMS.ICMS00 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS00.CST;
                // CST 00, 10 and 20 are all classed "TT" and fill the ordinary ICMS rate, base and
                // value, each only when its string is non-empty.
                movVendasItem.TotalizadorParcial = "TT";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS00.pICMS))
                {
                    movVendasItem.Aliquota = item.Imposto.ICMS.ICMS00.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS00.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS = item.Imposto.ICMS.ICMS00.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS00.vICMS))
                {
                    movVendasItem.Valor_ICMS = item.Imposto.ICMS.ICMS00.vICMS.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMS10 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS10.CST;
                movVendasItem.TotalizadorParcial = "TT";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS10.pICMS))
                {
                    movVendasItem.Aliquota = item.Imposto.ICMS.ICMS10.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS10.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS = item.Imposto.ICMS.ICMS10.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS10.vICMS))
                {
                    movVendasItem.Valor_ICMS = item.Imposto.ICMS.ICMS10.vICMS.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMS20 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS20.CST;
                movVendasItem.TotalizadorParcial = "TT";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS20.pICMS))
                {
                    movVendasItem.Aliquota = item.Imposto.ICMS.ICMS20.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS20.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS = item.Imposto.ICMS.ICMS20.vBC.ToDecimal();                    
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS20.vICMS))
                {
                    movVendasItem.Valor_ICMS = item.Imposto.ICMS.ICMS20.vICMS.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMS30 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS30.CST;
                // CST 30 is classed "II" but still copies the ordinary ICMS rate, base and value
                // when present.
                movVendasItem.TotalizadorParcial = "II";
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS30.pICMS))
                {
                    movVendasItem.Aliquota = item.Imposto.ICMS.ICMS30.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS30.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS = item.Imposto.ICMS.ICMS30.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS30.vICMS))
                {
                    movVendasItem.Valor_ICMS = item.Imposto.ICMS.ICMS30.vICMS.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMS40 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS40.CST;
                movVendasItem.TotalizadorParcial = "II";
                // CST 40, 51, 60 and 61 read no values from the XML. The rate comes from the
                // product, and the base and value stay at zero. Their classes are "II", "NN", "FF"
                // and "FF".
                movVendasItem.Aliquota = produto.Alíquota;
            }
            else if (item.Imposto.ICMS.ICMS51 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS51.CST;
                movVendasItem.TotalizadorParcial = "NN";
                movVendasItem.Aliquota = produto.Alíquota;
            }
            else if (item.Imposto.ICMS.ICMS60 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS60.CST;
                movVendasItem.TotalizadorParcial = "FF";
                movVendasItem.Aliquota = produto.Alíquota;
            }
            else if (item.Imposto.ICMS.ICMS61 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS61.CST;
                movVendasItem.TotalizadorParcial = "FF";
                movVendasItem.Aliquota = produto.Alíquota;
            }
            else if (item.Imposto.ICMS.ICMS70 != null)
            {
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS70.CST;
                movVendasItem.TotalizadorParcial = "FF";
                // For CST 70 the XML pICMS, vBC and vICMS go into the ST fields, not the ordinary
                // ICMS fields. All three assignments are gated on pICMS being non-empty.
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS70.pICMS))
                {
                    movVendasItem.Aliquota_ICMS_ST = item.Imposto.ICMS.ICMS70.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS70.pICMS))
                {
                    movVendasItem.BaseDeCalculo_ICMS_ST = item.Imposto.ICMS.ICMS70.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS70.pICMS))
                {
                    movVendasItem.Valor_ICMS_ST = item.Imposto.ICMS.ICMS70.vICMS.ToDecimal();
                }                
            }
            else if (item.Imposto.ICMS.ICMS90 != null)
            {
                // CST 90 also writes the XML rate, base and value into the ST fields, each guarded
                // by its own non-empty check.
                movVendasItem.CST_ICMS = item.Imposto.ICMS.ICMS90.CST;
                movVendasItem.TotalizadorParcial = "FF";
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS90.pICMS))
                {
                    movVendasItem.Aliquota_ICMS_ST = item.Imposto.ICMS.ICMS90.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS90.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS_ST = item.Imposto.ICMS.ICMS90.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS90.vICMS))
                {
                    movVendasItem.Valor_ICMS_ST = item.Imposto.ICMS.ICMS90.vICMS.ToDecimal();
                }                
            }
            else if (item.Imposto.ICMS.ICMSSN101 != null) // Tributado com permissão de crédito 
            {
                // Simples Nacional CSOSN groups are translated into a regular CST code and class.
                // Here 101 becomes CST "00" with "TT".
                movVendasItem.CST_ICMS = "00";
                movVendasItem.TotalizadorParcial = "TT";
            }
            else if (item.Imposto.ICMS.ICMSSN102 != null)
            {
                // The ICMSSN102 group is split by its CSOSN value: 103 becomes "20"/"TT", 300
                // becomes "50"/"NN" and 400 becomes "51"/"NN". Every other value, 102 included,
                // falls to "10"/"TT".
                switch (item.Imposto.ICMS.ICMSSN102.CSOSN)
                {
                    case "103":
                        movVendasItem.CST_ICMS = "20";
                        movVendasItem.TotalizadorParcial = "TT";
                        break;
                    case "300":
                        movVendasItem.CST_ICMS = "50";
                        movVendasItem.TotalizadorParcial = "NN";
                        break;
                    case "400":
                        movVendasItem.CST_ICMS = "51";
                        movVendasItem.TotalizadorParcial = "NN";
                        break;
                    default:
                        movVendasItem.CST_ICMS = "10";
                        movVendasItem.TotalizadorParcial = "TT";
                        break;
                }
            }
            else if (item.Imposto.ICMS.ICMSSN201 != null)
            {
                // CSOSN 201 becomes CST "30"/"II" and fills only the ST fields from pICMSST, vBCST
                // and vICMSST.
                movVendasItem.CST_ICMS = "30";
                movVendasItem.TotalizadorParcial = "II";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN201.pICMSST))
                {
                    movVendasItem.Aliquota_ICMS_ST = item.Imposto.ICMS.ICMSSN201.pICMSST.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN201.vBCST))
                {
                    movVendasItem.BaseDeCalculo_ICMS_ST = item.Imposto.ICMS.ICMSSN201.vBCST.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN201.vICMSST))
                {
                    movVendasItem.Valor_ICMS_ST = item.Imposto.ICMS.ICMSSN201.vICMSST.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMSSN500 != null)
            {
                // CSOSN 500 becomes CST "60"/"FF" and fills only the ST fields.
                movVendasItem.CST_ICMS = "60";
                movVendasItem.TotalizadorParcial = "FF";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN500.pICMSST))
                {
                    movVendasItem.Aliquota_ICMS_ST = item.Imposto.ICMS.ICMSSN500.pICMSST.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN500.vBCST))
                {
                    movVendasItem.BaseDeCalculo_ICMS_ST = item.Imposto.ICMS.ICMSSN500.vBCST.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN500.vICMSST))
                {
                    movVendasItem.Valor_ICMS_ST = item.Imposto.ICMS.ICMSSN500.vICMSST.ToDecimal();
                }
            }
            else if (item.Imposto.ICMS.ICMSSN900 != null)
            {
                // CSOSN 900 becomes CST "90"/"FF". It is the only Simples Nacional branch that
                // fills both the ordinary and the ST rate, base and value.
                movVendasItem.CST_ICMS = "90";
                movVendasItem.TotalizadorParcial = "FF";

                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.pICMS))
                {
                    movVendasItem.Aliquota = item.Imposto.ICMS.ICMSSN900.pICMS.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.vBC))
                {
                    movVendasItem.BaseDeCalculo_ICMS = item.Imposto.ICMS.ICMSSN900.vBC.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.vICMS))
                {
                    movVendasItem.Valor_ICMS = item.Imposto.ICMS.ICMSSN900.vICMS.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.pICMSST))
                {
                    movVendasItem.Aliquota_ICMS_ST = item.Imposto.ICMS.ICMSSN900.pICMSST.ToDouble();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.vBCST))
                {
                    movVendasItem.BaseDeCalculo_ICMS_ST = item.Imposto.ICMS.ICMSSN900.vBCST.ToDecimal();
                }
                if(!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.vICMSST))
                {
                    movVendasItem.Valor_ICMS_ST = item.Imposto.ICMS.ICMSSN900.vICMSST.ToDecimal();
                }
            }
            else
            {
                // When no known ICMS group is present, the product's CST_Saida is used.
                // TotalizadorParcial then stays empty and Aliquota stays 0.
                if (produto != null)
                {
                    movVendasItem.CST_ICMS = produto.CST_Saida;
                }
            }
            #endregion ICMS

            #region MEIOS DE PAGAMENTO
            // Payments become a string of one-letter codes, each letter appearing at most once and
            // kept in order of first appearance.
            StringBuilder v = new StringBuilder();
            foreach (NFe_YA01 p in pgtos)
            {
                string strFP = string.Empty;
                // Any payment with card data counts as "A", whatever its tPag. Otherwise tPag "02"
                // gives "C", "05" gives "R", "99" gives "Q" and everything else gives "D".
                if (p.card != null)
                {
                    strFP = "A";
                }
                else
                {
                    switch (p.tPag)
                    {
                        case "02":
                            strFP = "C";
                            break;
                        case "05":
                            strFP = "R";
                            break;
                        case "99":
                            strFP = "Q";
                            break;
                        default:
                            strFP = "D";
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(strFP))
                {
                    // Duplicates are skipped by searching the letters built so far. For example,
                    // payments with tPag "01", a card, and "01" again give "DA".
                    if (!v.ToString().Contains(strFP))
                    {
                        v.Append(strFP);
                    }
                }
            }
            // An empty payment list leaves Forma_Pagto empty. After this the row is only added to
            // the context, so it reaches the database only when the context is saved.
            movVendasItem.Forma_Pagto = v.ToString();
            #endregion MEIOS DE PAGAMENTO

            // Adiciona no banco de dados
            dbContext.Movimentacoes_em_Vendas.Add(movVendasItem);
        }
    }
}
