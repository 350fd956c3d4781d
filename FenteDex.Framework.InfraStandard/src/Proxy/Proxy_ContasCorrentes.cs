/*
 * Bank account record with instant-payment settings: key, client credentials, endpoints, and a
 * certificate held as raw bytes with its password and file extension. It has no logic.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_ContasCorrentes
    {
        #region Propriedades
        public string Codigo { get; set; }
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string Conta { get; set; }
        public string ChavePix { get; set; }
        public string ClientIdPix { get; set; }
        public string ClientSecretPix { get; set; }
        public string ClientApplicationPix { get; set; }
        public int? TipoChavePix { get; set; }
        /// <summary>
        /// The certificate bytes are kept beside the password and extension needed to open them, so
        /// all three must be set together for the certificate to be usable.
        /// </summary>
        public byte[] DigitalCertificate { get; set; }
        public string DigitalCertificateSenha { get; set; }
        public string DigitalCertificateExtension { get; set; }
        public string UrlPix { get; set; }
        public string UrlPixToken { get; set; }
        #endregion
    }
}
