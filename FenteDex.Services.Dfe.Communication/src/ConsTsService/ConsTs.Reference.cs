namespace ConsTsService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OrigemBusca", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Framework.InfraStandard.DataContract")]
    public enum OrigemBusca : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BancoDados = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Sefaz = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ApiTerceiro = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Documento", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Framework.InfraStandard.DataContract")]
    public enum Documento : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cpf = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cnpj = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ie = 2,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "8.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ConsTsService.IService")]
    public interface IService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PostProducts", ReplyAction="http://tempuri.org/IService/PostProductsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/PostProductsFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        bool PostProducts(FenteDex.Framework.InfraStandard.DataContract.ConsProd[] systeminfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PostProducts", ReplyAction="http://tempuri.org/IService/PostProductsResponse")]
        System.Threading.Tasks.Task<bool> PostProductsAsync(FenteDex.Framework.InfraStandard.DataContract.ConsProd[] systeminfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetClienteJson", ReplyAction="http://tempuri.org/IService/GetClienteJsonResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetClienteJsonFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        FenteDex.Framework.InfraStandard.DataContract.Cliente_ConsCad[] GetClienteJson(string CnpjCpf, string Uf, string CEP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetClienteJson", ReplyAction="http://tempuri.org/IService/GetClienteJsonResponse")]
        System.Threading.Tasks.Task<FenteDex.Framework.InfraStandard.DataContract.Cliente_ConsCad[]> GetClienteJsonAsync(string CnpjCpf, string Uf, string CEP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCliente", ReplyAction="http://tempuri.org/IService/GetClienteResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetClienteFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        FenteDex.Framework.InfraStandard.DataContract.Cliente_ConsCad[] GetCliente(string CnpjCpf, string Uf, string CEP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCliente", ReplyAction="http://tempuri.org/IService/GetClienteResponse")]
        System.Threading.Tasks.Task<FenteDex.Framework.InfraStandard.DataContract.Cliente_ConsCad[]> GetClienteAsync(string CnpjCpf, string Uf, string CEP);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCepJson", ReplyAction="http://tempuri.org/IService/GetCepJsonResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetCepJsonFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        FenteDex.Framework.InfraStandard.DataContract.Cep_Cons[] GetCepJson(string Cep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCepJson", ReplyAction="http://tempuri.org/IService/GetCepJsonResponse")]
        System.Threading.Tasks.Task<FenteDex.Framework.InfraStandard.DataContract.Cep_Cons[]> GetCepJsonAsync(string Cep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCep", ReplyAction="http://tempuri.org/IService/GetCepResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetCepFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        FenteDex.Framework.InfraStandard.DataContract.Cep_Cons[] GetCep(string Cep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCep", ReplyAction="http://tempuri.org/IService/GetCepResponse")]
        System.Threading.Tasks.Task<FenteDex.Framework.InfraStandard.DataContract.Cep_Cons[]> GetCepAsync(string Cep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PostCardIdentifid", ReplyAction="http://tempuri.org/IService/PostCardIdentifidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/PostCardIdentifidFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        bool PostCardIdentifid(ConsTsService.CartoesIdentifid[] result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/PostCardIdentifid", ReplyAction="http://tempuri.org/IService/PostCardIdentifidResponse")]
        System.Threading.Tasks.Task<bool> PostCardIdentifidAsync(ConsTsService.CartoesIdentifid[] result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetWsSefazDFe", ReplyAction="http://tempuri.org/IService/GetWsSefazDFeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetWsSefazDFeFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        System.Collections.Generic.KeyValuePair<string, string> GetWsSefazDFe(string modelo, string cUf, string ambiente, string servico, string IsAtivarScan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetWsSefazDFe", ReplyAction="http://tempuri.org/IService/GetWsSefazDFeResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<string, string>> GetWsSefazDFeAsync(string modelo, string cUf, string ambiente, string servico, string IsAtivarScan);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCardIdentifid", ReplyAction="http://tempuri.org/IService/GetCardIdentifidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConsTsService.FaultHandler), Action="http://tempuri.org/IService/GetCardIdentifidFaultHandlerFault", Name="FaultHandler", Namespace="http://schemas.datacontract.org/2004/07/FenteDex.Admin.WSCargas")]
        ConsTsService.CartoesIdentifid[] GetCardIdentifid(string CnpjCpf);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService/GetCardIdentifid", ReplyAction="http://tempuri.org/IService/GetCardIdentifidResponse")]
        System.Threading.Tasks.Task<ConsTsService.CartoesIdentifid[]> GetCardIdentifidAsync(string CnpjCpf);
    }
}
