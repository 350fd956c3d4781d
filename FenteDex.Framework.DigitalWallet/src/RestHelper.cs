using Microsoft.VisualBasic;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Converters;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Web;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Comunicações necessárias com os webservices da empresa RestHelper
    /// </summary>
    public class RestHelper
    {
        /// <summary>
        /// Proxy settings used for every request made by this instance.
        /// </summary>
        private readonly Proxy_Parametro _bankSetting;

        /// <summary>
        /// Only these status codes count as success. For example, 204 is accepted, while 206 raises
        /// CommunicateSrvException.
        /// </summary>
        public HttpStatusCode[] statusCodes => new HttpStatusCode[] { HttpStatusCode.OK, HttpStatusCode.NoContent, HttpStatusCode.Created, HttpStatusCode.Accepted };

        /// <summary>
        /// Initializes a new instance of the <see cref="RestHelper"/> class
        /// </summary>
        /// <param name="bankSetting"></param>
        public RestHelper(Proxy_Parametro bankSetting)
        {
            //Define Configurações de numero de atualizações do DNS para Zero;
            System.Net.ServicePointManager.DefaultConnectionLimit = 15;
            // These settings are process-wide, so every instance, and any other code that uses
            // ServicePointManager, is affected. A DNS refresh timeout of 0 resolves the name again
            // on each connection.
            System.Net.ServicePointManager.DnsRefreshTimeout = 0;
            // This is also process-wide. HttpWebRequest.DefaultCachePolicy below is global as
            // well.
            System.Net.ServicePointManager.Expect100Continue = true;
            _bankSetting = bankSetting;

            // Define Cache de Response
            HttpWebRequest.DefaultCachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
        }

        /// <summary>
        /// Wspix requests the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="value">The value</param>
        /// <param name="headers">The headers</param>
        /// <param name="parameters">The parameters</param>
        /// <param name="IsLimitedTimeOut">The islimitedtimeout</param>
        /// <returns>The tresp</returns>
        public TResp WsPix_Request<TResp, TReq>(HttpWebRequest request, enum_ContentTypeWs enumContentType, object value, Dictionary<string, string> headers = null, Dictionary<string, string> parameters = null, bool IsLimitedTimeOut = false)
        {
            // The HTTP verb comes from an attribute on TReq rather than from a parameter, so the
            // request type must declare it.
            byte[] dataToSend = WsMounting<TReq>(typeof(TReq).GetAtr_Verb(), enumContentType, request, headers, parameters, value);
            return WsCommunication<TResp>(enumContentType, request, dataToSend);
        }

        /// <summary>
        /// Wses the request using the specified enum method
        /// </summary>
        /// <param name="enumMethod">The enummethod</param>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="url">The url</param>
        /// <param name="headers">The headers</param>
        /// <param name="parameters">The parameters</param>
        /// <returns>The tresp</returns>
        public TResp Ws_Request<TResp, TReq>(enum_Verbs enumMethod, enum_ContentTypeWs enumContentType, string url, Dictionary<string, string> headers = null, Dictionary<string, string> parameters = null)
        {
            // The URL is used as it is given. Path and query values must already be placed in it,
            // for example by FormatParameters.
            HttpWebRequest request = (HttpWebRequest)WebRequest.CreateHttp($"{url}");
            byte[] dataToSend = WsMounting<TReq>(enumMethod, enumContentType, request, headers, parameters);
            return WsCommunication<TResp>(enumContentType, request, dataToSend);
        }

        /// <summary>
        /// Wses the request obj using the specified enum method
        /// </summary>
        /// <param name="enumMethod">The enummethod</param>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="url">The url</param>
        /// <param name="value">The value</param>
        /// <param name="headers">The headers</param>
        /// <param name="parameters">The parameters</param>
        /// <param name="settings">The settings</param>
        /// <returns>The tresp</returns>
        public TResp Ws_RequestObj<TResp, TReq>(enum_Verbs enumMethod, enum_ContentTypeWs enumContentType, string url, object value, Dictionary<string, string> headers = null, Dictionary<string, string> parameters = null, JsonSerializerSettings settings = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.CreateHttp($"{url}");
            byte[] dataToSend = WsMounting<TReq>(enumMethod, enumContentType, request, headers, parameters, value, settings);
            return WsCommunication<TResp>(enumContentType, request, dataToSend);
        }

        /// <summary>
        /// Wses the request using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="enumMethod">The enummethod</param>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="value">The value</param>
        /// <param name="headers">The headers</param>
        /// <param name="parameters">The parameters</param>
        /// <param name="settings">The settings</param>
        /// <returns>The tresp</returns>
        public TResp Ws_Request<TResp, TReq>(HttpWebRequest request, enum_Verbs enumMethod, enum_ContentTypeWs enumContentType, object value, Dictionary<string, string> headers = null, Dictionary<string, string> parameters = null, JsonSerializerSettings settings = null)
        {
            byte[] dataToSend = WsMounting<TReq>(enumMethod, enumContentType, request, headers, parameters, value, settings);
            return WsCommunication<TResp>(enumContentType, request, dataToSend);
        }

        /// <summary>
        /// Wses the mounting using the specified enum method
        /// </summary>
        /// <param name="enumMethod">The enummethod</param>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="request">The request</param>
        /// <param name="headers">The headers</param>
        /// <param name="value">The value</param>
        /// <param name="parameters">The parameters</param>
        /// <param name="settings">The settings</param>
        /// <returns>The byte</returns>
        private byte[] WsMounting<TReq>(enum_Verbs enumMethod, enum_ContentTypeWs enumContentType, HttpWebRequest request, Dictionary<string, string> headers, Dictionary<string, string> parameters, object value = default, JsonSerializerSettings settings = null)
        {
            // The content type is set even when there is no body, for example on a GET.
            request.Method = enumMethod.GetEnumDescription();
            request.UserAgent = typeof(RestHelper).Namespace;
            request.Accept = "*/*";
            request.ContentType = enumContentType.GetEnumDescription();
            // Keep-alive is turned off, so each call opens a new connection.
            request.KeepAlive = false;
            request.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
            #region HEADERS
            if (headers != default)
            {
                foreach (var item in headers)
                {
                    request.Headers.Add(item.Key, item.Value);
                }
            }
            #endregion HEADERS
            #region PARAMETERS QUERY
            // Form parameters replace any value that was passed in. The encoded string then goes
            // out as the body without filtering, because strings pass through
            // FormatPropertysFromBodyRaw unchanged.
            if (parameters != default)
            {
                List<string> paramsQuery = new List<string>();
                foreach (var item in parameters)
                {
                    // Keys and values are URL-encoded, so a space becomes '+' and '&' becomes %26.
                    paramsQuery.Add($"{HttpUtility.UrlEncode(item.Key)}={HttpUtility.UrlEncode(item.Value)}");
                }
                value = string.Join("&", paramsQuery);
            }
            #endregion PARAMETERS QUERY
            #region TLS
            if (_bankSetting.IsProxy)
            {
                // A URL with a user and a password gives explicit credentials. A URL alone uses
                // the process's default credentials. Other combinations set no proxy here.
                if (!string.IsNullOrEmpty(_bankSetting.ProxyUrl) && !string.IsNullOrEmpty(_bankSetting.ProxyUser) && !string.IsNullOrEmpty(_bankSetting.ProxyPassword))
                {
                    request.Proxy = new WebProxy(_bankSetting.ProxyUrl, false, default, new NetworkCredential(_bankSetting.ProxyUser, _bankSetting.ProxyPassword));
                }
                else if (!string.IsNullOrEmpty(_bankSetting.ProxyUrl) && string.IsNullOrEmpty(_bankSetting.ProxyUser) && string.IsNullOrEmpty(_bankSetting.ProxyPassword))
                {
                    request.Proxy = new WebProxy(_bankSetting.ProxyUrl, false)
                    { UseDefaultCredentials = true };
                }
                else if (string.IsNullOrEmpty(_bankSetting.ProxyUrl) && !string.IsNullOrEmpty(_bankSetting.ProxyUser) && !string.IsNullOrEmpty(_bankSetting.ProxyPassword))
                {
                    request.Proxy.Credentials = new NetworkCredential(_bankSetting.ProxyUser, _bankSetting.ProxyPassword);
                }
            }
            #endregion TLS
            byte[] dataToSend = default;
            if (value != default)
            {
                // Fields that travel outside the body are removed here. A result of default means
                // there is no body.
                value = value.FormatPropertysFromBodyRaw<TReq>(IsDateTimeIncludeMs: false);
                if (value != default)
                {
                    switch (enumContentType)
                    {
                        case enum_ContentTypeWs.json:
                            {
                                if (settings == default)
                                {
                                    // Without settings, null properties are left out and the JSON
                                    // is indented.
                                    dataToSend = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, Formatting = Formatting.Indented }));
                                }
                                else
                                {
                                    dataToSend = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, settings));
                                }
                                request.ContentLength = dataToSend.Length;
                                break;
                            }
                        case enum_ContentTypeWs.urlencoded:
                        case enum_ContentTypeWs.txt:
                            {
                                // Text and urlencoded bodies are encoded as ASCII, so any
                                // non-ASCII character is sent as '?'.
                                dataToSend = Encoding.ASCII.GetBytes($"{value}");
                                request.ContentLength = dataToSend.Length;
                                break;
                            }
                        // Other content types, such as xml, send no body even when a value is
                        // given.
                        default:
                            { break; }
                    }
                }
            }
            return dataToSend;
        }
        /// <summary>
        /// Wses the communication using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="dataToSend">The datatosend</param>
        /// <returns>The response of type TResp</returns>
        private TResp WsCommunication<TResp>(enum_ContentTypeWs enumContentType, HttpWebRequest request, byte[] dataToSend = default)
        {
            try
            {
                // The body must be fully written before the response is requested, so that
                // HttpWebRequest can send it.
                WsSetRequest(request, dataToSend);
                var response = WsGetResponse(request);
                if (response == null)
                {
                    // 204 No Content: a success with no body to read.
                    return default;
                }
                if (response.IsNullOrDefault())
                {
                    // An empty reply, including a reply timeout, which returns an empty string,
                    // ends here as a plain Exception.
                    throw new Exception("Sem retorno de WebService!!!");
                }
                dynamic resp = WsReturn<TResp>(enumContentType, response);
                if (resp == null)
                {
                    throw new Exception($"Retorno não deserealizado!!\nResponse:{response}");
                }
                return resp;
            }
            // A WebException goes up with its error body unread: the body can be read only once,
            // by the caller that turns it into the bank's message (Base.SetError_TechPay).
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Wses the return using the specified enum content type
        /// </summary>
        /// <param name="enumContentType">The enumcontenttype</param>
        /// <param name="response">The response</param>
        /// <returns>The typed object</returns>
        private dynamic WsReturn<TResp>(enum_ContentTypeWs enumContentType, string response)
        {
            switch (enumContentType)
            {
                case InfraStandard.Commons.Enumerators.enum_ContentTypeWs.json:
                    return WsReturnJson<TResp>(response);
                case enum_ContentTypeWs.xml:
                    return WsReturnXml<TResp>(response);
                case enum_ContentTypeWs.urlencoded:
                    return WsReturnUrlEncoded<TResp>(response);
                case enum_ContentTypeWs.txt:
                    // For text replies, TResp must support Convert.ChangeType from string, as
                    // string or the numeric types do.
                    return (TResp)Convert.ChangeType(response, typeof(TResp));
                default:
                    return default(TResp);
            }
        }
        /// <summary>
        /// Wses the return json using the specified response
        /// </summary>
        /// <param name="response">The response</param>
        /// <returns>The response of type TResp</returns>
        private TResp WsReturnJson<TResp>(string response)
        {
            // Non-generic System types, such as string or int, are converted directly rather than
            // parsed as JSON; arrays, such as string[] or int[], are parsed.
            if (!typeof(TResp).IsGenericType && !typeof(TResp).IsArray && typeof(TResp).FullName.StartsWith("System."))
            {
                return (TResp)Convert.ChangeType(response, typeof(TResp));
            }
            else
            {
                return Json.Deserializejson<TResp>(response);
            }
        }
        /// <summary>
        /// Wses the return xml using the specified response
        /// </summary>
        /// <param name="response">The response</param>
        /// <returns>The response of type TResp</returns>
        private TResp WsReturnXml<TResp>(string response)
        {
            return Xml.DeserializeXml<TResp>(response);
        }
        /// <summary>
        /// Wses the return url encoded using the specified response
        /// </summary>
        /// <param name="response">The response</param>
        /// <returns>The response of type TResp</returns>
        private TResp WsReturnUrlEncoded<TResp>(string response)
        {
            // Urlencoded replies are also read as JSON.
            return Json.Deserializejson<TResp>(response);
        }
        /// <summary>
        /// Wses the set request using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="dataToSend">The datatosend</param>
        private void WsSetRequest(HttpWebRequest request, byte[] dataToSend)
        {
            if (dataToSend != default)
            {
                request.ContentLength = dataToSend.Length;


                // Getting the request stream may wait up to 10 seconds. Past that, the request is
                // aborted and CommunicateSrvException reports the URL path.
                var taskRequest = request.BeginGetRequestStream(null, default);
                if (!taskRequest.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)))
                {
                    request.Abort();
                    throw new CommunicateSrvException($"Servidor sem resposta\nURL: {request.Address.AbsolutePath}");
                }
                using (var requestStream = request.EndGetRequestStream(taskRequest))
                {
                    requestStream.Write(dataToSend, 0, dataToSend.Length);
                }
            }
        }
        /// <summary>
        /// Wses the get response using the specified request
        /// </summary>
        /// <param name="request">The request</param>
        /// <returns>The response</returns>
        private string WsGetResponse(HttpWebRequest request)
        {
            var task = request.BeginGetResponse(null, default);
            // The response waits up to 10 seconds. On a timeout the request is aborted and an empty
            // string is returned, not an exception.
            if (!task.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(10)))
            {
                request.Abort();
                return "";
            }
            using (var response = (HttpWebResponse)request.EndGetResponse(task))
            {
                // A success reply whose status is not in statusCodes raises
                // CommunicateSrvException. Error statuses usually raise a WebException in
                // EndGetResponse before this check is reached.
                if (!statusCodes.Contains(response.StatusCode))
                {
                    throw new CommunicateSrvException($"Tentativa de conexão com o servidor falhou, status: {response.StatusDescription}");
                }
                using (var responseStream = response.GetResponseStream())
                {
                    if (responseStream == default || response.StatusCode == HttpStatusCode.NoContent)
                    {
                        return default;
                    }
                    using (var reader = new System.IO.StreamReader(responseStream))
                    {
                        // The reader uses UTF-8 unless the body starts with a byte order mark,
                        // whatever charset the reply declares.
                        return reader.ReadToEnd();
                    }
                }
            }
        }
    }
}
