/*
 * JSON model of one outgoing SMS. The from, schedule, callbackOption, id and aggregateId keys are
 * dropped when null, while to and msg are always written, even as null.
 */
using Newtonsoft.Json;

namespace FenteDex.Framework.Infra.Sms
{
    public class SimpleMessage
    {
        [JsonProperty("from", NullValueHandling = NullValueHandling.Ignore)]
        public string From { get; set; }
        [JsonProperty("to")]
        public string To { get; set; }
        /// <summary>
        /// Sent exactly as stored; ValidaMessage only accepts it if it parses with the sortable "s"
        /// pattern.
        /// </summary>
        [JsonProperty("schedule", NullValueHandling = NullValueHandling.Ignore)]
        public string Schedule { get; set; }
        [JsonProperty("msg")]
        public string Message { get; set; }
        [JsonProperty("callbackOption", NullValueHandling = NullValueHandling.Ignore)]
        public string CallbackOption { get; set; }
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        [JsonProperty("aggregateId", NullValueHandling = NullValueHandling.Ignore)]
        public string AggregateId { get; set; }
    }
}
