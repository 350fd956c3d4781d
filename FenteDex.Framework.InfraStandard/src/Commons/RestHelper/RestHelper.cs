/*
 * Sends GET, POST and PUT requests through HttpWebRequest and turns the reply into T. The public
 * methods only pick the verb and the address. The single-address forms hand Send to Call, which
 * chooses between rethrowing and default(T), and the multi-address forms hand it to a Redundancy
 * loop. The Proxy_WsUrl overloads feed one address at a time into the string-list overloads with
 * isThrow forced true, so each failure reaches the outer loop and is recorded on that item's
 * IsRunning, the only state these calls write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.InfraStandard.Commons.RestHelper
{
    /// <summary>
    /// JSON calls to the vendor's and partners' web services. The address is the base address
    /// joined to the method, plus the query text for GET. A string or byte[] body is sent as it
    /// is, any other body as JSON; a string result is the raw reply, any other is read from JSON.
    /// The Ts...Redundacy forms try each base address in turn until one answers.
    /// </summary>
    public static class RestHelper
    {
        #region [ Single address ]

        public static T GetResponse<T>(string baseUrl, string method, string parameters, Dictionary<string, string> headers = null,
            string proxyAddress = "", string proxyUser = "", string proxyPass = "", bool isThrow = true, int timeout = 0)
        {
            // The query text is appended right after the joined path with nothing in between, so
            // the caller supplies any leading "?". Here proxyAddress comes before proxyUser, while
            // POST and PUT take it after proxyPass.
            return Call<T>(() => Send<T>("GET", baseUrl.FormatURL(method) + parameters, null, headers, false, proxyAddress, proxyUser, proxyPass, timeout, false, enum_ContentTypeWs.Json), isThrow);
        }

        public static T PostResponse<T>(string baseUrl, string method, object obj, Dictionary<string, string> headers = null, bool isDefaultCredentials = false,
            string proxyUser = "", string proxyPass = "", string proxyAddress = "", bool isThrow = true, int timeout = 0, bool ignoreNullValues = false,
            enum_ContentTypeWs contentType = enum_ContentTypeWs.Json)
        {
            // Url keeps the base address as it is when method is empty, so no trailing "/" is
            // added.
            return Call<T>(() => Send<T>("POST", Url(baseUrl, method), obj, headers, isDefaultCredentials, proxyAddress, proxyUser, proxyPass, timeout, ignoreNullValues, contentType), isThrow);
        }

        public static T PutResponse<T>(string baseUrl, string method, object obj, Dictionary<string, string> headers = null, bool isDefaultCredentials = false,
            string proxyUser = "", string proxyPass = "", string proxyAddress = "", bool isThrow = true, int timeout = 0, bool ignoreNullValues = false,
            enum_ContentTypeWs contentType = enum_ContentTypeWs.Json)
        {
            return Call<T>(() => Send<T>("PUT", Url(baseUrl, method), obj, headers, isDefaultCredentials, proxyAddress, proxyUser, proxyPass, timeout, ignoreNullValues, contentType), isThrow);
        }

        #endregion

        #region [ Redundancy: one base address after another ]

        public static T TsGetResponseRedundacy<T>(string method, string parameters, List<string> urls, Dictionary<string, string> headers = null,
            string proxyUser = "", string proxyPass = "", bool isThrow = true, bool isDefaultCredentials = false, int timeout = 0)
        {
            // No explicit proxy address is passed, so proxyUser and proxyPass only reach whatever
            // default proxy the request already has.
            return Redundancy<T>(urls, url => Send<T>("GET", url.FormatURL(method) + parameters, null, headers, isDefaultCredentials, "", proxyUser, proxyPass, timeout, false, enum_ContentTypeWs.Json), isThrow);
        }

        public static T TsGetResponseRedundacy<T>(string method, string parameters, List<Proxy_WsUrl> urls, Dictionary<string, string> headers = null,
            string proxyUser = "", string proxyPass = "", bool isThrow = true, bool isDefaultCredentials = false, int timeout = 0)
        {
            return Redundancy<T>(urls, list => TsGetResponseRedundacy<T>(method, parameters, list, headers, proxyUser, proxyPass, true, isDefaultCredentials, timeout), isThrow);
        }

        public static T TsPostResponseRedundacy<T>(string method, List<string> urls, object obj, Dictionary<string, string> headers = null, bool isDefaultCredentials = false,
            string proxyUser = "", string proxyPass = "", bool isThrow = true, bool ignoreNullValues = false, int timeout = 0)
        {
            return TsPostResponseRedundacy<T>(method, urls, obj, headers, isDefaultCredentials, proxyUser, proxyPass, "", isThrow, ignoreNullValues, timeout);
        }

        public static T TsPostResponseRedundacy<T>(string method, List<string> urls, object obj, Dictionary<string, string> headers, bool isDefaultCredentials,
            string proxyUser, string proxyPass, string proxyAddress, bool isThrow, bool ignoreNullValues = false, int timeout = 0)
        {
            return Redundancy<T>(urls, url => Send<T>("POST", Url(url, method), obj, headers, isDefaultCredentials, proxyAddress, proxyUser, proxyPass, timeout, ignoreNullValues, enum_ContentTypeWs.Json), isThrow);
        }

        public static T TsPostResponseRedundacy<T>(string method, List<Proxy_WsUrl> urls, object obj, Dictionary<string, string> headers = null, bool isDefaultCredentials = false,
            string proxyUser = "", string proxyPass = "", bool isThrow = true, bool ignoreNullValues = false, int timeout = 0)
        {
            return Redundancy<T>(urls, list => TsPostResponseRedundacy<T>(method, list, obj, headers, isDefaultCredentials, proxyUser, proxyPass, "", true, ignoreNullValues, timeout), isThrow);
        }

        /// <summary>
        /// Tries the addresses in order and returns the first answer. When none answers, throws the
        /// last failure (isThrow) or returns default(T).
        /// </summary>
        private static T Redundancy<T>(List<string> urls, Func<string, T> send, bool isThrow)
        {
            // This exception is thrown with isThrow when the list is null, empty or only blank,
            // because then the loop never runs.
            Exception last = new InvalidOperationException("Nenhum servidor informado.");
            // Blank entries are skipped, and the rest are trimmed before Send joins them with the
            // method.
            foreach (var url in (urls ?? new List<string>()).Where(a => !string.IsNullOrWhiteSpace(a)))
            {
                try
                {
                    return send(url.Trim());
                }
                catch (Exception ex)
                {
                    // Only the latest failure is kept; each earlier one is dropped when the next
                    // address fails.
                    last = ex;
                }
            }

            if (isThrow)
                throw last;
            return default(T);
        }

        /// <summary>
        /// Runs the call over the addresses one at a time and marks which one answered
        /// (IsRunning true) and which failed (false).
        /// </summary>
        private static T Redundancy<T>(List<Proxy_WsUrl> urls, Func<List<string>, T> send, bool isThrow)
        {
            Exception last = new InvalidOperationException("Nenhum servidor informado.");
            // Items are not filtered here. A blank Url reaches the inner loop, which skips it and
            // throws its "Nenhum servidor" exception, so that item is marked as not running.
            foreach (var item in urls ?? new List<Proxy_WsUrl>())
            {
                try
                {
                    var result = send(new List<string> { item.Url });
                    // The flag is set only after a successful reply; items after the answering one
                    // are left with their previous value.
                    item.IsRunning = true;
                    return result;
                }
                catch (Exception ex)
                {
                    item.IsRunning = false;
                    last = ex;
                }
            }

            if (isThrow)
                throw last;
            return default(T);
        }

        #endregion

        #region [ Request ]

        private static string Url(string baseUrl, string method) => string.IsNullOrEmpty(method) ? baseUrl : baseUrl.FormatURL(method);

        /// <summary>
        /// With isThrow false, every failure, from a malformed address to a JSON mismatch, becomes
        /// default(T): null for reference types, and 0 or false for value types.
        /// </summary>
        private static T Call<T>(Func<T> send, bool isThrow)
        {
            try
            {
                return send();
            }
            catch (Exception)
            {
                if (isThrow)
                    throw;
                return default(T);
            }
        }

        private static T Send<T>(string verb, string url, object obj, Dictionary<string, string> headers, bool isDefaultCredentials,
            string proxyAddress, string proxyUser, string proxyPass, int timeout, bool ignoreNullValues, enum_ContentTypeWs contentType)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = verb;
            request.Accept = "application/json";
            // timeout is in seconds (30 gives 30000 ms); zero or negative leaves HttpWebRequest's
            // own default.
            if (timeout > 0)
                request.Timeout = timeout * 1000;

            // The second argument, false, sends local addresses through this proxy too.
            if (!string.IsNullOrEmpty(proxyAddress))
                request.Proxy = new WebProxy(proxyAddress, false);
            // Without an address the request keeps the system default proxy, which may be non-null
            // and then still gets the credentials. An explicit user takes precedence over default
            // credentials.
            if (request.Proxy != null)
            {
                if (!string.IsNullOrEmpty(proxyUser))
                    request.Proxy.Credentials = new NetworkCredential(proxyUser, proxyPass);
                else if (isDefaultCredentials)
                    request.Proxy.Credentials = CredentialCache.DefaultCredentials;
            }

            foreach (var header in headers ?? new Dictionary<string, string>())
            {
                // HttpWebRequest rejects Content-Type through its Headers collection, so that one
                // header, matched case-insensitively, goes to the property; every other header is
                // written by name.
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    request.ContentType = header.Value;
                else
                    request.Headers[header.Key] = header.Value;
            }

            if (obj != null)
            {
                byte[] body;
                // A byte[] body is checked first and sent untouched. A string is sent as UTF-8
                // without JSON quoting, and reference loops in any other object are skipped
                // instead of failing serialisation.
                if (obj is byte[] raw)
                    body = raw;
                else if (obj is string text)
                    body = Encoding.UTF8.GetBytes(text);
                else
                    body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(obj, new JsonSerializerSettings
                    {
                        NullValueHandling = ignoreNullValues ? NullValueHandling.Ignore : NullValueHandling.Include,
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    }));

                // A Content-Type header from the caller wins; otherwise the description of the
                // contentType member becomes the MIME type.
                if (string.IsNullOrEmpty(request.ContentType))
                    request.ContentType = contentType.GetEnumDescription();
                // The length must be set before GetRequestStream opens the body.
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            else if (verb != "GET")
            {
                // A POST or PUT without a body declares an empty one explicitly; a GET sends no
                // length.
                request.ContentLength = 0;
            }

            string reply;
            // An HTTP error status makes GetResponse throw WebException before the reply is read,
            // so the error body never reaches T and the failure goes to Call or Redundancy.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                reply = reader.ReadToEnd();

            // For a string T the raw reply is returned, even when blank, unless it starts with a
            // quote. Then it is a JSON string and is deserialised, so the reply "abc" with its
            // quotes gives abc without them.
            if (typeof(T) == typeof(string) && !reply.TrimStart().StartsWith("\""))
                return (T)(object)reply;
            // For other types a blank reply gives default(T), and text that does not fit T makes
            // Newtonsoft throw.
            return string.IsNullOrWhiteSpace(reply) ? default(T) : JsonConvert.DeserializeObject<T>(reply);
        }

        #endregion
    }
}
