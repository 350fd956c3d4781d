/*
 * Amount block of a charge, used by Cobranca and RecuperarPayload. original holds the amount as a
 * String, and both it and modalidadeAlteracao are Required, so a null or empty value fails
 * validation.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class Valor
	{
        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String original { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String modalidadeAlteracao { get; set; }
    }
}
