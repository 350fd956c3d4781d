using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// Values of the ESC ! n print mode byte: bit 3 bold, bit 4 double height, bit 5 double
    /// width. ESC ! has no italic bit, so the italic named here is left to the printer's font.
    /// </summary>
    public enum enum_Tipo_Letra
    {
        Fonte_A = 0,
        Largura1_Altura2_Bold_Italico = 0x08 | 0x10
    }

    /// <summary>
    /// Kind of receipt queued in T039_EscPos_Tipo for the printing station; the values are those
    /// of enum_BeltaDex_T039_EscPos, which that station reads.
    /// </summary>
    public enum enum_EscPos_Tipo
    {
        ComprovanteTef = (int)enum_BeltaDex_T039_EscPos.Recibo_Cartao,
        ComprovanteQrCodeTef = (int)enum_BeltaDex_T039_EscPos.Recibo_LeituraQrCode
    }

    /// <summary>
    /// Request kind queued in T039_Tipo; a receipt whose text is in T039_EscPos_Espelho is an
    /// ESC/POS print request of enum_BeltaDex_T039.
    /// </summary>
    public enum enum_ECF_TipoSolicitacao
    {
        ImprimirComprovante = (int)enum_BeltaDex_T039.ImpressaoViaESCPOS
    }
}
