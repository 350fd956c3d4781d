using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace FenteDex.Framework.Infra.Helpers
{
    /// <summary>
    /// Posts SOAP envelopes over HTTPS with a client certificate and waits up to 60 seconds for the
    /// reply.
    /// </summary>
    public class SOAPHelper
    {
        /// <summary>
        /// The body is UTF-8, matching the charset declared in the content type.
        /// </summary>
        private static void InsertSoapEnvelopeIntoSoapRequest
        (string postdata, HttpWebRequest webRequest)
        {
            byte[] requestBytes = Encoding.UTF8.GetBytes(postdata);

            using (var reqStream = webRequest.GetRequestStream())
            {
                reqStream.Write(requestBytes, 0, requestBytes.Length);
            }
        }

        public static string PostSoapRequest
        (string postdata, X509Certificate2 certificate, string url, string soapaction, string targetns, bool IsAddProtocol_12_ForIIS = false)
        {
            // ServicePointManager settings are process-wide, so this changes every later request
            // in the process, not just this one.
            if (IsAddProtocol_12_ForIIS)
            {
                //Adds 'Tls 1.2' protocol support for the WebRequest.
                //Currently not supported on Windows versions below Windows 7
                //NOTE: This requires .NET Framework 4.5 or above installed to work
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType
                                                                    .Tls12;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

            //if request is to NFSE GINFESE - NFSE RJ MUST Be SOAP1.2
            var soap = postdata.Contains("soap12") ? "application/soap+xml" : "text/xml";
            webRequest.Headers.Add("SOAPAction", soapaction);
            webRequest.ContentType = $"{ soap }; charset=\"utf-8\"";
            webRequest.Method = "POST";
            // The certificate must carry its private key to be usable for TLS client
            // authentication.
            webRequest.ClientCertificates.Add(certificate);

            InsertSoapEnvelopeIntoSoapRequest(postdata, webRequest);

            // The request body is already written by this point, because GetRequestStream has to
            // come before the response.
            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

            //suspend this thread until call is complete.
            if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)))
            {
                // On timeout this aborts the request and returns an empty string, so callers
                // cannot tell a timeout from an empty reply.
                webRequest.Abort();
                return string.Empty;
            }

            // EndGetResponse throws WebException for error statuses such as a SOAP fault returned
            // with status 500.
            using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
            {
                Stream response = webResponse.GetResponseStream();
                if (response == null)
                {
                    return string.Empty;
                }

                using (StreamReader rd = new StreamReader(response))
                {
                    return rd.ReadToEnd();
                }
            }
        }

        public static string PostSoapRequestNotConvert
       (string postdata, X509Certificate2 certificate, string url, string soapaction, string targetns, bool IsAddProtocol_12_ForIIS = false)
        {
            if (IsAddProtocol_12_ForIIS)
            {
                //Adds 'Tls 1.2' protocol support for the WebRequest.
                //Currently not supported on Windows versions below Windows 7
                //NOTE: This requires .NET Framework 4.5 or above installed to work
                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType
                                                                    .Tls12;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

            webRequest.Method = "POST";
            webRequest.ClientCertificates.Add(certificate);
            // Produces, for example: application/soap+xml; charset=utf-8; action="urn:x".
            webRequest.ComposeContentType("application/soap+xml", Encoding.UTF8, soapaction);

            byte[] byteArray = Encoding.UTF8.GetBytes(postdata);
            // StreamWriter writes UTF-8 without a BOM by default, so the bytes written match this
            // length.
            webRequest.ContentLength = byteArray.Length;
            using (Stream dataStream = webRequest.GetRequestStream())
            {
                StreamWriter sw = new StreamWriter(dataStream);
                sw.Write(postdata);
                // Closing the writer flushes it; without that the body would fall short of
                // ContentLength.
                sw.Close();
            }

            IAsyncResult asyncResult = webRequest.BeginGetResponse(null, null);

            //suspend this thread until call is complete.
            if (!asyncResult.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)))
            {
                webRequest.Abort();
                return string.Empty;
            }

            using (WebResponse webResponse = webRequest.EndGetResponse(asyncResult))
            {
                Stream response = webResponse.GetResponseStream();
                if (response == null)
                {
                    return string.Empty;
                }

                using (StreamReader rd = new StreamReader(response))
                {
                    return rd.ReadToEnd();
                }
            }
        }
    }
}
