/*
 * Lists SMS messages received by the account. The constructor aims the inherited sender at the
 * received-list endpoint as a POST. Each Receiving overload posts through the base Send,
 * optionally with a start and end date, then deserializes the JSON reply.
 */
using System;
using FenteDex.Framework.InfraStandard.Commons.Sms.Base;
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Sms.Json;

namespace FenteDex.Framework.InfraStandard.Commons.Sms
{
	public class ReceivingSms : BaseServiceSending
	{
		public ReceivingSms(string account, string password)
			: base(account, password)
		{
			this.Host = "https://api-rest.zenvia360.com.br/services/received/list";
			this.Method = MethodPost;
			this.ContentType = ContentTypeApp;
		}

        public RetornoObjectJson Receiving()
        {
            return JsonConvert.DeserializeObject<RetornoObjectJson>(base.Send());
        }

        public RetornoObjectJson Receiving(DateTime start, DateTime end)
        {
            return JsonConvert.DeserializeObject<RetornoObjectJson>(base.Send(start, end));
        }
    }
}
