/*
 * Parses a SAT session-query reply, which can describe either a sale or a cancellation. Code 6000
 * fills Venda and code 7000 fills Cancelamento, and both cases fill QRCode and Xml from the same
 * field positions. Any other code, or fewer than twelve fields, leaves all four properties null.
 * The constructor never sets both Venda and Cancelamento.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe.Sat;

namespace FenteDex.Framework.DFe
{
    public sealed class ConsultaSessaoResposta : SatResposta
    {
        public ConsultaSessaoResposta(string retorno, string comando, Encoding encoding) : base(retorno, comando, encoding)
        {

            switch (CodigoDeRetorno)
            {
                case 6000:
                    // Fields up to index 11 are read, so a shorter reply returns early with
                    // nothing set.
                    if (RetornoLst.Count < 12)
                    {
                        return;
                    }
                    using (var ms = new MemoryStream(Convert.FromBase64String(RetornoLst[6])))
                    {
                        Venda = (Sat_Root_Envio)XmlHandler.UnSerializer(ms, typeof(Sat_Root_Envio));
                    }

                    // Joins field 8 after ToOnlyNumbers, then fields 7, 9, 10 and 11, with '|'
                    // between them, so field 7 ends up second and not first.
                    QRCode = $"{RetornoLst[8].ToOnlyNumbers()}|{RetornoLst[7]}|{RetornoLst[9]}|{RetornoLst[10]}|{RetornoLst[11]}";
                    Xml = RetornoLst[6].ToDecodeBase64();
                    break;

                // Same field layout as code 6000; the only difference is the type that field 6 is
                // deserialized into.
                case 7000:
                    if (RetornoLst.Count < 12)
                    {
                        return;
                    }
                    using (var ms = new MemoryStream(Convert.FromBase64String(RetornoLst[6])))
                    {
                        Cancelamento = (Sat_Root_Cancelamento)XmlHandler.UnSerializer(ms, typeof(Sat_Root_Cancelamento));
                    }

                    QRCode = $"{RetornoLst[8].ToOnlyNumbers()}|{RetornoLst[7]}|{RetornoLst[9]}|{RetornoLst[10]}|{RetornoLst[11]}";
                    Xml = RetornoLst[6].ToDecodeBase64();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Objeto (Entity) que contém os dados de envio de um arquivo XML.
        /// </summary>
        public Sat_Root_Envio Venda { get; private set; }
        /// <summary>
        /// Objeto (Entity) que contém os dados de cancelamento de venda de um arquivo XML.
        /// </summary>
        public Sat_Root_Cancelamento Cancelamento { get; set; }
        /// <summary>
        /// Dados do QRCode
        /// </summary>
        public string QRCode { get; private set; }
        /// <summary>
        /// Arquivo em XML
        /// </summary>
        public string Xml { get; private set; }
    }
}
