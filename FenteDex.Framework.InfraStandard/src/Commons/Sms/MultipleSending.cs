/*
 * Sends a batch of SMS messages in one call. The constructor points the inherited sender at the
 * multiple-send endpoint as a POST. Send runs the inherited checks, wraps the array in the request
 * envelope, posts it as JSON and deserializes the reply.
 */
using FenteDex.Framework.InfraStandard.Commons.Sms.Base;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Sms.Json;

namespace FenteDex.Framework.InfraStandard.Commons.Sms
{
	public class MultipleSending : BaseServiceSending
	{
		public MultipleSending(string account, string password)
			: base(account, password)
		{
			this.Host = "https://api-rest.zenvia360.com.br/services/send-sms-multiple";
			this.Method = MethodPost;
			this.ContentType = ContentTypeApp;
		}

        public MultipleSendingResponse Send(SimpleMessage[] msg)
        {
            ValidateAccountAndPasswor();
            ValidaMessage(msg);

            var requestJson = JsonConvert.SerializeObject(new MultipleSendingObjectJson()
            {
                sendSmsMultiRequest = new SendSmsMultiRequest() {
                    sendSmsRequestList = msg
                }
            });
            
            return JsonConvert.DeserializeObject<MultipleSendingResponse>(base.Send(requestJson));
        }
    }
}
