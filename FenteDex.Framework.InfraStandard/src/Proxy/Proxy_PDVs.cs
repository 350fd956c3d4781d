/*
 * Terminal record with no logic: an integer code, the build as a string, raw JSON configuration
 * text and a turnos string.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_PDVs
    {
        #region Propriedades

        public int Codigo { get; set; }
        
        public string Build { get; set; }
        
        public string JsonConfig { get; set; }
        
        public string MultiCaixa_Turnos { get; set; }

        #endregion
    }
}
