using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Serialization;
using System.Text;






namespace FenteDex.Admin.Transacoes
{
    /// <summary>
    /// Login payload: XML content plus user and password fields, named in lower case as they appear
    /// when serialized.
    /// </summary>
    public class JsonSend
    {
        public string xml { get; set; }

        public string usuario { get; set; }

        public string senha { get; set; }
    }






    /// <summary>
    /// Classe que envia as requisições Soap para os webservices da SEFAZ
    /// </summary>
    public class SOAPHelper
    {
        private static void InsertSoapEnvelopeIntoSoapRequest(string postdata, HttpWebRequest webRequest)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(postdata);
            // Writing the body here sends it with the length of the byte array, so the text must
            // be encoded only once, as UTF-8.
            using (Stream stream = webRequest.GetRequestStream())
            {
                //redireciona a string de envio em bytes para a requisição        
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public static string PostSoapRequestNotConvert(string postdata, X509Certificate2 certificate, string url, string soapaction, string targetns, bool IsAddProtocol_12_ForIIS = false)
        {
            // These settings are process-wide, so they also affect every later request made by
            // other code in the same application.
            if (IsAddProtocol_12_ForIIS)
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }


            //Cria o objeto que fara a requisição WEB
            var webRequest = (HttpWebRequest)WebRequest.Create(url);

            // Define se vai utilizar soap 1.1 (text/xml) ou soap 1.2 (application/soap+xml)
            var txtacao = postdata.Contains("soap12") ? "application/soap+xml" : "text/xml";

            //Define o tipo de requisição como POST
            webRequest.Method = "POST";

            //Adciona o certificado digital digital na requisição
            webRequest.ClientCertificates.Add(certificate);
            // The header is always built as SOAP 1.2 with charset and action parameters, whatever
            // the envelope contains, so the computed txtacao is not used here.
            webRequest.ComposeContentType("application/soap+xml", System.Text.Encoding.UTF8, soapaction);


            //transforma a string XML de envio para envio de dados do tipo soap
            byte[] bytes = Encoding.UTF8.GetBytes(postdata);

            //set no tamanho dos dados que serão enviados
            webRequest.ContentLength = bytes.Length;

            //recupera a stream de envio
            using (var stream = webRequest.GetRequestStream())
            {
                // The writer uses UTF-8 without a byte order mark by default, so the bytes sent
                // match the ContentLength taken from Encoding.UTF8.GetBytes; closing it flushes
                // and closes the request stream.
                var writer = new StreamWriter(stream);
                writer.Write(postdata);
                writer.Close();
            }

            //Envia a requisição e recupera a resposta
            var asyncResult = webRequest.BeginGetResponse(null, null);
            // The wait is capped at 60 seconds; on timeout the request is aborted and the
            // caller gets an empty string rather than an exception.
            var respondeu = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60));

            //retorna vazio caso não tenha resposta
            if (!respondeu)
            {
                webRequest.Abort();
                return string.Empty;
            }

            // EndGetResponse throws WebException for HTTP error statuses, so fault replies reach
            // the caller as exceptions, not as text.
            using (var webResponse = webRequest.EndGetResponse(asyncResult))
            {
                var responseStream = webResponse.GetResponseStream();

                if (responseStream == null) return string.Empty;

                using (var sr = new StreamReader(responseStream))
                {
                    return sr.ReadToEnd();
                }
            }


        }

        public static string PostSoapRequest(string postdata, X509Certificate2 certificate, string url, string soapaction, string targetns, bool IsAddProtocol_12_ForIIS = false)
        {
            // Process-wide setting: once any caller passes true, TLS 1.2 stays in force for every
            // other request in the application.
            if (IsAddProtocol_12_ForIIS)
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }


            //Cria o objeto que fara a requisição WEB
            var webRequest = (HttpWebRequest)WebRequest.Create(url);


            //Identifica a Ação que será executada no serviço (recepcaoLote2, nfeAutorizacao, etc)
            webRequest.Headers.Add("SOAPAction", soapaction);

            // Define se vai utilizar soap 1.1 (text/xml) ou soap 1.2 (application/soap+xml)
            var txtacao = postdata.Contains("soap12") ? "application/soap+xml" : "text/xml";

            // Se ocorrer erros relacionados a certificado pode ser incompatibilidade na modificação da tag
            webRequest.ContentType = txtacao + "; charset=\"utf-8\"";

            //Define o tipo de requisição como POST
            webRequest.Method = "POST";

            //Adciona o certificado digital digital na requisição
            webRequest.ClientCertificates.Add(certificate);

            //Insere os dados que serão enviados no body da requisição
            InsertSoapEnvelopeIntoSoapRequest(postdata, webRequest);

            //Envia a requisição e recupera a resposta
            var asyncResult = webRequest.BeginGetResponse(null, null);
            // Same 60-second cap as the other sender: a missing reply yields an empty string, so
            // callers cannot tell a timeout from an empty body.
            var respondeu = asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60));

            //retorna vazio caso não tenha resposta
            if (!respondeu)
            {
                webRequest.Abort();
                return string.Empty;
            }

            using (var webResponse = webRequest.EndGetResponse(asyncResult))
            {
                var responseStream = webResponse.GetResponseStream();
                if (responseStream == null) return string.Empty;

                using (var sr = new StreamReader(responseStream))
                {
                    return sr.ReadToEnd();
                }
            }
        }
    }

    public static class ExtContentType
    {

        public static void ComposeContentType(this HttpWebRequest http, string contentType, System.Text.Encoding encoding, string action)
        {


            // This assignment is overwritten below, because the builder runs in every case; with
            // both values null the result is the bare content type anyway.
            if (encoding == null && action == null)
                http.ContentType = contentType;


            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(contentType);
            if (encoding != null)
            {
                // Example: "application/soap+xml" with UTF-8 and action "X" becomes
                // application/soap+xml; charset=utf-8; action="X".
                stringBuilder.Append("; charset=");
                stringBuilder.Append(encoding.WebName);
            }
            if (action != null)
            {
                stringBuilder.Append("; action=\"");
                stringBuilder.Append(action);
                stringBuilder.Append("\"");
            }
            http.ContentType = stringBuilder.ToString();
        }
    }



    [Serializable]
    public class WrongTypeResponseSefaz : Exception
    {
        public string Request { get; set; }
        public string Response { get; set; }

        /// <summary>
        /// Keeps the sent and received payloads so a caller can log the exchange that produced the
        /// unexpected reply.
        /// </summary>
        public WrongTypeResponseSefaz(string request, string response, Exception innerexception)
            : base("Tipo inesperado de resposta retornado pelo serviço da SEFAZ!", innerexception)
        {
            Request = request;
            Response = response;
        }

        /// <summary>
        /// Request and Response are not restored from SerializationInfo, so they are null after
        /// deserialization.
        /// </summary>
        protected WrongTypeResponseSefaz(SerializationInfo info, StreamingContext context)
        {
        }
    }
}
