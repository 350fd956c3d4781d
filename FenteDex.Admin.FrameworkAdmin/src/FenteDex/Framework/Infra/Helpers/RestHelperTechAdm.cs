/*
 * Sends an object as a POST body to a service URL and turns the response text into an instance of
 * the requested type. The body is either the value's ToString() text or its JSON form, with an
 * optional bearer header and authenticated proxy. The response has namespaces stripped and is
 * passed to XmlHandler.UnSerializer, while failures give default(T) unless the caller asks for a
 * rethrow.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.Infra.Helpers
{
	public static class RestHelperTechAdm
	{
		public static T PostResponse<T>(string serveruri,
										   string service,
										   object value,
										   string headerBearer = "",
										   bool isToken = false,
										   string userProxy = "",
										   string passProxy = "",
										   string uriProxy = "",
										   bool IsThrowError = false)
		{
			ServicePointManager.DefaultConnectionLimit = 30;

			byte[] bytes = null;

			// With isToken the ToString() text is sent as is, not JSON-encoded, though the content
			// type still says JSON.
			if (isToken)
				bytes = Encoding.UTF8.GetBytes(value.ToString());
			else
			{
				JsonSerializerSettings settings = new JsonSerializerSettings
				{
					DateFormatHandling = DateFormatHandling.IsoDateFormat,
					DateTimeZoneHandling = DateTimeZoneHandling.Utc
				};
				bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, settings));
			}

			var url = Path.Combine(serveruri, service);
			// If the combined path holds a {0} placeholder, string.Format fills it with the
			// service name again.
			var request = (HttpWebRequest)WebRequest.Create(string.Format(url, service));

			request.UserAgent = "FenteDex.App";
			request.Accept = "*/*";
			request.ContentType = "application/json";
			request.ContentLength = bytes.Length;
			request.Method = "POST";
			request.KeepAlive = false;
			// Both timeouts are in milliseconds, so 600000 allows ten minutes for the request and
			// for each read or write.
			request.Timeout = 600000;
			request.ReadWriteTimeout = 600000;
			request.ServicePoint.ConnectionLimit = 600000;
			request.ServicePoint.ConnectionLeaseTimeout = 600000;
			request.ServicePoint.MaxIdleTime = 600000;
			request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

			if (!string.IsNullOrEmpty(headerBearer))
				request.Headers.Add("Authorization", "Bearer " + headerBearer);

			if (!string.IsNullOrEmpty(uriProxy))
			{
				var proxy = new WebProxy(uriProxy, true)
				{
					Credentials = new NetworkCredential(userProxy, passProxy)
				};
				request.Proxy = proxy;
			}

			try
			{
				using (var stream = request.GetRequestStream())
				{
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}

				using (var response = (HttpWebResponse)request.GetResponse())
				{
					// Only 200, 201 and 204 are accepted; other statuses reaching here raise an
					// exception.
					if ((response.StatusCode != HttpStatusCode.OK) && (response.StatusCode != HttpStatusCode.NoContent) && (response.StatusCode != HttpStatusCode.Created))
						throw new InvalidOperationException("Tentativa de conexão com o servidor falhou, status: " + response.StatusDescription);

					using (var receiveStream = response.GetResponseStream())
					{
						using (var readStream = new StreamReader(receiveStream))
						{
							var json = readStream.ReadToEnd();

							json = json.RemoveAllNamespaces();

							T model = (T)XmlHandler.UnSerializer(json, typeof(T));

							readStream.Close();
							receiveStream.Close();
							response.Close();

							return model;
						}
					}
				}
			}
			catch
			{
				// Every exception lands here, including the status check above, timeouts and
				// deserialization errors; without IsThrowError reference types come back null.
				if (IsThrowError)
					throw;

				return default(T);
			}
		}
	}
}
