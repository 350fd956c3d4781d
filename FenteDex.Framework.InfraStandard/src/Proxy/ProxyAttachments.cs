/*
 * Holds one attachment as a name, a content type and its content as a byte array, with no logic.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class ProxyAttachments
    {
        public string NomeArquivo { get; set; }
        public string ContentType { get; set; }
        public byte[] ConteudoBase64 { get; set; }
    }
}
