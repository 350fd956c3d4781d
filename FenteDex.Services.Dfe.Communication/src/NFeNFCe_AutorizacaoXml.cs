/*
 * Property bag with no logic that groups an NFe_Root document, its NFeNFCe_EnvioXml data, a key,
 * two separate QR code URL strings and a retConsSitNFe result.
 */
using FenteDex.Framework.DFe.NF;

namespace FenteDex.Services.Dfe.Communication
{
    public class NFeNFCe_AutorizacaoXml
    {
        public NFe_Root NFeNFCe { get;set; }

        public NFeNFCe_EnvioXml Envio { get; set; }

        public string ChaveAcesso { get; set; }

        public string QrdCode_UrlChave { get; set; }

        public string QrdCode_Url { get; set; }

        public retConsSitNFe ProtocoloConsultaSituacao { get; set; }
    }
}
