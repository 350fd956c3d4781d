/*
 * Holds one C014_Empresa row: its key, the C003_IDEntidade reference and its navigation property,
 * byte arrays for C014_Certificado and C014_Logo, a double for C014_AliquotaISS, two counters and
 * text settings.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C014_Empresa
    {
        public C014_Empresa()
        {

        }

        public int C003_IDEntidade { get; set; }
        public double C014_AliquotaISS { get; set; }
        public byte[] C014_Certificado { get; set; }
        public string C014_CertificadoSenha { get; set; }
        public string C014_CNAE { get; set; }
        public string C014_CodigoTributacaoMunicipio_ISS { get; set; }
        public int C014_ID { get; set; }
        public string C014_IM { get; set; }
        public string C014_ListaServicoNFSe { get; set; }
        public byte[] C014_Logo { get; set; }
        public string C014_SerieNF { get; set; }
        public string C014_Senha_NFSe { get; set; }
        /// <summary>
        /// The two counters have different ranges: C014_UltimoNumeroNFSe is an int and stops at
        /// 2,147,483,647, while C014_UltimoNumeroRPS is a long.
        /// </summary>
        public int C014_UltimoNumeroNFSe { get; set; }
        public long C014_UltimoNumeroRPS { get; set; }
        public string C014_UrlQrCode { get; set; }
        public string C014_Usuario_NFSe { get; set; }
        public string C014_WS_NFSe { get; set; }
    
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
    }
}
