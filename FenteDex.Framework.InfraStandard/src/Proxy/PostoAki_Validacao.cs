/*
 * JSON body built from nullable fields covering a collaborator, a sale, its payment, a customer
 * and balances. Every property skips nulls, so only the fields a caller sets appear in the JSON.
 * The same class can carry a short body or a full record without sending empty keys. Numbers use
 * decimal? or int? and flags use bool? for the same reason: an unset value stays null and is left
 * out instead of defaulting to 0 or false.
 */
using Newtonsoft.Json;


namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class PostoAki_Validacao
    {
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoColaborador { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string emailColaborador { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string nomeColaborador { get; set; }

        /// <summary>
        /// Held as a plain string and written into the JSON whenever it is not null. Nothing in
        /// this class masks or changes it.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string senhaColaborador { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoValidacao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorVenda { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? quantidade { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string codigoEmpresa { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tokenIntegracao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string identificadorExternoProduto { get; set; }

        /// <summary>
        /// Date and time are separate strings, so their format is whatever the caller writes.
        /// Nothing here parses or checks them.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string dataVenda { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string horaVenda { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string identificadorExternoFormaPagamento { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string descricaoFormaPagamento { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string parametroOpcional { get; set; }

        /// <summary>
        /// Nullable flag with three states: null is left out, while false is still sent because
        /// only nulls are skipped.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? contigencia { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorPorUnidadeDesconto { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorDescontoTotal { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? regraInterna { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string chaveAutenticacao { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorPorUnidade { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorVendaTotal { get; set; }

        /// <summary>
        /// Cashback and the two balances are decimal?, so a real zero is sent as 0 and only an
        /// unset value is dropped.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? valorCashback { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? saldoEmPontos { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public decimal? saldoEmReais { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string nomeCliente { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string placa { get; set; }

        /// <summary>
        /// Kept as a string, so leading zeros and any punctuation survive as given.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string cpf { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string tipoCodigo { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string formaPagamento { get; set; }

        /// <summary>
        /// Number of instalments as int?. Null leaves the key out, while 0 is sent as 0.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int? quantidadeParcela { get; set; }
    }
}
