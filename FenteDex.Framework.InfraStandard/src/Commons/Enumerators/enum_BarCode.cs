/*
 * Barcode symbologies, numbered 0 to 4 in declaration order.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {

    public enum enum_BarCode {
        Code_128,
        EAN_8,
        EAN_13,
        PDF_417,
        QRCode
    }
}
