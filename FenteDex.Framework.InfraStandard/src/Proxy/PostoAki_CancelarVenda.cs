/*
 * JSON body with two string fields. A null field is left out of the serialized output rather than
 * written as null.
 */
using Newtonsoft.Json;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class PostoAki_CancelarVenda
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tokenIntegracao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string chaveAutenticacao { get; set; }
    }
}
