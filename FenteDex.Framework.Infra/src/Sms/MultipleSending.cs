/*
 * Sends several SMS messages in one request by wrapping the array in a sendSmsMultiRequest JSON
 * object. It posts the JSON through the inherited Send(string) and deserializes the reply.
 */
using Newtonsoft.Json;
using FenteDex.Framework.Infra.Sms.Base;
using FenteDex.Framework.Infra.Sms.Json;

namespace FenteDex.Framework.Infra.Sms
{
    public class MultipleSending : BaseServiceSending
    {
        public MultipleSending(string account, string password) : base(account, password)
        {
            Host = "https://api-rest.zenvia360.com.br/services/send-sms-multiple";
            Method = MethodPost;
            ContentType = ContentTypeApp;
        }

        /// <summary>
        /// Credentials and every message are validated before any network call, so one invalid item
        /// stops the whole batch. A failed or malformed reply throws instead of returning null.
        /// </summary>
        public MultipleSendingResponse Send(SimpleMessage[] msg)
        {
            ValidateAccountAndPasswor();
            ValidaMessage(msg);
            var toJson = new MultipleSendingObjectJson
            {
                sendSmsMultiRequest = new SendSmsMultiRequest
                {
                    sendSmsRequestList = msg
                }
            };

            var json = JsonConvert.SerializeObject(toJson);

            var response = Send(json);

            return JsonConvert.DeserializeObject<MultipleSendingResponse>(response);
        }
    }
}
