/*
 * Models a Pix charge: calendario, valor and the other Required members must be set for
 * DataAnnotations validation to pass, while devedor, infoAdicionais and pix are optional nested
 * data. Scalar members share the same Json.NET settings: null is not written, and for strings the
 * DefaultValue("") lets DefaultValueHandling.Ignore skip empty strings too, because it compares
 * each value against that declared default.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet.Pix
{
    public class Cobranca
    {
        [Required]
        public Calendario calendario { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public enum_DW_Status_Pix? status { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String txid { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public Int32? revisao { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String location { get; set; }

        public Entidade devedor { get; set; }

        [Required]
        public Valor valor { get; set; }

        [DefaultValue("")]  
        [Required, JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String chave { get; set; }

        [DefaultValue("")]  
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore)]
        public String solicitacaoPagador { get; set; }

        public InformacaoAdicional[] infoAdicionais { get; set; }

        /// <summary>
        /// Holds Pix entries, each of which may carry its own devolucoes list of refunds.
        /// </summary>
        public Pix[] pix { get; set; }
    }
}
