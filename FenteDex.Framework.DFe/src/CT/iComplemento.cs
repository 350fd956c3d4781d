/*
 * Models a ComplementoNormal block. It has the same free-text and observation elements as
 * BaseComplemento but does not derive from it, and adds a route (fluxo), delivery scheduling
 * (Entrega) and origCalc/destCalc. DadosEntrega holds one date choice and one time choice, each
 * typed as an abstract base. XmlSerializer picks the element name (semData, comData, noPeriodo;
 * semHora, comHora, noInter) from the runtime class when writing, and the class from the element
 * name when reading.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{

    /* CTe - Complemento */

    /* Complemento - Normal */

    public class ComplementoNormal
    {
        [XmlElement("xCaracAd")]
        public string CaracteristicaTransporte { get; set; }

        [XmlElement("xCaracSer")]
        public string CaracteristicaServico { get; set; }

        [XmlElement("xEmi")]
        public string FuncionarioEmissor { get; set; }

        [XmlElement("fluxo")]
        public DadosFluxo Fluxo { get; set; }

        [XmlElement("Entrega")]
        public DadosEntrega Entrega { get; set; }

        [XmlElement("origCalc")]
        public string MunicipioOrigem { get; set; }

        [XmlElement("destCalc")]
        public string MunicipioDestino { get; set; }

        [XmlElement("xObs")]
        public string Observacoes { get; set; }

        [XmlElement("ObsCont")]
        public System.Collections.Generic.List<BaseObservacao> ObservacoesContribuinte { get; set; }

        [XmlElement("ObsFisco")]
        public System.Collections.Generic.List<BaseObservacao> ObservacoesFisco { get; set; }
    }

    public class DadosFluxo
    {
        [XmlElement("xOrig")]
        public string Origem { get; set; }

        /// <summary>
        /// Each pass entry becomes a repeated sibling element placed between xOrig and xDest, in
        /// list order.
        /// </summary>
        [XmlElement("pass")]
        public System.Collections.Generic.List<Passagem> Passagens { get; set; }

        [XmlElement("xDest")]
        public string Destino { get; set; }

        [XmlElement("xRota")]
        public string Rota { get; set; }
    }

    public class Passagem
    {
        [XmlElement("xPass")]
        public string CodigoPassagem { get; set; }
    }

    public class DadosEntrega
    {
        /// <summary>
        /// Only these three subclasses are mapped. Assigning any other comDataBase subclass makes
        /// serialization fail, while null writes no date element at all.
        /// </summary>
        [XmlElement("semData", typeof(semData))]
        [XmlElement("comData", typeof(comData))]
        [XmlElement("noPeriodo", typeof(noPeriodo))]
        public comDataBase Data { get; set; }

        [XmlElement("semHora", typeof(semHora))]
        [XmlElement("comHora", typeof(comHora))]
        [XmlElement("noInter", typeof(noInter))]
        public comHoraBase Hora { get; set; }
    }

    /// <summary>
    /// Has no members. It is the single declared type the three date classes share so that Data can
    /// hold any one of them.
    /// </summary>
    public abstract class comDataBase
    {
    }

    public abstract class comHoraBase
    {
    }

    public class semData : comDataBase
    {
        /// <summary>
        /// XmlSerializer calls this parameterless constructor before reading, so tpPer starts as
        /// "0" and any incoming tpPer overrides it. A semData built by hand gets "0" without the
        /// caller setting it.
        /// </summary>
        public semData()
        {
            // Codigo fixo
            this.TipoPeriodo = "0";
        }

        [XmlElement("tpPer")]
        public string TipoPeriodo { get; set; }
    }

    public class comData : comDataBase
    {
        [XmlElement("tpPer")]
        public string TipoPeriodo { get; set; }

        [XmlElement("dProg")]
        public string DataProgramada { get; set; }
    }

    public class noPeriodo : comDataBase
    {
        [XmlElement("tpPer")]
        public string TipoPeriodo { get; set; }

        [XmlElement("dIni")]
        public string DataInicial { get; set; }

        [XmlElement("dFim")]
        public string DataFinal { get; set; }
    }

    public class semHora : comHoraBase
    {
        /// <summary>
        /// Same pattern as semData: tpHor starts as "0" and is replaced by any value read from XML.
        /// </summary>
        public semHora()
        {
            // Codigo fixo
            this.TipoHora = "0";
        }

        [XmlElement("tpHor")]
        public string TipoHora { get; set; }
    }

    public class comHora : comHoraBase
    {
        [XmlElement("tpHor")]
        public string TipoHora { get; set; }

        [XmlElement("hProg")]
        public string HoraProgramada { get; set; }
    }

    public class noInter : comHoraBase
    {
        [XmlElement("tpHor")]
        public string TipoHora { get; set; }

        [XmlElement("hIni")]
        public string HoraInicial { get; set; }

        [XmlElement("hFim")]
        public string HoraFinal { get; set; }
    }


}
