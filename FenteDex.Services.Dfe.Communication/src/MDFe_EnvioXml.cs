/*
 * Holds raw XML text beside two typed return objects, retEnviMDFe and retMDFe, which nothing keeps
 * in step.
 */
using FenteDex.Framework.DFe.MDF;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public class MDFe_EnvioXml
    {
        public string Xml { get; set; }

        public retEnviMDFe Objeto_Xml { get; set; }

        public retMDFe Objeto_Xml_Sinc { get; set; }
    }
}
