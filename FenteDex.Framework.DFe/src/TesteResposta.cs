/*
 * Parses a SAT test-sale reply, deserializing field 5 into VendaTeste when the code is 9000.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe.Sat;

namespace FenteDex.Framework.DFe
{
    public sealed class TesteResposta : SatResposta
    {
        public TesteResposta(string retorno, string comando, Encoding encoding)
            : base(retorno, comando, encoding)
        {
            // Assigned before the checks, so VendaTeste is an empty Sat_Root_Envio rather than
            // null when the code is not 9000 or the reply is short.
            VendaTeste = new Sat_Root_Envio();
            if (CodigoDeRetorno != 9000)
            {
                return;
            }
            if (RetornoLst.Count < 5)
            {
                return;
            }
            // Invalid Base64 in field 5 makes Convert.FromBase64String throw out of the
            // constructor.
            using (var ms = new MemoryStream(Convert.FromBase64String(RetornoLst[5])))
            {
                VendaTeste = (Sat_Root_Envio)XmlHandler.UnSerializer(ms, typeof(Sat_Root_Envio));
            }
        }
        /// <summary>
        /// Objeto (Entity) que contém os dados de envio de um arquivo XML.
        /// </summary>
        public Sat_Root_Envio VendaTeste { get; private set; }
    }
}
