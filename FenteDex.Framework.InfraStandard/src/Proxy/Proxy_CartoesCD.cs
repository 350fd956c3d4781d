/*
 * Settable card record with no logic. Nullable flags and counts keep unset apart from false or
 * zero, and it refers to a Proxy_ContasCorrentes account.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_CartoesCD
    {
        #region Propriedades
        public int Codigo { get; set; }
        public string Descrição { get; set; }
        public string Rede { get; set; }
        public bool? Permitir_Parcelamento { get; set; }
        /// <summary>
        /// Because the type is byte, the stored maximum can't exceed 255.
        /// </summary>
        public byte? Qtde_Maxima_Parcelas { get; set; }
        public bool Desativado { get; set; }
        public bool IsCartaoDeDebito { get; set; }
        public int? OperadoraDigital { get; set; }
        public int? Integradora { get; set; }
         
        public virtual Proxy_ContasCorrentes Contas_Correntes { get; set; } 
        #endregion
    }
}
