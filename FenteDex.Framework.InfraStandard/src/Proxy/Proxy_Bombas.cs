/*
 * Settable record with no logic. Valor is a nullable double, so an unset price is null rather than
 * zero, while both quantities default to 0.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Bombas
    {
        #region Propriedades

        public string Codigo { get; set; }
        public double? Valor { get; set; } 
        public string IdProduto { get; set; }
        public string Descricao { get; set; }
        public double Qtde { get; set; }
        public double Qtde_Vendida { get; set; }
        public bool IsAbastecendo { get; set; }
         
        #endregion
    }
}
