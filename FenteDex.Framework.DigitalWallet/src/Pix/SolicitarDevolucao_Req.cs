/*
 * Refund request described by its Wallet attribute: scope pix.write, verb PUT and the path
 * template /pix/{e2eid}/devolucao/{id}. The e2eid and id properties, tagged Url, carry the same
 * names as the template's placeholders; client_id is tagged Header and valor Body.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    [Wallet(enum_DW_Services.PIX_SolicitarDevolucao_Req,scope="pix.write",verb= enum_Verbs.PUT,
            prametersUrl= "/pix/{e2eid}/devolucao/{id}")]
    public class SolicitarDevolucao_Req
    {
        [Parameters(enum_DW_Parameters.Header)]
        [DefaultValue("")]
        public String client_id { get; set; }

        [Required,Parameters(enum_DW_Parameters.Url)]
        public String e2eid { get; set; }

        [Required,Parameters(enum_DW_Parameters.Url)]
        public String id { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        [Required, Parameters(enum_DW_Parameters.Body)]
        public String valor { get; set; }
    }
}
