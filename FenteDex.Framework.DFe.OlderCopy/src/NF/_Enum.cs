/*
 * Holds payment enums whose explicit values are the codes themselves, so a cast of an unlisted
 * number such as 14 still compiles but matches no named member.
 */
namespace FenteDex.Framework.DFe.NF
{
    public enum Enum_NFe_YA01_tPag
    {
        Dinheiro = 1,
        Cheque = 2,
        CartaoCredito = 3,
        CartaoDebito = 4,
        CreditoLoja = 5,
        ValeAlimentacao = 10,
        ValeRefeicao = 11,
        ValePresente = 12,
        ValeCombustivel = 13,
        BoletoBancario = 15,
        DepositoBancario = 16,
        PagamentoInstantaneo_PIX = 17,
        TransferenciaBancariaCarteiraDigital = 18,
        ProgramaFidelidade_Cashback_CreditoVirtual = 19,
        SemPagamento = 90,
        Outros = 99
    }
    /// <summary>
    /// Starts at 0, so a default-initialised value reads as Vista.
    /// </summary>
    public enum Enum_NFe_YA01_indPag
    {
        Vista = 0,
        Prazo = 1
    }
    public enum Enum_NFe_YA04_tpIntegra
    {
        //1=TEF Dedicado; 2=POS/TEF Operador 
        Tef = 1,
        Pos = 2
    }

}
