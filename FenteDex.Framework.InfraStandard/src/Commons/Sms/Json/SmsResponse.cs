// Copy of FenteDex.Framework.Infra's Sms/Json/SmsResponse.cs in this namespace (see Base/BaseServiceSending.cs for why).
using Newtonsoft.Json;

namespace FenteDex.Framework.InfraStandard.Commons.Sms.Json
{
    /// <summary>
    /// Wraps one message under the key sendSmsRequest; SimpleSending serializes this to build the
    /// request body.
    /// </summary>
    internal class MessageObjectJson
    {
        public SimpleMessage sendSmsRequest { get; set; }
    }

    internal class MultipleSendingObjectJson
    {
        public SendSmsMultiRequest sendSmsMultiRequest { get; set; }
    }

    /// <summary>
    /// Newtonsoft matches these property names to the JSON keys, so renaming a property changes or
    /// breaks the wire format.
    /// </summary>
    public class MultipleSendingResponse
    {
        public RetornoObjectJson sendSmsMultiResponse { get; set; }
    }

    /// <summary>
    /// Every field is a string, including dateReceived, so deserialization parses no dates or
    /// numbers.
    /// </summary>
    public class ReceivingObject
    {
        public string id { get; set; }
        public string dateReceived { get; set; }
        public string mobile { get; set; }
        public string body { get; set; }
        public string shortcode { get; set; }
        public string mobileOperatorName { get; set; }
        public string mtId { get; set; }
    }

    public class RetornoObjectJson
    {
        public SimpleMessageReturn sendSmsResponse { get; set; }
        public SimpleMessageReturn[] sendSmsResponseList { get; set; }

        public SimpleMessageReturn receivedResponse { get; set; }
    }

    internal class SendSmsMultiRequest
    {
        public SimpleMessage[] sendSmsRequestList { get; set; }

        /// <summary>
        /// When aggregateId is null, the key is left out of the request JSON instead of being sent
        /// as null.
        /// </summary>
        [JsonProperty("aggregateId", NullValueHandling = NullValueHandling.Ignore)]
        public string aggregateId { get; set; }
    }

    public class SimpleMessageReturn
    {
        public string statusCode { get; set; }
        public string statusDescription { get; set; }
        public string detailCode { get; set; }
        public string detailDescription { get; set; }
        public ReceivingObject[] receivedMessages { get; set; }

    }
}
