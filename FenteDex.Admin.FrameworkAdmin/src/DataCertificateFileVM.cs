/*
 * Carries a certificate validation outcome: failures set only Message and IsError, and success
 * fills every field.
 */
namespace FenteDex.Admin.FrameworkAdmin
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
