/*
 * A name and value pair of Required strings, listed in infoAdicionais of Cobranca and
 * RecuperarPayload. A null or empty nome or valor fails validation and is also left out of
 * serialized JSON.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class InformacaoAdicional
	{

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String nome { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String valor { get; set; }
    }
}
