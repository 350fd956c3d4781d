/*
 * One fuel-quantity record per CNPJ and period, with an automation flag, sent in batches to the
 * GTS endpoint.
 */
using System.Data.Entity;
using System.Runtime.Serialization;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.WS.UpdateService.Properties;

namespace FenteDex.WS.UpdateService.Contracts
{
    /// <summary>
    /// Serialized instances carry this contract namespace, so senders must use the same one to be
    /// read.
    /// </summary>
    [DataContract(Namespace = "www.vendor.example")]
    public class IGtsData
    {
        [DataMember]
        public string Cnpj { get; set; }
        [DataMember]
        public string Combustivel { get; set; }
        [DataMember]
        public float Qtde { get; set; }
        [DataMember]
        public string Periodo { get; set; }
        [DataMember]
        public bool IsAutomacao { get; set; }
    }


}
