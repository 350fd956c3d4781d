/*
 * Location record for a charge: a numeric id plus location, tipoCob and criacao strings, each
 * skipped in serialized JSON when null or, for the strings, empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    public class Loc

    {
        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int64? id { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String location { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String tipoCob { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String criacao { get; set; }
    }
}
