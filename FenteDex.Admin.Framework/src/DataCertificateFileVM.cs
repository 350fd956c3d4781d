/*
 * Carries a certificate's Base64 bytes, password, subject name, expiry text and a success or error
 * message.
 */
namespace FenteDex.Admin.Framework
{
    public class DataCertificateFileVM
    {
        public string FileName { get; set; }
        public string FileBase64 { get; set; }
        public string Password { get; set; }
        public string CertificateExpiration { get; set; }
        public string Message { get; set; }
        public bool IsError { get; set; }
    }
}
