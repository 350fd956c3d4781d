/*
 * Property bag with no logic that groups a CTeRootNormal document, its CTe_EnvioXml data, two
 * strings and a retConsSitCTe result.
 */
using FenteDex.Framework.DFe.CT;

namespace FenteDex.Services.Dfe.Communication
{
    public class CTe_AutorizacaoXml
    {
        public CTeRootNormal CTe { get;set; }

        public CTe_EnvioXml Envio { get; set; }

        public string ChaveAcesso { get; set; }

        public string QrdCode_Url { get; set; }

        public retConsSitCTe ProtocoloConsultaSituacao { get; set; }
    }
}
