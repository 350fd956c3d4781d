/*
 * Loads X.509 certificates from bytes or a file, checks them against a cnpj and their expiry date,
 * and signs XML with them. GetCertificate throws on bad input or expiry and can show one expiry
 * warning box per instance. The ValidateCertificate overloads report missing input, a cnpj
 * mismatch or expiry in a DataCertificateFileVM instead of throwing. Sign needs a certificate
 * whose private key can be exported.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using FenteDex.Admin.Framework.Library;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Admin.Framework
{
    public class Certificado
    {
        /// <summary>
        /// Once set, later GetCertificate calls on this instance skip the whole expiry block, both
        /// the warning and the expired check.
        /// </summary>
        bool IsSetMessage = false;

        public X509Certificate2 GetCertificate(byte[] certificado, string senha)
        {
            // alertDate starts as the current moment, so the MinValue and same-day checks below
            // always hold, and a box appears whenever the certificate has not expired and none has
            // been shown yet.
            DateTime alertDate = DateTime.Now;
            if (certificado == null)
            {
                throw new Exception("Certificado não localizado para a empresa.");
            }

            if (string.IsNullOrEmpty(senha))
            {
                throw new Exception("Certificado não possui senha.");
            }

            // Exportable lets this certificate go to Sign, which copies the private key out with
            // ToXmlString(true).
            var cer = new X509Certificate2(certificado, senha, X509KeyStorageFlags.Exportable);
            if (!IsSetMessage)
            {
                var expirationDate = cer.GetExpirationDate();
                // Whole days from today to the expiry date, times dropped: expiring tomorrow gives
                // 1, today 0, yesterday -1.
                var diasExpiracao = expirationDate.Date.Subtract(DateTime.Now.Date).Days;

                if (alertDate != DateTime.MinValue)
                {
                    if (diasExpiracao >= 0)
                    {
                        if (alertDate.Date.Equals(DateTime.Now.Date))
                        {
                            // With 0 days the box says it expires today; with 45 days it names 45
                            // days and the date.
                            if (expirationDate.Date.Equals(DateTime.Now.Date))
                            {
                                MessageBox.Show($"Seu certificado expira Hoje!!!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                IsSetMessage = true;
                            }
                            else
                            {
                                MessageBox.Show($"Seu certificado expira em {diasExpiracao} dias na data {expirationDate.ToShortDateString()}!!!", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                IsSetMessage = true;
                            }
                        }
                    }
                }

                if (diasExpiracao > 90)
                {
                    alertDate = expirationDate.AddDays(-90);
                }
                else if (diasExpiracao <= 90 && diasExpiracao > 60)
                {
                    alertDate = expirationDate.AddDays(-60);
                }
                else if (diasExpiracao <= 60 && diasExpiracao > 30)
                {
                    alertDate = expirationDate.AddDays(-30);
                }
                else if (diasExpiracao <= 30 && diasExpiracao > 15)
                {
                    alertDate = expirationDate.AddDays(-15);
                }
                else if (diasExpiracao <= 15 && diasExpiracao > 7)
                {
                    alertDate = expirationDate.AddDays(-7);
                }
                else if (diasExpiracao <= 7 && diasExpiracao >= 0)
                {
                    alertDate = expirationDate.AddDays((diasExpiracao - 1) * -1);
                }
                else
                {
                    // Only a negative day count gets here, so an expired certificate throws, but
                    // only while no warning has been shown on this instance.
                    throw new InvalidOperationException($"Certificado encontra-se expirado!!!");
                }
            }

            return cer;
        }

        /// <summary>
        /// Each failed check returns early with IsError true and a message. A wrong password or
        /// unreadable file still throws from the X509Certificate2 constructor.
        /// </summary>
        public DataCertificateFileVM ValidateCertificate(string file, string password, string cnpj)
        {
            DataCertificateFileVM certificateFileVM = new DataCertificateFileVM();
            DateTime expirationDate;

            if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(password))
            {
                certificateFileVM.Message = "Parâmetros do serviço web não localizados!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            if (!File.Exists(file))
            {
                certificateFileVM.Message = "Arquivo do certificado não localizado no servidor de arquivos!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            var cer = new X509Certificate2(file, password, X509KeyStorageFlags.PersistKeySet);

            cnpj = cnpj.RemoveSpecialChars();

            // Ownership is a substring test on the certificate's ToString() text, after special
            // characters are removed from cnpj.
            if (!cer.ToString().Contains(cnpj))
            {
                certificateFileVM.Message = "Certificado não pertence a empresa!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            expirationDate = cer.GetExpirationDate();
            var diasExpiracao = expirationDate.Date.Subtract(DateTime.Now.Date).Days;

            // A certificate that expires today has 0 days left and passes; only past dates fail.
            if (diasExpiracao < 0)
            {
                certificateFileVM.Message = "Certificado expirado!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            // The file is read again to return its raw bytes as Base64.
            certificateFileVM.FileBase64 = Convert.ToBase64String(File.ReadAllBytes(file));
            certificateFileVM.Password = password;
            // FileName holds the subject's distinguished name, not the file name; the expiry is a
            // culture-dependent short date.
            certificateFileVM.FileName = cer.SubjectName.Name;
            certificateFileVM.CertificateExpiration = expirationDate.ToShortDateString();
            certificateFileVM.Message = "Dados do certificado obtidos com sucesso!";
            certificateFileVM.IsError = false;

            return certificateFileVM;
        }

        public DataCertificateFileVM ValidateCertificate(byte[] file, string password, string cnpj)
        {
            DataCertificateFileVM certificateFileVM = new DataCertificateFileVM();
            DateTime expirationDate;

            // A null array throws NullReferenceException here rather than returning an error
            // result.
            if (file.Length == 0 || string.IsNullOrEmpty(password))
            {
                certificateFileVM.Message = "Parâmetros do certificado não localizados!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            var cer = new X509Certificate2(file, password, X509KeyStorageFlags.PersistKeySet);

            cnpj = cnpj.RemoveSpecialChars();

            if (!cer.ToString().Contains(cnpj))
            {
                certificateFileVM.Message = "Certificado não pertence a empresa!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            expirationDate = cer.GetExpirationDate();
            var diasExpiracao = expirationDate.Date.Subtract(DateTime.Now.Date).Days;

            if (diasExpiracao < 0)
            {
                certificateFileVM.Message = "Certificado expirado!";
                certificateFileVM.IsError = true;

                return certificateFileVM;
            }

            certificateFileVM.FileBase64 = Convert.ToBase64String(file);
            certificateFileVM.Password = password;
            certificateFileVM.FileName = cer.SubjectName.Name;
            certificateFileVM.CertificateExpiration = expirationDate.ToShortDateString();
            certificateFileVM.Message = "Dados do certificado obtidos com sucesso!";
            certificateFileVM.IsError = false;

            return certificateFileVM;
        }

        /// <summary>
        /// Signs the first tagAssinada element and appends the signature inside the first
        /// tagAssinatura element, returning the document as text. The first two checks throw
        /// directly; later failures are wrapped in a plain Exception.
        /// </summary>
        public string Sign(string xml, X509Certificate2 certificate, string tagAssinada, string tagAssinatura)
        {
            if (certificate == null)
            {
                throw new InvalidOperationException($"Certificado digital inválido! Entre em contato com o SUPORTE!");
            }

            var document = new XmlDocument { PreserveWhitespace = false };
            document.LoadXml(xml);

            if (document.GetElementsByTagName(tagAssinada).Count == 0)
            {
                throw new InvalidOperationException($"A tag de assinatura {tagAssinada} inexiste");
            }

            try
            {
                var signedXml = new SignedXml(document);
                Reference reference = new Reference();

                //Atribuímos a chave privada ao objeto SignedXml.
                string xmlKey = certificate.PrivateKey.ToXmlString(true);
                RSACryptoServiceProvider provider = new RSACryptoServiceProvider(new CspParameters(24));
                // The imported key is not kept in the CSP key container after the provider is
                // released.
                provider.PersistKeyInCsp = false;
                provider.FromXmlString(xmlKey);
                signedXml.SigningKey = provider;

                // Recuperamos o valor do atributo ID do node a ser assinado
                XmlAttributeCollection attrCollection = document.GetElementsByTagName(tagAssinada)
                    .Item(0).FirstChild.Attributes;
                // The Id is read from the first child of the first tagAssinada element; Id="abc"
                // gives the URI "#abc". With no attributes, the empty URI signs the whole
                // document.
                if (attrCollection.Count > 0)
                {
                    foreach (XmlAttribute itemAttr in attrCollection)
                    {
                        if (itemAttr.Name == "Id")
                        {
                            reference.Uri = "#" + itemAttr.Value;
                        }
                    }
                }
                else
                {
                    reference.Uri = string.Empty;
                }

                // Remove a tag de assinatura.
                XmlDsigEnvelopedSignatureTransform tEnveloped =
                    new XmlDsigEnvelopedSignatureTransform();
                // The enveloped transform leaves the Signature element out of the digest, and C14N
                // then canonicalizes what is hashed.
                reference.AddTransform(tEnveloped);

                XmlDsigC14NTransform tC14N = new XmlDsigC14NTransform();
                reference.AddTransform(tC14N);

                signedXml.AddReference(reference);

                // Passa o certificado.
                KeyInfo keyInfo = new KeyInfo();
                // Embeds the certificate so a verifier can take the public key from the signed
                // document.
                keyInfo.AddClause(new KeyInfoX509Data(certificate));

                signedXml.KeyInfo = keyInfo;
                signedXml.ComputeSignature();
                // If no tagAssinatura element exists, the indexer in the next step yields null,
                // and the append throws into the catch.
                XmlElement xmlDigitalSignature = signedXml.GetXml();

                // Retorna o documento assinado
                document.GetElementsByTagName(tagAssinatura)[0].AppendChild(xmlDigitalSignature);
                document.PreserveWhitespace = false;

                return document.InnerXml;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro: Ao assinar o documento - " + ex.FullMessage());
            }
        }
    }
}
