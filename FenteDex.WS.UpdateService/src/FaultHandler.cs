using System.Runtime.Serialization;

namespace FenteDex.WS.UpdateService
{
    /// <summary>
    /// Detail of the faults the service declares ([FaultContract]); Reason tells the client why.
    /// </summary>
    [DataContract(Namespace = "www.vendor.example")]
    public class FaultHandler
    {
        [DataMember]
        public string Reason { get; set; }
    }
}
