/*
 * Date settings of a Pix charge, nested in Cobranca and RecuperarPayload.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class Calendario
	{
        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public DateTime? criacao { get; set; }

        /// <summary>
        /// Nullable so that an unset value is null: Required then fails DataAnnotations validation,
        /// and NullValueHandling.Ignore leaves it out of serialized JSON.
        /// </summary>
        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? expiracao { get; set; }
    }
}
