/*
 * Reply to a refund request, with the same five members as Devolucao: id and rtrId, the amount as
 * a string, Horario times and a nullable status. Each string is Required and is also dropped from
 * serialized JSON when null or empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    public class SolicitarDevolucao_Resp
    {
        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String id { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String rtrId { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String valor { get; set; }

        [Required]
        public Horario horario { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public enum_DW_Status_Devolucao? status { get; set; }
    }
}
