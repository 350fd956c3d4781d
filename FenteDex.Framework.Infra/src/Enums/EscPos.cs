/*
 * Text alignment choices whose values 0, 1 and 2 match the ESC/POS alignment parameter.
 */
namespace FenteDex.Framework.Infra.Enums.EscPos
{
        #region "Propriedades"

        public enum enum_Alignment
        {
            Left = 0,
            Center = 1,
            Right = 2
        }

        #endregion
}
