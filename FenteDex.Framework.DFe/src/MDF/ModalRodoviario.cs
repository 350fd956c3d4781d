/*
 * Maps the road modal body, chosen by the rodo element. It holds regulator data, traction and
 * trailer vehicle lists, a port scheduling code and road seals.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.MDF
{
    public class ModalRodoviario : BaseModalTransporte
    {
        [XmlElement("infANTT")]
        public InfANTT InfAgenciaReguladora { get; set; }

        [XmlElement("veicTracao")]
        public List<VeiculoTracao> VeiculoTracao { get; set; }

        /// <summary>
        /// Each veicReboque element becomes one trailer entry, in document order.
        /// </summary>
        [XmlElement("veicReboque")]
        public List<VeiculoReboque> VeiculoReboque { get; set; }

        [XmlElement("codAgPorto")]
        public string CodigoAgendamentoPorto { get; set; }

        [XmlElement("lacRodo")]
        public List<Base_Lacres> Lacres { get; set; }
    }
}
