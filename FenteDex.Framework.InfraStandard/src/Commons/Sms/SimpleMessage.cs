using Newtonsoft.Json;

namespace FenteDex.Framework.InfraStandard.Commons.Sms
{
	/// <summary>
	/// One SMS in the JSON shape the provider expects. Fields marked NullValueHandling.Ignore are
	/// left out of the JSON when null; To and Message are always sent, as null if they are not set.
	/// </summary>
	public class SimpleMessage
	{
        /// <summary>
        /// Número do celular de origem
        /// </summary>
        [JsonProperty("from", NullValueHandling = NullValueHandling.Ignore)]
        public string From { get; set; }

        /// <summary>
        /// Número do celular de destino
        /// </summary>
        [JsonProperty("to")]
        public string To { get; set; }

        /// <summary>
        /// Opcional: Data de agendamento para o envio (Espera no formato "YYYY-MM-DDThh:mm:ss") 
        /// </summary>
        [JsonProperty("schedule", NullValueHandling = NullValueHandling.Ignore)]
        public string Schedule { get; set; }

        /// <summary>
        /// Corpo da mensagem
        /// </summary>
        [JsonProperty("msg")]
        public string Message { get; set; }

        /// <summary>
        /// Opcional: Caso a URL de callback que foi configurada no cadastro esteja no texto "None", pode ser enviado este campo com as opções de: "None" para não enviar o pedido de callback e "Final" para enviar callback somente no status final da sua mensagem.
        /// </summary>
        [JsonProperty("callbackOption", NullValueHandling = NullValueHandling.Ignore)]
        public string CallbackOption { get; set; }

        /// <summary>
        /// Identificador único para todas as mensagens que estão sendo enviadas como a mesma requisição
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Identificador opcional para agregação de dados em relatórios
        /// </summary>
        [JsonProperty("aggregateId", NullValueHandling = NullValueHandling.Ignore)]
        public string AggregateId { get; set; }
    }
}
