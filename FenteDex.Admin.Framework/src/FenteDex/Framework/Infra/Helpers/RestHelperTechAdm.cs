/*
 * Posts a body to a web service and reads the reply into a typed object. PostResponse builds the
 * body as text or JSON, sets up one HttpWebRequest with its headers, timeouts and optional proxy,
 * and sends it. It then parses the response as XML into T. IsThrowError decides whether failures
 * propagate or become default(T).
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;


namespace FenteDex.Framework.Infra.Helpers
{
    public static class RestHelperTechAdm
    {
        /// <summary>
        /// The URL is Path.Combine(serveruri, service) passed to string.Format with service as its
        /// argument, so a {0} in it becomes service. Errors while building the body or URL happen
        /// before the try and always propagate.
        /// </summary>
        public static T PostResponse<T>(string serveruri, string service, object value, string headerBearer = "", bool isToken = false, string userProxy = "", string passProxy = "", string uriProxy = "", bool IsThrowError = false)
        {
            // Process-wide, and reapplied on every call.
            ServicePointManager.DefaultConnectionLimit = 30;
            byte[] postBytes = null;

            // Token mode sends value.ToString() as is, still labelled application/json; otherwise
            // value is sent as JSON with dates in the \/Date(...)\/ form.
            if (isToken)
            {
                //Transformando em byte
                postBytes = Encoding.UTF8.GetBytes(value.ToString());
            }
            else
            {
                //Configurando as entradas
                var settings = new JsonSerializerSettings()
                {
                    DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                    DateTimeZoneHandling = DateTimeZoneHandling.Unspecified
                };

                //Transformando em byte
                postBytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, settings));

            }

            //Criando a requisição para o servidor
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format(Path.Combine(serveruri, service), service));
            httpWebRequest.UserAgent = "FenteDex.App";
            httpWebRequest.Accept = "*/*";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.ContentLength = postBytes.Length;
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = false;
            // Both timeouts are 600000 ms, ten minutes.
            httpWebRequest.Timeout = 600000;
            httpWebRequest.ReadWriteTimeout = 600000;
            // These change the ServicePoint shared by every request to this host, not just this
            // one.
            httpWebRequest.ServicePoint.ConnectionLimit = 600000;
            httpWebRequest.ServicePoint.ConnectionLeaseTimeout = 600000;
            httpWebRequest.ServicePoint.MaxIdleTime = 600000;
            httpWebRequest.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;

            if (!string.IsNullOrEmpty(headerBearer))
            {
                httpWebRequest.Headers.Add("Authorization", "Bearer " + headerBearer);
            }

            if (!string.IsNullOrEmpty(uriProxy))
            {
                // True makes local addresses bypass the proxy.
                WebProxy wProxy = new WebProxy(uriProxy, true)
                {
                    Credentials = new NetworkCredential(userProxy, passProxy)
                };

                httpWebRequest.Proxy = wProxy;
            }

            try
            {
                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(postBytes, 0, postBytes.Length);
                    stream.Close();
                }

                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    //Verificando o retorno do servidor
                    if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.NoContent && response.StatusCode != HttpStatusCode.Created)
                    {
                        // GetResponse already throws for error statuses, so this rejects other
                        // codes such as 202 Accepted; the throw goes to the catch below.
                        throw new InvalidOperationException($"Tentativa de conexão com o servidor falhou, status: {response.StatusDescription}");
                    }

                    using (var streamer = response.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(streamer))
                        {
                            // XML namespaces are removed from the body before XmlHandler
                            // deserializes it into T.
                            T r = (T)XmlHandler.UnSerializer(FenteDex.Admin.Framework.Library.Extension.RemoveAllNamespaces(sr.ReadToEnd()), typeof(T));
                            sr.Close();
                            streamer.Close();
                            response.Close();

                            return r;
                        }
                    }
                }
            }
            catch
            {
                // Any exception from sending, the status check or parsing is rethrown only when
                // IsThrowError is true; otherwise default(T) is returned, which is null for
                // reference types.
                if (IsThrowError)
                {
                    throw;
                }
                else
                {
                    return default;
                }
            }
        }
    }
}
