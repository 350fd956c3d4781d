/*
 * Holds five token fields, all strings, so expires_in and generation_date need parsing before use.
 */
namespace FenteDex.SynchService.ViewModel
{
    public class Token
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
        public string userName { get; set; }
        public string generation_date { get; set; }
    }
}
