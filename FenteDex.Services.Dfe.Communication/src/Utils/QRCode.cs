/*
 * Builds the text that goes into the QR codes of fiscal documents and renders that text as a PNG.
 * Each builder joins its fields in a fixed order and then appends a check value computed over the
 * text built so far. The check value is either an uppercase hex SHA-1 of that text followed by the
 * CSC code, or an RSA signature made with the certificate. GetImageQrCode takes any of these
 * strings and returns the image bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;


namespace FenteDex.Services.Dfe.Communication.Utils
{
  public static class QRCode
  {
		#region Métodos

		/// <summary>
		/// Query-string form. The field order matters because the final hash covers exactly this
		/// text. When codigoDest is empty, the whole cDest pair is left out. dhEmi and digVal are
		/// sent as lowercase hex of their UTF-8 bytes.
		/// </summary>
		public static string GetUrlQrCode(string chaveNfCe, string versaoQrCode, string sAmbiente, string codigoDest, string dataEmissao, string valorNf, string valorIcms, string digVal, DadosCsc dadosCsc)
		{
			// Monta a string do QRCODE

			// Obtém a chNfce
			StringBuilder queryQRCode = new StringBuilder();
			queryQRCode.Append($"chNFe={chaveNfCe}");
			// Obtém a nVersao
			queryQRCode.Append($"&nVersao={versaoQrCode}");
			// Obtém o tpAmb
			queryQRCode.Append($"&tpAmb={sAmbiente}");

			// Obtém o cDest
			if (!string.IsNullOrEmpty(codigoDest))
				queryQRCode.Append($"&cDest={codigoDest}");
			// Obtém o dhEmi
			queryQRCode.Append($"&dhEmi={ConvertStringToHex(dataEmissao, Encoding.UTF8)}");
			// Obtém o vNF
			queryQRCode.Append($"&vNF={valorNf}");
			// Obtém o vICMS
			queryQRCode.Append($"&vICMS={valorIcms}");
			// Obtém o digVal
			queryQRCode.Append($"&digVal={ConvertStringToHex(digVal, Encoding.UTF8)}");
			// Obtém o cIdToken
			queryQRCode.Append($"&cIdToken={int.Parse(dadosCsc.Identificador).ToString("000000")}");

			//Obtém o cHashQRCode
			queryQRCode.Append($"&cHashQRCode={Sha1Hash(queryQRCode + dadosCsc.Codigo)}");
		
			// The hash is taken while the builder holds every pair before cHashQRCode, cIdToken
			// included. The identifier is parsed as an int and padded to six digits, so "12"
			// becomes 000012, and a non-numeric identifier throws.
			return queryQRCode.ToString();
		}

		/// <summary>
		/// Formato versão 2.00 do QRCode NFC-e Considerações Importantes <br></br>
		/// <a href="http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=G+x8LMRbe48=">Visão Geral NFC-e</a> 
		/// </summary>
		public static string GetUrlQrCode_NFCe_v2(string chave_acesso, string tipo_ambiente, DadosCsc dadosCsc)
		{
			// Only the key, version 2, environment and token id are hashed here, and the token is
			// used as given, without padding.
			string id_token = dadosCsc.Identificador;
			string string_code = $"{chave_acesso}|2" +
					$"|{tipo_ambiente}" +
					$"|{id_token}";

			// The CSC code follows the text with no separator, so the hashed input looks like
			// "<key>|2|1|1" plus the code.
			string_code += $"|{Sha1Hash(string_code + dadosCsc.Codigo)}";

			return string_code;
		}

		/// <summary>
		/// Formato versão 2.00 do QRCode NFC-e Considerações Importantes <br></br>
		/// <a href="http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=G+x8LMRbe48=">Visão Geral NFC-e</a> 
		/// </summary>
		public static string GetUrlQrCode_NFCe_v2(string chave_acesso, string tipo_ambiente, string dia_data_emissao, string valor_total_nfce, string digval, DadosCsc dadosCsc)
		{
			// Only digval is hex-encoded; the date and total are placed as given.
			string dig_val = ConvertStringToHex(digval, Encoding.UTF8);
			string id_token = dadosCsc.Identificador;
			string string_code = $"{chave_acesso}|2" +
					$"|{tipo_ambiente}" +
					$"|{dia_data_emissao}" +
					$"|{valor_total_nfce}" +
					$"|{dig_val}" +
					$"|{id_token}";

			string_code += $"|{Sha1Hash(string_code + dadosCsc.Codigo)}";

			return string_code;
		}

    /// <summary>
    /// Formato versão 3.00 do QRCode NFC-e Considerações Importantes <br></br>
    /// <a href="http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=G+x8LMRbe48=">Visão Geral NFC-e</a> 
    /// </summary>
    public static string GetUrlQrCode_NFCe_v3(string chave_acesso, string tipo_ambiente)
    {
      // This short form carries no check value.
      return chave_acesso
        + "|3"
        + "|" + tipo_ambiente;
    }

    /// <summary>
    /// Formato versão 3.00 do QRCode NFC-e Considerações Importantes <br></br>
    /// <a href="http://www.nfe.fazenda.gov.br/portal/exibirArquivo.aspx?conteudo=G+x8LMRbe48=">Visão Geral NFC-e</a> 
    /// </summary>
    public static string GetUrlQrCode_NFCe_v3(X509Certificate2 certificate, string chave_acesso, string tipo_ambiente, string dia_data_emissao, string valor_total_nfce, string tpIdDest, string idDest, string digval, DadosCsc dadosCsc)
    {
      // The signature covers the six joined fields and is appended as a seventh, taking the place
      // of the CSC hash.
      string string_code = $"{chave_acesso}|3" +
        $"|{tipo_ambiente}" +
        $"|{dia_data_emissao}" +
        $"|{valor_total_nfce}" +
        $"|{tpIdDest}" +
        $"|{idDest}";

      string_code += $"|{SignStr(string_code, certificate)}";

      return string_code;
    }

    /// <summary>
    /// Only the offline form gets "sign": the access key signed with the certificate (RSA-SHA1, Base64).
    /// </summary>
    public static string GetUrlQrCode_CTe(string chave_acesso, string tipo_ambiente, bool IsOffline, X509Certificate2 certificate)
		{
			// The online form carries only the key and the environment.
			if(!IsOffline)
			{
				return $"chCTe=" + chave_acesso +
				  $"&tpAmb=" + tipo_ambiente;
			}

			return
				$"chCTe=" + chave_acesso +
				$"&tpAmb=" + tipo_ambiente +
				$"&sign=" + SignStr(chave_acesso, certificate);
		}

		public static string GetUrlQrCode_MDFe(string chave_acesso, string tipo_ambiente, bool IsOffline, X509Certificate2 certificate, bool IsCertificateBD)
		{
			// When offline, the signature covers only the access key, not the query text built so
			// far.
			string string_code = $"chMDFe=" + chave_acesso +
				$"&tpAmb=" + tipo_ambiente;

			if (!IsOffline)
				return string_code;
			
			string_code += $"&sign=" + SignStr(chave_acesso, certificate);

			return string_code;
		}

		public static byte[] GetImageQrCode(string content, bool IsSat = false)
		{
			// Empty or null content returns null rather than an image, so callers must handle a
			// missing QR code.
			if (string.IsNullOrEmpty(content)) return null;

			// Gerando o QrCode
			var qrCodeGenerator = new QrEncoder(IsSat ? ErrorCorrectionLevel.L : ErrorCorrectionLevel.M);
			// SAT content uses correction level L and everything else uses M. The lower level
			// leaves more room for data in the same matrix size.
			var qrCodeImg = qrCodeGenerator.Encode(content);

			// Convertendo a Qr Code para Image
			using var stream = new MemoryStream();
			// Draws black on white at a fixed 230-pixel size with no quiet zone around the code.
			var render = new GraphicsRenderer(new FixedCodeSize(230, QuietZoneModules.Zero), System.Drawing.Brushes.Black, System.Drawing.Brushes.White);
			render.WriteToStream(qrCodeImg.Matrix, System.Drawing.Imaging.ImageFormat.Png, stream);
			return stream.ToArray();
		}


		#region Funções auxiliares

		private static string ConvertStringToHex(string input, Encoding encoding)
		{
			// Each byte becomes two lowercase hex digits, so "A" gives "41". Null input makes
			// GetBytes throw.
			byte[] stringBytes = encoding.GetBytes(input);
			var sbBytes = new StringBuilder(stringBytes.Length * 2);
			foreach (byte b in stringBytes)
			{
				sbBytes.Append(string.Format("{0:x2}", b));
			}
			return sbBytes.ToString();
		}

		private static string Sha1Hash(string input)
		{
			var sha1Hasher = new SHA1CryptoServiceProvider();
			// The input is read as ASCII, so each non-ASCII character is hashed as '?'. The result
			// is 40 uppercase hex characters.
			byte[] data = sha1Hasher.ComputeHash(Encoding.ASCII.GetBytes(input));
			var sb = new StringBuilder();
			foreach (byte t in data)
			{
				sb.Append(t.ToString("X2"));
			}
			return sb.ToString().ToUpper();
		}

		public static string SignStr(string content, X509Certificate2 certificate)
		{
			// A missing certificate fails with CertificateException before any crypto work starts.
			if (certificate == null) throw new CertificateException("Certificado digital inválido! Entre em contato com o SUPORTE!");

			try
			{
				var cspParam = new CspParameters(24);
				var rsa = new RSACryptoServiceProvider(cspParam) { PersistKeyInCsp = false };
				// The private key, including its private parameters, is loaded into a provider
				// that is not kept in the key container.
				rsa.FromXmlString(certificate.PrivateKey.ToXmlString(true));

				var sha = SHA1.Create();

				// The UTF-8 bytes are hashed first, and SignHash then signs that digest, naming
				// SHA1 by its OID.
				var conteudo = sha.ComputeHash(Encoding.UTF8.GetBytes(content));

				var assinado = rsa.SignHash(conteudo, CryptoConfig.MapNameToOID("SHA1"));

				return Convert.ToBase64String(assinado);
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as a plain Exception with only the message, so the
				// original exception is not attached as inner.
				throw new Exception("Erro: Ao assinar o documento - " + ex.Message);
			}
		}
		#endregion

		#endregion
	}
}
