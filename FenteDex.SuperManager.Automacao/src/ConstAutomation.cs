/*
 * Holds shared constants for the automation module: a retry count of three and two fixed name
 * strings.
 */
namespace FenteDex.SuperManager.Automacao
{
    public static class ConstAutomation
    {
        #region Constantes [ShopMobile]

        public const int iTryLoop = 3;

        public const string ConstNameService = "TS - Super Manager";
        public const string ConstNameLogInf = "SM - Sample Store";

        #endregion
    }
}
