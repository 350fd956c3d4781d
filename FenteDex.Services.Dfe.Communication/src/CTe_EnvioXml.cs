/*
 * Holds raw XML text beside two typed return objects, retEnviCTe and retCTe, which nothing keeps
 * in step.
 */
using FenteDex.Framework.DFe.CT;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public class CTe_EnvioXml
    {
        public string Xml { get; set; }

        public retEnviCTe Objeto_Xml { get; set; }

        public retCTe Objeto_Xml_Sinc { get; set; }
    }
}
