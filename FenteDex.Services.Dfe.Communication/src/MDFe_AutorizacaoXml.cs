/*
 * Property bag with no logic that groups an MDFeRoot document, its MDFe_EnvioXml data, two strings
 * and a retConsSitMDFe result.
 */
using FenteDex.Framework.DFe.MDF;

namespace FenteDex.Services.Dfe.Communication
{
    public class MDFe_AutorizacaoXml
    {
        public MDFeRoot MDFe { get;set; }

        public MDFe_EnvioXml Envio { get; set; }

        public string ChaveAcesso { get; set; }

        public string QrdCode_Url { get; set; }

        public retConsSitMDFe ProtocoloConsultaSituacao { get; set; }
    }
}
