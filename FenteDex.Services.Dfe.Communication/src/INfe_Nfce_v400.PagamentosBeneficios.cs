/*
 * Builds the billing, payment, access-key and tax-benefit parts of an NF-e/NFC-e document object
 * (nfe) from a request record (t008) and queries through DbContext. Faturas adds one consolidated
 * invoice from the receivables tied to the note's sales. FormasPgto fills payment details and
 * change from the payment and change image tables. FinalizacaoDF builds the access key and Id from
 * identification and issuer fields it reads from nfe, so those must already be filled.
 * CodigoBeneficio chooses a per-state rule that returns an item's benefit code from its CST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FenteDex.Services.Dfe.Communication;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using Microsoft.EntityFrameworkCore;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        #region Faturas

        /// <summary>
        /// Sets nfe.Cobranca only when the note model asks for payment forms to be printed and at
        /// least one receivable exists; otherwise Cobranca is left untouched.
        /// </summary>
        private void Faturas(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirFPGT == true && t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsImprimirFPGT)
            {
                #region Queries

                // Links each item of the note (Codigo_NF equal to T008_IDNF) to receivables
                // sharing its sale code; the query is deferred and runs on Any and again on each
                // Sum.
                var contasAReceber = from nfiI in DbContext.NotasFiscais_Itens
                                     join crb in DbContext.Contas_a_Receber
                                              on new { Venda = nfiI.Codigo_Venda }
                                              equals new { Venda = (int)crb.Código_Venda }
                                     where nfiI.Codigo_NF == t008.T008_IDNF
                                     select new
                                     {
                                         Codigo_Nf = (int)nfiI.Codigo_Venda,
                                         Numero_Fatura = crb.Número_Fatura,
                                         Data_Vencimento = crb.Data_Vencimento,
                                         Valor_Fatura = (decimal)crb.Valor,
                                     };

                #endregion

                // With no matching receivable the invoice group is omitted rather than emitted
                // with zero values.
                if (contasAReceber.Any())
                {
                    #region Prencimento NFe

                    // A single invoice numbered "001" totals all receivables; with no discount,
                    // original and net values are the same sum, e.g. 100.00 and 50.00 give 150.00
                    // for both.
                    nfe.Cobranca = new NFe_Y()
                    {
                        Fatura = new NFe_Y02()
                        {
                            nFat = "001",
                            vOrig = contasAReceber.Sum(f => f.Valor_Fatura).FormatValue(),
                            vDesc = new double().FormatValue(),
                            vLiq = contasAReceber.Sum(f => f.Valor_Fatura).FormatValue(),
                        },
                    };

                    #endregion
                }
            }
        }

        #endregion

        #region FormasPgto

        /// <summary>
        /// Replaces any earlier nfe.Pagamento, adds one or more detail entries per sale and payment
        /// form, then sets the change value if change rows exist.
        /// </summary>
        private void FormasPgto(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            nfe.Pagamento = new NFe_YA() { Detalhes = new List<NFe_YA01>() };

            // Sale codes of the note's items, reused to filter both the payment and the change
            // tables.
            var idsVenda = t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(e => e.Codigo_Venda);
            var t011 = DbContext.T011_ImagemDosMeiosDePagtoUtilizados
                                .Where(fp => idsVenda.Contains(fp.IDVenda.Value));

            #region Query

            // Grouping by sale and form merges repeated rows of the same form, so two cash rows of
            // 20 and 30 for one sale become one entry of 50.
            var query = from fp in t011
                        group fp by new { fp.IDVenda, fp.T011_FormaDePagto }
                        into g
                        select new
                        {
                            IDVenda = g.Key.IDVenda,
                            FormaDePagto = g.Key.T011_FormaDePagto,
                            Percentual = g.Sum(p => p.T011_Percentual),
                            Valor = g.Sum(p => p.T011_Valor)
                        };

            #endregion

            if (query.Any())
            {
                foreach (var e in query)
                {
                    // Card forms are expanded by GetFormasPgtos_Cartao, which receives only the
                    // sale id, not the grouped value; other forms pass their name and summed
                    // value.
                    if (e.FormaDePagto.Contains("Cartão"))
                    {
                        nfe.Pagamento.Detalhes.AddRange(GetFormasPgtos_Cartao(e.IDVenda.Value));
                    }
                    else
                    {
                        nfe.Pagamento.Detalhes.AddRange(GetFormasPgtos_Outros(e.FormaDePagto, e.Valor));
                    }
                }
            }
            else
            {
                // When no payment rows exist, one detail with payment code 90 and zero value is
                // added so the list is never empty.
                nfe.Pagamento.Detalhes.Add(new NFe_YA01
                {
                    tPag = 90.ToString("00"),
                    vPag = ((double)0).FormatValue()
                });
            }

            #region Troco

            // Change rows are loaded for the same sales, and their values are summed into a single
            // vTroco.
            var imgTroco = DbContext.T012_ImagemDosMeiosDeTrocoUtilizados
                                    .Where(t => idsVenda.Contains(t.IDVenda.Value))
                                    .ToList();

            if (imgTroco.Any())
            {
                nfe.Pagamento.vTroco = imgTroco.Sum(t => t.T012_Valor).FormatValue();
            }

            #endregion
        }

        #endregion

        #region FinalizacaoDF

        /// <summary>
        /// Must run after identification and issuer fields are set; it writes cDV, nfe.Id, versao
        /// and the key stored on t008.
        /// </summary>
        private void FinalizacaoDF(NFe_A nfe, T008_Nfe_Solicitacoes t008)
        {
            StringBuilder id = new StringBuilder();

            // Prefers dhEmi and falls back to dEmi; DateTime.Parse throws if both are null or the
            // text cannot be parsed.
            var dtEmi = DateTime.Parse(nfe.Identificacao.dhEmi ?? nfe.Identificacao.dEmi);

            id.Append("NFe");
            id.Append(nfe.Identificacao.cUF);
            id.Append(dtEmi.ToString("yyMM"));
            id.Append(nfe.Emitente.CNPJ);
            id.Append(nfe.Identificacao.mod);
            // Series and number are zero-padded to fixed widths, e.g. serie "1" becomes "001" and
            // nNF "123" becomes "000000123"; int.Parse throws on non-numeric text.
            id.Append(int.Parse(nfe.Identificacao.serie).ToString("000"));
            id.Append(int.Parse(nfe.Identificacao.nNF).ToString("000000000"));
            id.Append(nfe.Identificacao.tpEmis);
            id.Append(nfe.Identificacao.cNF);
            // The check digit is computed over the key without the "NFe" prefix and then appended,
            // so it must come after all other parts.
            nfe.Identificacao.cDV = CalculatingDv(id.ToString().Substring(3));
            id.Append(nfe.Identificacao.cDV);

            // The stored access key drops the "NFe" prefix, while nfe.Id keeps it.
            t008.T008_ChaveAcesso = id.ToString().Substring(3);
            nfe.Id = id.ToString();
            nfe.versao = CONST_Versao;

            // Fills the technical-responsible block with fixed contact values, keeping only digits
            // of the CNPJ and cleaning the contact name.
            nfe.InformacoesRespTecnico = new NFe_ZD()
            {
                CNPJ = "00.000.000/0000-00".ToOnlyNumbers(),
                email = "desenvolvimento@software.example",
                fone = "6400000000",
                xContato = "Fulano de Tal / Ciclano de Tal".RemoveIlegalChars()
            };
        }

        #endregion

        #region CodigoBeneficio

        /// <summary>
        /// States without a case get null.
        /// </summary>
        private string CodigoBeneficio(string uf, string cst, string? codigoBeneficio)
        {
            switch (uf)
            {
                case "DF":
                    return CodigoBeneficio_DF(cst, codigoBeneficio);
                case "GO":
                    return CodigoBeneficio_GO(cst, codigoBeneficio);
                case "MG":
                    return CodigoBeneficio_MG(cst, codigoBeneficio);
                case "MS":
                    return CodigoBeneficio_MS(cst, codigoBeneficio);
                case "MT":
                    return CodigoBeneficio_MT(cst, codigoBeneficio);
                case "RR":
                    return CodigoBeneficio_RR(cst, codigoBeneficio);
                case "SP":
                    return CodigoBeneficio_SP(cst, codigoBeneficio);
                case "TO":
                    return CodigoBeneficio_TO(cst, codigoBeneficio);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Always null for DF; neither argument is used.
        /// </summary>
        private string CodigoBeneficio_DF(string cst, string? codigoBeneficio)
        {
            return null;
        }

        /// <summary>
        /// For CSTs 02, 53, 15 and 61 a missing or empty code falls back to "GO890004". CSTs 40 and
        /// 41 pass the given code through, even if null. CST 90 gets "SEM CBENEF", and any other
        /// CST gets null.
        /// </summary>
        private string CodigoBeneficio_GO(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "02":
                case "53":
                case "15":
                case "61":
                    if (string.IsNullOrEmpty(codigoBeneficio))
                    {
                        return "GO890004";
                    }
                    else
                    {
                        return codigoBeneficio;
                    }
                case "40":
                case "41":
                    return codigoBeneficio;
                case "90":
                    return "SEM CBENEF";
                default:
                    return null;
            }
        }

        /// <summary>
        /// CST "00" yields an empty string and any other CST yields null; the given code is
        /// ignored.
        /// </summary>
        private string CodigoBeneficio_MG(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same rule as MG: empty string for CST "00", null otherwise.
        /// </summary>
        private string CodigoBeneficio_MS(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same rule as MG: empty string for CST "00", null otherwise.
        /// </summary>
        private string CodigoBeneficio_MT(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same rule as MG: empty string for CST "00", null otherwise.
        /// </summary>
        private string CodigoBeneficio_RR(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same rule as MG: empty string for CST "00", null otherwise.
        /// </summary>
        private string CodigoBeneficio_SP(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same rule as MG: empty string for CST "00", null otherwise.
        /// </summary>
        private string CodigoBeneficio_TO(string cst, string? codigoBeneficio)
        {
            switch (cst)
            {
                case "00":
                    return "";
                default:
                    return null;
            }
        }

        #endregion
    }
}
