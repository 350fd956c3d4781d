/*
 * Plain data holder for an e-mail account: login, password, provider, SMTP host and port, plus
 * OAuth listening port, file path, client id and secret, with no logic.
 */
namespace FenteDex.Admin.FrameworkAdmin.Library
{
    public class Provedor_Email
    {
        public int Id { get; set; }
        public string User { get; set; }
        public string Pwd { get; set; }
        public string Provedor { get; set; }
        public int Provedor_Smtp_Port { get; set; }
        public string Provedor_Smtp { get; set; }
        public int OAuth_PortListening { get; set; }
        public string OAuth_Path_File { get; set; }
        public string OAuth_ClientId { get; set; }
        public string OAuth_ClientSecret { get; set; }
    }
}
