/*
 * One received Pix payment inside Cobranca.pix, with its own devolucoes list of Devolucao refunds.
 * Required applies to endToEndId and valor only, and pagador and devolucoes carry no attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class Pix
	{

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String chave { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String endToEndId { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String txid { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Decimal? valor { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public System.DateTimeOffset horario { get; set; }

        public Entidade pagador { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String infoPagador { get; set; }

        public Devolucao[] devolucoes { get; set; }
    }
}
