/*
 * Receipt and fiscal document layouts. Only the first two members have explicit values.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_T039_EscPos
    {
        NFe = 0,
        NFCe = 1,
        /// <summary>
        /// Each Recibo member takes the previous value plus one, so this is 2 and
        /// Recibo_LeituraQrCode is 15. Inserting a member shifts every later code.
        /// </summary>
        Recibo_Requisicao,
        Recibo_Credito,
        Recibo_Sangria,
        Recibo_Reforco,
        Recibo_Terceiro,
        Recibo_CreditoUtilizacao,
        Recibo_Brinde,
        Recibo_DeliveryTicket,
        Recibo_BrindeVoucher,
        Recibo_BrindePontos,
        Recibo_Sat,
        Recibo_Cartao,
        Recibo_CarteiraDigital,
        Recibo_LeituraQrCode,
    }
}
