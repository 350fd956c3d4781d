namespace FenteDex.DatabaseConversion.ViewModel
{
    public static class Enumeradores
    {
        /// <summary>
        /// Source database types, with the numbers CommonSettings.Tipo_BancoDados stores (as
        /// Library.Resources.Enum_BD).
        /// </summary>
        public enum BancoDados
        {
            Firebird = 0,
            Oracle = 1,
            PostgreSql = 2,
            SqlServer = 3,
        }

        /// <summary>
        /// Cargos.Código given to imported employees.
        /// </summary>
        public enum TipoDeCargoDoFuncionario
        {
            Vendedor = 1,
        }
    }
}
