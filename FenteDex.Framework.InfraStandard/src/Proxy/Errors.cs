/*
 * Extension on WebException that builds a readable multi-line error text. When the exception has a
 * response, it reads the body, writes the HTTP status code and description, and tries to parse the
 * body as Errors JSON so it can list each entry. Any exception during that step appends the raw
 * body instead. With no response, it returns a generic line with ex.Message. ErrorsGenericos is
 * the entry shape this parse uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace FenteDex.Framework.InfraStandard.Proxy
{
	public static class Proxy_ErrorHttp
	{
		public static string MessageErrorHttp(this WebException ex)
		{
			var sb = new StringBuilder();

			if (ex.Response is not null)
			{
				// Read before the try so the body is still available to the catch fallback.
				var responseBody = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();

				try
				{
					// If the response is not an HttpWebResponse, this cast throws and the catch
					// appends the raw body.
					sb.AppendLine($"Codigo do Status: {((HttpWebResponse)ex.Response).StatusCode}");
					sb.AppendLine("Descrição do Status: " + ((HttpWebResponse)ex.Response).StatusDescription);

					sb.AppendLine();
					sb.AppendLine("Resposta Servidor:");

					// A body that is not valid JSON lands in the catch. A body that deserializes
					// to null writes no entries after the "Resposta Servidor:" heading.
					var jsonError = Newtonsoft.Json.JsonConvert.DeserializeObject<Errors>(responseBody);

					if (jsonError is not null)
					{
						// Numbering starts at 1, so two entries print as "Erro 1" and "Erro 2".
						long i = 0;

						// If the JSON has no erros list, looping over null throws, and the catch
						// adds the raw body after the lines already written.
						foreach (var error in jsonError?.erros)
						{
							i++;
							sb.AppendLine($"     * Erro {i}:");

							sb.AppendLine("         - Codigo: " + error.codigo);
							sb.AppendLine("         - Detalhe: " + error.detalhe);
							sb.AppendLine("         - Propriedade: " + error.propriedade);

						}
					}
				}
				catch (Exception)
				{
					sb.AppendLine("\n\n" + responseBody);
				}

			}
			else
			{
				sb.AppendLine("Servidor não retornou resposta de erro, segue erro generico. \nErro: " + ex.Message);
			}

			return sb.ToString();
		}
	}

	public class ErrorHttp
	{
		public string Code { get; set; }
		public string Message { get; set; }
		public string moreInformation { get; set; }
	}

	public class Errors
	{
		public List<ErrorsGenericos> erros { get; set; }
	}

	public class ErrorsGenericos
	{
		public string codigo { get; set; }
		public string propriedade { get; set; }
		public string detalhe { get; set; }
	}

	public class Proxy_RFC_Violacoes
	{
		public string razao { get; set; }
		public string propriedade { get; set; }
		public string valor { get; set; }
	}
}
