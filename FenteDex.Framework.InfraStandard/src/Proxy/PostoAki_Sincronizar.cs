/*
 * JSON body describing one product record with its company code, price, stock and codes. Every
 * property skips nulls, so a caller can send only the fields it sets.
 */
using Newtonsoft.Json;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class PostoAki_Sincronizar
    {
        
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string identificadorExternoProduto { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string descricaoProduto { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string modalidadeProduto { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoEmpresa { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tokenIntegracao { get; set; }

        /// <summary>
        /// Price is decimal?, so an unset price is dropped rather than sent as 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valor { get; set; }

        /// <summary>
        /// Plain strings, so no fixed set of status or action values is checked here.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string status { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string acao { get; set; }

        /// <summary>
        /// Stock and points may be fractional, as decimal? values.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? estoqueDisponivel { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorPontuacao { get; set; }

        /// <summary>
        /// Barcode and tax codes are strings, keeping leading zeros that a number would lose.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoBarras { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ncm { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string anp { get; set; }
    }
}
