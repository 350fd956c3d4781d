/*
 * Report layouts with Display names, numbered 1 to 12 in declaration order. There is no zero
 * member, so default(enum_Pos_Reports) is an unnamed 0.
 */
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Pos_Reports
    {
        [Display(Name = "Rodape - BeltaDex")]
        Rodape = 1,

        [Display(Name = "Cabeçalho - BeltaDex")]
        Cabecalho = 2,

        [Display(Name = "DFe [Documento Fiscal Eletronico]")]
        DFe = 3,

        /// <summary>
        /// The Recibo_ members sit at 4 to 7 and at 12, so receipts do not form one contiguous
        /// range.
        /// </summary>
        [Display(Name = "Recibo [Requisição]")]
        Recibo_Requisicao = 4,

        [Display(Name = "Recibo [Cheque]")]
        Recibo_Cheque = 5,

        [Display(Name = "Recibo [Crédito]")]
        Recibo_Credito = 6,

        [Display(Name = "Recibo [Vale Frete]")]
        Recibo_ValeFrete = 7,

        /// <summary>
        /// Display names are short labels that can differ from identifiers:
        /// Funcionario_AbastecimentoEmAberto shows Abs. Aberto.
        /// </summary>
        [Display(Name = "Abs. Aberto")]
        Funcionario_AbastecimentoEmAberto = 8,

        [Display(Name = "Caixa Forma Pgto")]
        Funcionario_CaixaFormasPagamento = 9,

        [Display(Name = "Vendas de Produto")]
        Funcionario_VendasPorProduto = 10,

        [Display(Name = "POS Desconhecido")]
        PosDesconhecido = 11,

        [Display(Name = "Recibo [Carteira Digital]")]
        Recibo_CarteiraDigital = 12
    }
}
