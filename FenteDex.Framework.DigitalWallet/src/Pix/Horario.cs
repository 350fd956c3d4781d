/*
 * Two times for a refund, solicitacao and liquidacao, used by Devolucao and
 * SolicitarDevolucao_Resp.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    public class Horario 
	{
        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public System.DateTimeOffset solicitacao { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public System.DateTimeOffset liquidacao { get; set; }
    }
}
