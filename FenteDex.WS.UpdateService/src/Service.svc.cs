/*
 * Defines a WCF web-HTTP service contract whose operations map to URL routes. Most are GET
 * requests that take a client id, CNPJ or state code from the path or query string. Three are POST
 * requests that read a JSON body. Every operation declares FaultHandler as its fault contract, and
 * all but one fix JSON as both the request and response format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using FenteDex.Framework.Infra.DataContracts;
using System.Data.Entity;
using FenteDex.Framework.Infra;
using FenteDex.WS.UpdateService.Contracts;

namespace FenteDex.WS.UpdateService
{
    [ServiceContract]
    public interface IService
    {
        /// <summary>
        /// The {clientid} segment binds to the string parameter, so the id comes from the URL path.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "validateclient/{clientid}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        int ValidateClient(string clientid);

        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "hasnewupdate/{clientid}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        IList<NewUpdateInfo> HasNewUpdate(string clientid);

        /// <summary>
        /// Unlike the path-based routes above, clientid and updateid come from the query string,
        /// both as plain strings.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getupdate?clientid={clientid}&updateid={updateid}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        UpdateInfo GetUpdate(string clientid, string updateid);
        
        /// <summary>
        /// attachid and chunckposition are typed, so the query-string converter must parse them as
        /// int and long before the method runs; the long position allows offsets beyond the int
        /// range.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getupdatechunck?clientid={clientid}&attachid={attachid}&chunckposition={chunckposition}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        AttachChunck GetUpdateChunck(string clientid, int attachid, long chunckposition);

        /// <summary>
        /// POST whose SystemInfo argument is deserialized from the JSON request body; the bool
        /// result is written back as JSON.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "updateclientmodulesinfo",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        bool UpdateClientModulesInfo(SystemInfo systeminfo);

        /// <summary>
        /// environment is the only numeric query value here; uf, service and model pass through as
        /// strings.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getsefazservicedata?uf={uf}&service={service}&model={model}&environment={environment}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        ServicoSefaz GetSefazServiceData(string uf, string service, string model, int environment);

        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getanpinfo/{codigoanp}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        ANPProduto GetANPInfo(string codigoanp);

        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getstatenfe/{uf}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        bool GetStateNfe(string uf);

        /// <summary>
        /// No request or response format is set, so this POST uses the endpoint's default message
        /// format rather than the JSON fixed elsewhere; it returns nothing.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "updategts")]
        void UpdateGTS(IEnumerable<IGtsData> gts);

        /// <summary>
        /// A GET that takes the count as an int from the query string and returns a bool.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "pendenciesdfe?cnpj={cnpj}&numberpendencies={numberpendencies}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        bool SetPendenciesDfe(string cnpj, int numberPendencies);

        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "getdatetimets",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        DateTime GetDateTimeTs();

        /// <summary>
        /// All three values come from the query string, so the bool and DateTime must be in a form
        /// the query-string converter can parse.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebGet(UriTemplate = "storecertificatestatus?cnpj={cnpj}&iswithinthedatabase={iswithinthedatabase}&certificateexpiration={certificateexpiration}",
        ResponseFormat = WebMessageFormat.Json,
        RequestFormat = WebMessageFormat.Json)]
        void StoreCertificateStatus(string cnpj, bool isWithinTheDatabase, DateTime certificateExpiration);

        /// <summary>
        /// Takes a JSON array of Concentrator objects from the body and reports the outcome as a
        /// bool.
        /// </summary>
        [FaultContract(typeof(FaultHandler))]
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "updateclientconcentrator", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json)]
        bool UpdateClientConcentrator(List<Contracts.Concentrator> concentrator);
    }
}
