// Copy of FenteDex.Framework.Infra's Sms/SimpleSending.cs in this namespace (see Base/BaseServiceSending.cs for why).
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Sms.Base;
using FenteDex.Framework.InfraStandard.Commons.Sms.Json;

namespace FenteDex.Framework.InfraStandard.Commons.Sms
{
    /// <summary>
    /// SMS client bound to a fixed send endpoint; it sends one message per call.
    /// </summary>
    public class SimpleSending : BaseServiceSending
    {
        public SimpleSending(string account, string password) : base(account, password)
        {
            Host = "https://api-rest.zenvia360.com.br/services/send-sms";
            Method = MethodPost;
            ContentType = ContentTypeApp;
        }

        /// <summary>
        /// Checks the credentials and then the message, so bad input throws before any network
        /// call. It then posts the message wrapped as sendSmsRequest through the base Send(string)
        /// and deserializes the response text into RetornoObjectJson.
        /// </summary>
        public RetornoObjectJson Send(SimpleMessage msg)
        {
            ValidateAccountAndPasswor();
            ValidaMessage(msg.To, msg.Message, msg.Id, msg.Schedule);

            var postObj = new MessageObjectJson
            {
                sendSmsRequest = msg
            };

            var json = JsonConvert.SerializeObject(postObj);
            var response = Send(json);
            return JsonConvert.DeserializeObject<RetornoObjectJson>(response);
        }
    }
}
