/*
 * Loads X.509 certificates with their password and checks them against the current date. For
 * validation it also checks them against a company CNPJ, and it signs XML with a certificate's
 * private key. GetCertificate throws on bad input and shows a WinForms warning box about the
 * expiry date; IsSetMessage remembers that warning per instance. The two ValidateCertificate
 * overloads run the same checks on a file path or a byte array, but report problems through a
 * DataCertificateFileVM rather than throwing. Sign builds an enveloped XML-DSig signature and
 * inserts it into the document.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.FrameworkAdmin
{
    public class Certificado
    {
        /// <summary>
        /// Set once a warning box has been shown. After that, GetCertificate on this instance skips
        /// the whole block, both the warning and the expired check.
        /// </summary>
        private bool IsSetMessage = false;

        public X509Certificate2 GetCertificate(byte[] certificado, string senha)
        {
            // Starts at the current time, so the date tests below hold within the call, and the
            // warning appears on the first load of a non-expired certificate.
            DateTime expirationDays = DateTime.Now;

            // Both input checks throw a plain Exception before any certificate parsing.
            if (certificado == null)
                throw new Exception("Certificado não localizado para a empresa.");

            if (string.IsNullOrEmpty(senha))
                throw new Exception("Certificado não possui senha.");

            // Exportable lets the private key be exported later, which Sign relies on when it
            // calls ToXmlString(true).
            var cert = new X509Certificate2(certificado, senha, X509KeyStorageFlags.Exportable);

            if (!IsSetMessage)
            {
                DateTime expDateTmp = cert.GetExpirationDate();
                // Counts whole days between today and the expiry date, ignoring times: expiring
                // tomorrow gives 1, today gives 0 and yesterday gives -1.
                int subtDays = expDateTmp.Date.Subtract(DateTime.Now.Date).Days;

                if (expirationDays != DateTime.MinValue && subtDays >= 0)
                {
                    if (expirationDays.Date.Equals(DateTime.Now.Date))
                    {
                        // Example: an expiry ten days away shows "expira em 10 dias" with the
                        // date, while an expiry today shows the Hoje message instead.
                        if (expDateTmp.Date.Equals(DateTime.Now.Date))
                        {
                            MessageBox.Show("Seu certificado expira Hoje!!!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            IsSetMessage = true;
                        }
                        else
                        {
                            MessageBox.Show(string.Format("Seu certificado expira em {0} dias na data {1}!!!", subtDays, expDateTmp.ToShortDateString()), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            IsSetMessage = true;
                        }
                    }
                }

                // Only a negative day count reaches the final else, so an already expired
                // certificate throws here; every other count returns the certificate.
                if (subtDays > 90)
                    expirationDays = expDateTmp.AddDays(-90);
                else if (subtDays <= 90 && subtDays > 60)
                    expirationDays = expDateTmp.AddDays(-60);
                else if (subtDays <= 60 && subtDays > 30)
                    expirationDays = expDateTmp.AddDays(-30);
                else if (subtDays <= 30 && subtDays > 15)
                    expirationDays = expDateTmp.AddDays(-15);
                else if (subtDays <= 15 && subtDays > 7)
                    expirationDays = expDateTmp.AddDays(-7);
                else if (subtDays <= 7 && subtDays >= 0)
                    expirationDays = expDateTmp.AddDays((subtDays - 1) * -1);
                else
                    throw new InvalidOperationException("Certificado encontra-se expirado!!!");
            }

            return cert;
        }

        /// <summary>
        /// File-path overload: each failed check comes back as IsError with a message. A wrong
        /// password or an unreadable file still throws from the X509Certificate2 constructor.
        /// </summary>
        public DataCertificateFileVM ValidateCertificate(string file, string password, string cnpj)
        {
            DataCertificateFileVM data = new DataCertificateFileVM();
            DateTime expirationDays = DateTime.Now;

            if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(password))
            {
                data.Message = "Parâmetros do serviço web não localizados!";
                data.IsError = true;
                return data;
            }

            if (!File.Exists(file))
            {
                data.Message = "Arquivo do certificado não localizado no servidor de arquivos!";
                data.IsError = true;
                return data;
            }

            #region Valida certificado

            // PersistKeySet keeps the imported private key in the key store after the certificate
            // object is released.
            X509Certificate2 cert = new X509Certificate2(file, password, X509KeyStorageFlags.PersistKeySet);
            cnpj = cnpj.RemoveSpecialChars();

            // Ownership is a substring test: the CNPJ, after RemoveSpecialChars, must appear
            // somewhere in the certificate's ToString text.
            bool retorno = cert.ToString().Contains(cnpj);
            if (!retorno)
            {
                data.Message = "Certificado não pertence a empresa!";
                data.IsError = true;
                return data;
            }

            DateTime expDateTmp = cert.GetExpirationDate();
            int subtDays = expDateTmp.Date.Subtract(DateTime.Now.Date).Days;

            // Only a negative day count changes the outcome, by returning "Certificado expirado!";
            // a certificate expiring today (0 days) passes.
            if (subtDays > 90)
                expirationDays = expDateTmp.AddDays(-90);
            else if (subtDays <= 90 && subtDays > 60)
                expirationDays = expDateTmp.AddDays(-60);
            else if (subtDays <= 60 && subtDays > 30)
                expirationDays = expDateTmp.AddDays(-30);
            else if (subtDays <= 30 && subtDays > 15)
                expirationDays = expDateTmp.AddDays(-15);
            else if (subtDays <= 15 && subtDays > 7)
                expirationDays = expDateTmp.AddDays(-7);
            else if (subtDays <= 7 && subtDays >= 0)
                expirationDays = expDateTmp.AddDays((subtDays - 1) * -1);
            else
            {
                data.Message = "Certificado expirado!";
                data.IsError = true;
                return data;
            }
            #endregion

            #region Extrair os dados do certificado e retorna para C#.
            // ToEncodeBase64 is applied to the path string passed in.
            data.FileBase64 = file.ToEncodeBase64();
            data.Password = password;
            // FileName receives the certificate's subject distinguished name, not a file name.
            data.FileName = cert.SubjectName.Name;
            // Expiry is written as a short date in the current culture.
            data.CertificateExpiration = expDateTmp.ToShortDateString();
            data.Message = "Dados do certificado obtidos com sucesso!";
            #endregion
            #region Finaliza a rotina
            data.IsError = false;
            #endregion

            return data;
        }

        public DataCertificateFileVM ValidateCertificate(byte[] file, string password, string cnpj)
        {
            DataCertificateFileVM data = new DataCertificateFileVM();
            DateTime expirationDays = DateTime.Now;

            // A null array throws NullReferenceException here instead of returning an error
            // result.
            if (file.Length == 0 || string.IsNullOrEmpty(password))
            {
                data.Message = "Parâmetros do certificado não localizados!";
                data.IsError = true;
                return data;
            }

            #region Valida certificado

            X509Certificate2 cert = new X509Certificate2(file, password, X509KeyStorageFlags.PersistKeySet);
            cnpj = cnpj.RemoveSpecialChars();

            bool retorno = cert.ToString().Contains(cnpj);
            if (!retorno)
            {
                data.Message = "Certificado não pertence a empresa!";
                data.IsError = true;
                return data;
            }

            DateTime expDateTmp = cert.GetExpirationDate();
            int subtDays = expDateTmp.Date.Subtract(DateTime.Now.Date).Days;

            if (subtDays > 90)
                expirationDays = expDateTmp.AddDays(-90);
            else if (subtDays <= 90 && subtDays > 60)
                expirationDays = expDateTmp.AddDays(-60);
            else if (subtDays <= 60 && subtDays > 30)
                expirationDays = expDateTmp.AddDays(-30);
            else if (subtDays <= 30 && subtDays > 15)
                expirationDays = expDateTmp.AddDays(-15);
            else if (subtDays <= 15 && subtDays > 7)
                expirationDays = expDateTmp.AddDays(-7);
            else if (subtDays <= 7 && subtDays >= 0)
                expirationDays = expDateTmp.AddDays((subtDays - 1) * -1);
            else
            {
                data.Message = "Certificado expirado!";
                data.IsError = true;
                return data;
            }
            #endregion

            #region Extrair os dados do certificado e retorna para C#.
            // Encodes the certificate bytes as received.
            data.FileBase64 = Convert.ToBase64String(file);
            data.Password = password;
            data.FileName = cert.SubjectName.Name;
            data.CertificateExpiration = expDateTmp.ToShortDateString();
            data.Message = "Dados do certificado obtidos com sucesso!";
            #endregion
            #region Finaliza a rotina
            data.IsError = false;
            #endregion

            return data;
        }

        /// <summary>
        /// Exceptions from loading the XML and from the tag check escape directly. Everything
        /// inside the try is rethrown as one Exception prefixed "Erro: Ao assinar o documento - "
        /// and followed by ex.FullMessage().
        /// </summary>
        public string Sign(string xml, X509Certificate2 certificate, string tagAssinada, string tagAssinatura)
        {
            if (certificate == null)
                throw new InvalidOperationException("Certificado digital inválido! Entre em contato com o SUPORTE!");

            var docXml = new XmlDocument
            {
                PreserveWhitespace = false
            };
            docXml.LoadXml(xml);
            // GetElementsByTagName matches the element's qualified name exactly.
            var tagCount = docXml.GetElementsByTagName(tagAssinada).Count;
            if (tagCount == 0)
                throw new InvalidOperationException("A tag de assinatura " + tagAssinada + " inexiste");

            string xml2;
            try
            {
                var signedXml = new SignedXml(docXml);
                var reference = new Reference();
                var cspParam = new CspParameters();

                var rsaKey = new RSACryptoServiceProvider();
                // The private key is exported with its private parameters and imported into a
                // fresh provider. PersistKeyInCsp false keeps this copy out of the key container.
                var xmlKey = certificate.PrivateKey.ToXmlString(true);

                RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters(24));
                key.PersistKeyInCsp = false;
                key.FromXmlString(xmlKey);
                signedXml.SigningKey = key;

                // The reference target comes from the Id attribute of the first child of the first
                // tagAssinada element, so Id "A1" gives Uri "#A1". With no attributes the Uri is
                // empty, which in XML-DSig covers the whole document; attributes without an Id
                // leave the Uri unset here.
                var atributos = docXml.GetElementsByTagName(tagAssinada).Item(0).FirstChild.Attributes;

                if (atributos.Count > 0)
                {
                    foreach (XmlAttribute atributo in atributos.Cast<XmlAttribute>().Where(a => a.Name == "Id"))
                        reference.Uri = "#" + atributo.Value;
                }
                else
                    reference.Uri = string.Empty;

                // The enveloped transform leaves the signature element out of the digest, so
                // appending it afterwards does not change the hash. C14N then canonicalizes the
                // referenced content.
                var xmlDsigEnvelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
                reference.AddTransform(xmlDsigEnvelopedSignatureTransform);
                var xmlDsigC14NTransform = new XmlDsigC14NTransform();
                reference.AddTransform(xmlDsigC14NTransform);
                signedXml.AddReference(reference);

                var keyInfo = new KeyInfo();
                // The certificate is embedded in KeyInfo, so a verifier can take the public key
                // from the signature itself.
                keyInfo.AddClause(new KeyInfoX509Data(certificate));
                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();
                XmlElement xmlDigitalSignature = signedXml.GetXml();

                // The signature goes under the first tagAssinatura element. If there is none, the
                // null result fails inside the try and is reported as a signing error.
                docXml.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);
                docXml.PreserveWhitespace = false;
                xml2 = docXml.InnerXml;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro: Ao assinar o documento - " + ex.FullMessage());
            }

            return xml2;
        }
    }
}
