/*
 * Text alignment values; the last three names are aliases of Left and Right.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{

    public enum enum_Alignment
    {
        Left,
        Right,
        Center,

        AlignmentLeft = Left,
        esq = Left,
        AlignRight = Right,
    }

}
