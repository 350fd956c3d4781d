/*
 * Names a party, as devedor in Cobranca and RecuperarPayload or pagador in Pix and
 * ConsultarPix_Resp. cpf and cnpj are both optional and nothing here requires either one; only
 * nome is Required, and null or empty cpf or cnpj strings are dropped from serialized JSON.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
	public class Entidade
	{

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String cpf { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String cnpj { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String nome { get; set; }
    }
}
