using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Complement for the CTeOS variant. Fluxo and Entrega are each zero or one.
    /// </summary>
    public class ComplementoOS : BaseComplemento
    {
        /// <summary>
        /// 0-1
        /// Informações do fluxo da carga dentro do modal ferroviário
        /// </summary>
        [XmlElement("fluxo")]
        public DadosFluxo Fluxo { get; set; }

        /// <summary>
        /// 0-1
        /// Informações do fluxo da carga em outros tipos de modais
        /// </summary>
        [XmlElement("Entrega")]
        public DadosEntrega Entrega { get; set; }

        /// <summary>
        /// Origin municipality of the calculation.
        /// </summary>
        [XmlElement("origCalc")]
        public string MunicipioOrigem { get; set; }

        /// <summary>
        /// Destination municipality of the calculation.
        /// </summary>
        [XmlElement("destCalc")]
        public string MunicipioDestino { get; set; }

        /// <summary>
        /// Explicit Order values lock the element order. Once one member in a class uses Order,
        /// XmlSerializer requires Order on every member of that class.
        /// </summary>
        public class DadosFluxo
        {
            /// <summary>
            /// Código externo do ponto de origem
            /// </summary>
            [XmlElement("xOrig", Order = 0)]
            public string Origem { get; set; }

            /// <summary>
            /// 0-30
            /// Passagem do serviço em tipo Ponto
            /// </summary>
            [XmlElement("pass", Order = 1)]
            public List<Passagem> Passagens { get; set; }

            /// <summary>
            /// Código externo do ponto de origem
            /// </summary>
            [XmlElement("xDest", Order = 2)]
            public string Destino { get; set; }

            /// <summary>
            /// Identificação da rota preestabelecida pelo cliente
            ///
            /// Este campo se referese a Rota Logistica.
            /// </summary>
            [XmlElement("xRota", Order = 3)]
            public string Rota { get; set; }

            /// <summary>
            /// Each passage point becomes one pass element, up to 30 of them.
            /// </summary>
            public class Passagem
            {
                /// <summary>
                /// Código externo do ponto de origem
                /// </summary>
                [XmlElement("xPass", Order = 0)]
                public string CodigoPassagem { get; set; }
            }
        }

        /// <summary>
        /// Informações de Entrega em Outros Modais
        ///
        /// Dados referentes ao prazo de entrega do serviço pretado em outros modais.
        /// </summary>
        public class DadosEntrega
        {
            /// <summary>
            /// Grupo de informações de Sem Data definida - 0-1
            /// Grupo de informações de Com Data definida - 0-1
            /// Grupo de informação de Entrega em um Período de Datas definidas - 0-1
            ///
            /// Informar o tipo de prazo de entrega
            /// </summary>
            [XmlElement("semData", Type = typeof(semData))]
            [XmlElement("comData", Type = typeof(comData))]
            [XmlElement("noPeriodo", Type = typeof(noPeriodo))]
            public comDataBase Data { get; set; }

            /// <summary>
            /// Grupo de informações de Sem Hora definida - 0-1
            /// Grupo de informações de Com Hora definida - 0-1
            /// Grupo de informação de Entrega em um Período de Horas definidas - 0-1
            ///
            /// Informar o tipo de prazo de entrega
            /// </summary>
            [XmlElement("semHora", Type = typeof(semHora))]
            [XmlElement("comHora", Type = typeof(comHora))]
            [XmlElement("noInter", Type = typeof(noInter))]
            public comHoraBase Hora { get; set; }
        }

        /// <summary>
        /// Free field and value pair; it is nested here, but no property in this class refers to
        /// it.
        /// </summary>
        public class Observacao
        {
            /// <summary>
            /// Identificação do campo
            /// Utilizar esta TAG para identificar qual campo do CTe está sendo destinado a ser preenchido caso fique a critério da prestadora algum preenchimento.
            /// </summary>
            [XmlElement("xCampo")]
            public string Campo { get; set; }

            /// <summary>
            /// Conteúdo do campo
            /// Utilizar esta tag para registrar o conteúdo da informação a ser inserida no CTe
            /// </summary>
            [XmlElement("xTexto")]
            public string Texto { get; set; }
        }
    }
}
