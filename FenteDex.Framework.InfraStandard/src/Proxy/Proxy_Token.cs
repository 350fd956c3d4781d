/*
 * Token response record. expires_in is text while expires_in_date is a nullable DateTime, so
 * converting one into the other is left to the caller.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Token
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public string expires_in { get; set; }
        public string userName { get; set; } 
        public string generation_date { get; set; }
        public DateTime? expires_in_date { get; set; }
        public string SessaoId { get; set; }
        public string Token { get; set; }
    }
}
