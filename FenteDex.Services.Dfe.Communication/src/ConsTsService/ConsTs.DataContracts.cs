namespace ConsTsService {
    using System.Runtime.Serialization;

    // Data contracts of the TS service's IService that no other part holds (the others are 033's DataContract classes).
    [DataContract(Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
    public class FaultHandler {
    }

    [DataContract(Name="CartoesIdentifid", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Framework.InfraStandard.DataContract")]
    public class CartoesIdentifid {
    }
}
