using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Classe de definição de entrada e saída de mensagens de 
    /// operações de ecf relacionadas a SAT (autorização,cancelamento)
    /// </summary>
    public class Sat_AutorizacaoXml
    {
        /// <summary>
        /// Equipment that carries out the authorization or cancellation.
        /// </summary>
        public Svc_Sat Equipamento { get; set; }

        public Sat_Root_Envio Sat_Envio { get; set; }

        public Sat_Root_Cancelamento Sat_Canc { get; set; }

        public string Xml { get; set; }

        /// <summary>
        /// Keeps the returned text apart from Xml, so the sent and received forms can both be kept.
        /// </summary>
        public string XmlRetorno { get; set; }

        public string QrdCode_Url { get; set; }
    }
}
