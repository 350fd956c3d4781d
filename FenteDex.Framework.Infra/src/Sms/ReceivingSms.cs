/*
 * Lists received SMS messages from the service's received-list Host and deserializes the reply
 * into RetornoObjectJson. The messages appear under receivedResponse.receivedMessages.
 */
using System;
using Newtonsoft.Json;
using FenteDex.Framework.Infra.Sms.Base;
using FenteDex.Framework.Infra.Sms.Json;

namespace FenteDex.Framework.Infra.Sms
{
    public class ReceivingSms : BaseServiceSending
    {
        public ReceivingSms(string account, string password) : base(account, password)
        {
            Host = "https://api-rest.zenvia360.com.br/services/received/list";
            Method = MethodPost;
            ContentType = ContentTypeApp;
        }

        /// <summary>
        /// Recebe todos as mensagens recebidas nas últimas 24h atrás
        /// </summary>
        /// <returns></returns>
        public RetornoObjectJson Receiving()
        {
            var response = Send();

            return JsonConvert.DeserializeObject<RetornoObjectJson>(response);
        }

        /// <summary>
        /// Posts the range as form fields startDate and endDate via the base overload, which
        /// formats both with DATE_FORMAT. The ContentType set in the constructor is not used on
        /// this path.
        /// </summary>
        public RetornoObjectJson Receiving(DateTime start, DateTime end)
        {
            var response = Send(start, end);

            return JsonConvert.DeserializeObject<RetornoObjectJson>(response);
        }

    }
}
