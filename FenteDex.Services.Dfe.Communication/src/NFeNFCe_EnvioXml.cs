/*
 * Pairs raw XML text with one typed retEnviNFe object, with no second return object as CTe and
 * MDFe have.
 */
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Model;

namespace FenteDex.Services.Dfe.Communication
{
    public class NFeNFCe_EnvioXml
    {
        public string Xml { get; set; }

        public retEnviNFe Objeto_Xml { get; set; }
    }
}
