/*
 * Result of a Pix query: one received payment with its endToEndId, amount, time, payer and any
 * refunds in devolucoes. Its fields match Pix except that it has no chave, valor is a String here
 * but a Decimal? there, and horario is a DateTime? here but a DateTimeOffset there, so values
 * copied between them need conversion.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    public class ConsultarPix_Resp
    {
        [DefaultValue("")]
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String endToEndId { get; set; }

        [DefaultValue("")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String txid { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String valor { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime? horario { get; set; }

        public Entidade pagador { get;set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String infoPagador { get; set; }

        public Devolucao[] devolucoes { get; set; }
    }
}
