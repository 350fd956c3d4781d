using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Threading;

namespace FenteDex.WS.UpdateService
{
    /// <summary>
    /// Self-host of the service (in production IIS hosts it through Service.svc): the REST endpoints
    /// on the base address given as first argument, else the BaseAddress setting of App.config.
    /// </summary>
    public static class Program
    {
        public static WebServiceHost Start(Uri baseAddress)
        {
            var host = new WebServiceHost(typeof(Service), baseAddress);
            host.Description.Behaviors.Add(new JsonFaults());
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            var baseAddress = new Uri(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["BaseAddress"]);
            using (var host = Start(baseAddress))
            {
                Console.WriteLine("listening on " + baseAddress);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
                host.Close();
            }
        }

        /// <summary>
        /// Answers a failed operation with HTTP 500 and a FaultHandler in JSON. Mono's web host cannot write
        /// the SOAP fault of a FaultException without an envelope and ends the process instead.
        /// </summary>
        sealed class JsonFaults : IServiceBehavior, IErrorHandler
        {
            public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase host)
            {
                foreach (ChannelDispatcher dispatcher in host.ChannelDispatchers)
                    dispatcher.ErrorHandlers.Add(this);
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                var detail = new FaultHandler { Reason = (error as FaultException<FaultHandler>)?.Detail.Reason ?? error.Message };
                fault = Message.CreateMessage(version, null, detail, new DataContractJsonSerializer(typeof(FaultHandler)));
                fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
                var response = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError };
                response.Headers[HttpResponseHeader.ContentType] = "application/json";
                fault.Properties.Add(HttpResponseMessageProperty.Name, response);
            }

            public bool HandleError(Exception error) => false;

            public void AddBindingParameters(ServiceDescription description, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters) { }

            public void Validate(ServiceDescription description, ServiceHostBase host) { }
        }
    }
}
