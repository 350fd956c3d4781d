/*
 * JSON body for a post-sale record: identifying strings, a document link and code, nullable
 * amounts and a customer name. Every property skips nulls, so unset fields are absent from the
 * JSON.
 */
using Newtonsoft.Json;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class PostoAki_PosVenda
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tokenIntegracao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string chaveAutenticacao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string linkDocumentoFiscal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoValidacao { get; set; }

        /// <summary>
        /// Amounts are decimal? so an unset one is dropped. A plain decimal would default to 0 and
        /// always be sent.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorPorUnidade { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorPorUnidadeDesconto { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorDescontoTotal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorVendaTotal { get; set; }

        /// <summary>
        /// Quantity is a decimal, so fractional amounts such as 12.5 fit.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? quantidade { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string nomeCliente { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string identificadorExternoProduto { get; set; }
    }
}
