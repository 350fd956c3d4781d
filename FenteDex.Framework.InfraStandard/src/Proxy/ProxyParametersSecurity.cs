/*
 * Bag of settable string properties with no logic; the lower-case and underscore names are the
 * exact member names a name-matching serializer reads and writes.
 */
namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class ProxyParametersSecurity
    {
        public string username { get; set; }
  
        public string password { get; set; }
  
        public string deviceId { get; set; }
  
        public string grant_type { get; set; }
  
        public string version_app { get; set; }
  
        public string version_code { get; set; }
  
        public string ta_token { get; set; }
  
        public string api_version { get; set; }
  
        public string ipAddress { get; set; }   
    }
}
