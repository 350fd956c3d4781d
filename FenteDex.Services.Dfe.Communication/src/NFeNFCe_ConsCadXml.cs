/*
 * Plain holder of three strings, Uf, Documento and Versao, with no validation.
 */
namespace FenteDex.Services.Dfe.Communication
{
    public class NFeNFCe_ConsCadXml
    {
        public string Uf { get; set; }

        public string Documento { get; set; }

        public string Versao { get; set; }
    }
}
