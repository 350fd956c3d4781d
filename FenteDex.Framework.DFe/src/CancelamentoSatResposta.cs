/*
 * Parses a SAT cancellation reply. CodigoDeRetorno and RetornoLst are read once the base
 * constructor has run. Resposta is filled only for code 7000 with at least twelve fields: field 6
 * is deserialized into a Sat_Root_Cancelamento, and QRCode and Xml are built from fields 6 to 11.
 * In every other case Resposta stays null, so callers must check it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe.Sat;

namespace FenteDex.Framework.DFe
{
    public sealed class CancelamentoSatResposta : SatResposta, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public CancelamentoSatResposta(string retorno, string comando, Encoding encoding)
            : base(retorno, comando, encoding)
        {
            // Twelve fields are needed because index 11 is read below. Any other code also leaves
            // Resposta null.
            if ((CodigoDeRetorno != 7000) || (RetornoLst.Count < 12))
            {
                return;
            }
            Resposta = new RespostaCancelamento();
            // Convert.FromBase64String throws FormatException if field 6 is not valid Base64, and
            // that exception escapes the constructor.
            using (var ms = new MemoryStream(Convert.FromBase64String(RetornoLst[6])))
            {
                Resposta.Cancelamento = (Sat_Root_Cancelamento)XmlHandler.UnSerializer(ms, typeof(Sat_Root_Cancelamento));
            }
            Resposta.QRCode = $"{RetornoLst[8].ToOnlyNumbers()}|{RetornoLst[7]}|{RetornoLst[9]}|{RetornoLst[10]}|{RetornoLst[11]}";
            Resposta.Xml = RetornoLst[6].ToDecodeBase64();
        }

        public RespostaCancelamento Resposta { get; private set; }
    }
    [Serializable, XmlRoot("RespostaCancelamento")]
    public class RespostaCancelamento
    {
        /// <summary>
        /// Objeto (Entity) que contém os dados de cancelamento de venda de um arquivo XML.
        /// </summary>
        public Sat_Root_Cancelamento Cancelamento { get; set; }
        /// <summary>
        /// Dados do QRCode
        /// </summary>
        public string QRCode { get; set; }
        /// <summary>
        /// Arquivo em XML
        /// </summary>
        public string Xml { get; set; }
    }
}
