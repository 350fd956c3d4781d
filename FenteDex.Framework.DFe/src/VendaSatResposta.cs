/*
 * Parses a SAT sale reply. For code 6000 with at least twelve fields, it builds a RespostaVenda
 * from field 6, which is both deserialized and decoded to XML text, and from fields 7 to 11, which
 * supply ChaveConsulta and the QR code parts. In every other case Resposta stays null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe.Sat;
using System.Text;

namespace FenteDex.Framework.DFe
{
    public sealed class VendaSatResposta : SatResposta
    {
        public VendaSatResposta(string retorno, string comando, System.Text.Encoding encoding) : base(retorno, comando, encoding)
        {
            if ((CodigoDeRetorno != 6000) || (RetornoLst.Count < 12))
            {
                return;
            }
            Resposta = new RespostaVenda();
            using (var ms = new MemoryStream(Convert.FromBase64String(RetornoLst[6])))
            {
                Resposta.Venda = (Sat_Root_Envio)XmlHandler.UnSerializer(ms, typeof(Sat_Root_Envio));
            }
            if (RetornoLst.Count > 8)
            {
                // ChaveConsulta keeps field 8 as received, while QRCode below uses it after
                // ToOnlyNumbers.
                Resposta.ChaveConsulta = RetornoLst[8];
            }
            Resposta.QRCode = $"{RetornoLst[8].ToOnlyNumbers()}|{RetornoLst[7]}|{RetornoLst[9]}|{RetornoLst[10]}|{RetornoLst[11]}";
            Resposta.Xml = RetornoLst[6].ToDecodeBase64();
        }
        /// <summary>
        /// Null unless the code is 6000 with twelve or more fields. Inside it, NumeroCupomFiscal
        /// returns "0" whenever Venda, Sat, Identificacao or NumeroCFe is null.
        /// </summary>
        public RespostaVenda Resposta { get; private set; }
    }
    [Serializable, XmlRoot("RespostaVenda")]
    public class RespostaVenda
    {
        /// <summary>
        /// Objeto (Entity) que contém os dados de um arquivo XML.
        /// </summary>
        public Sat_Root_Envio Venda { get; set; }
        /// <summary>
        /// Retorna o número do cupom fiscal.
        /// </summary>
        public string NumeroCupomFiscal => Venda?.Sat?.Identificacao?.NumeroCFe ?? "0";
        public string ChaveConsulta { get; set; }
        /// <summary>
        /// Dados do QRCode
        /// </summary>
        public string QRCode { get; set; }
        /// <summary>
        /// Arquivo em formato XML.
        /// </summary>
        public string Xml { get; set; }
    }
}
