/*
 * Response model with root Resposta. SituacaoProcessamentoCodigo is an int attribute, so
 * non-numeric text there makes deserialization fail; Recibo and the two messages are elements.
 */
namespace FenteDex.Framework.DFe.PAF
{
    #region Using Directives
    using System;
    using System.Xml.Serialization;
    #endregion

    [Serializable()]
    [XmlRootAttribute("Resposta")]
    public class RE
    {
        [XmlElement()]
        public string Recibo { get; set; }

        [XmlAttribute()]
        public int SituacaoProcessamentoCodigo { get; set; }

        [XmlElement()]
        public string SituacaoProcessamentoDescricao { get; set; }

        [XmlElement()]
        public string Mensagem { get; set; }
    }
}
