/*
 * Turns a free-text payment description and an amount into a single payment entry and returns it
 * as a one-element list. The payment code is chosen by case-insensitive substring matching on the
 * description. The cash-or-term indicator is then derived from that code.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        private List<NFe_YA01> GetFormasPgtos_Outros(string formaPgto, decimal valor)
        {
            var result = new List<NFe_YA01>();

            var pag = new NFe_YA01
            {
                vPag = valor.FormatValue(2),
                xPag = null
            };

            // The first matching keyword wins, so "cheque crédito" yields Cheque. The keywords
            // carry accents, so "credito" without the accent falls through to Outros.
            if (formaPgto.ToLower().Contains("dinheiro"))
                pag.tPag = ((int)FormasPagamento.Dinheiro).ToString("00");
            else if (formaPgto.ToLower().Contains("cheque"))
                pag.tPag = ((int)FormasPagamento.Cheque).ToString("00");
            else if (formaPgto.ToLower().Contains("crédito"))
                pag.tPag = ((int)FormasPagamento.CreditoLoja).ToString("00");
            else if (formaPgto.ToLower().Contains("alimentação"))
                pag.tPag = ((int)FormasPagamento.ValeAlimentacao).ToString("00");
            else if (formaPgto.ToLower().Contains("refeição"))
                pag.tPag = ((int)FormasPagamento.ValeRefeicao).ToString("00");
            else if (formaPgto.ToLower().Contains("presente"))
                pag.tPag = ((int)FormasPagamento.ValePresente).ToString("00");
            else if (formaPgto.ToLower().Contains("combustível"))
                pag.tPag = ((int)FormasPagamento.ValeCombustivel).ToString("00");
            else
            {
                // Only this fallback fills xPag, using the cleaned original text. Matched kinds
                // keep xPag null.
                pag.tPag = ((int)FormasPagamento.Outros).ToString("00");
                pag.xPag = formaPgto.RemoveIlegalChars();
            }

            // Only the Dinheiro code marks the payment as Vista. Every other kind, Outros
            // included, becomes Prazo.
            pag.indPag = pag.tPag == ((int)FormasPagamento.Dinheiro).ToString("00") ? ((int)IndicadorPagamento.Vista).ToString() : ((int)IndicadorPagamento.Prazo).ToString();

            result.Add(pag);

            return result;
        }
    }
}
