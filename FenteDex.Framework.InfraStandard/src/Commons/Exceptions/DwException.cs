/*
 * Builds a readable report from a failed web request. The constructor taking a WebException stores
 * the caption, status and exception. SetError then assembles the caption and the status
 * description, plus the HTTP code, its description and the response body when the server answered.
 * Message_Error tries to read that body as a JSON problem object and lists its fields and
 * violations. SetError shows that parsed text, the caller's message or the raw body, and the
 * overridden Message returns the finished report.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.InfraStandard.Commons.Exceptions
{
    
    [Serializable]
    public class DwException : Exception
    {
        private bool IsFallNet;
        private enum_DW_Status State;
        private WebException exception;
        private string caption;
        private string messageIntern;

        /// <summary>
        /// Returns messageIntern rather than the base message: the full report for the WebException
        /// constructor, the given text for the string constructor.
        /// </summary>
        public override string Message
        {
            get
            {
                return messageIntern;
            }
        }
        public string Caption { get { return caption; } }

        public DwException(string message)
            : base(message)
        {
            messageIntern = message;
        }
        /// <summary>
        /// Fields are set before SetError runs because it reads caption, State and exception.
        /// szMessageIntern is stored first so SetError can fall back to it, then replaced by the
        /// report. A null ex or caption throws here.
        /// </summary>
        public DwException(WebException ex, string szCaption, string szMessageIntern, enum_DW_Status eStatus = enum_DW_Status.Nenhum)
            : base()
        {
            exception = ex;
            caption = szCaption;
            messageIntern = szMessageIntern;
            State = eStatus;
            IsFallNet = new[] { WebExceptionStatus.NameResolutionFailure, WebExceptionStatus.UnknownError }.Contains(ex.Status);
            messageIntern = SetError();
        }
        protected DwException(SerializationInfo info, StreamingContext context) { }

        private String SetError()
        {
            StringBuilder sMessage = new StringBuilder();

            sMessage.AppendLine(caption.ToUpper());

            sMessage.AppendLine(string.Format("Status TSDW: {0}", enumerators.GetEnumDescription(State)));

            if (exception.Response != null)
            {
                // The response stream is read once; szMsg is both parsed and kept as the last
                // fallback. The response is cast to HttpWebResponse, so a non-HTTP response throws
                // InvalidCastException.
                var szMsg = new System.IO.StreamReader(exception.Response.GetResponseStream()).ReadToEnd();
                sMessage.AppendLine(string.Format("Codigo do Status: {0}", ((HttpWebResponse)exception.Response).StatusCode));
                sMessage.AppendLine(string.Format("Descrição do Status: {0}", ((HttpWebResponse)exception.Response).StatusDescription));
                sMessage.AppendLine();
                sMessage.AppendLine("Resposta Servidor:");


                var szMsgTratada = Message_Error(szMsg);
                
                // Choice order: if the parsed text is empty and the caller gave a message, use
                // that message; otherwise use the parsed text if there is any; otherwise use the
                // raw body.
                if(string.IsNullOrEmpty(szMsgTratada) && !string.IsNullOrEmpty(messageIntern))
                {
                    sMessage.AppendLine(messageIntern);
                }
                else if(!string.IsNullOrEmpty(szMsgTratada))
                {
                    sMessage.AppendLine(szMsgTratada);
                }
                else
                {
                    sMessage.AppendLine(szMsg);
                }
            }
            // The result is the report, then a line "Exceção:", then the text from FullMessage.
            // With no response, only the caption and status lines come before it.
            return String.Format("{0}\nExceção:\n {1}", sMessage, exception.FullMessage());
        }

        /// <summary>
        /// Returns an empty string when the body deserializes to null, for example the text "null";
        /// unparsable text lands in the catch and comes back as given.
        /// </summary>
        private String Message_Error(string message)
        {
            var szMessage = new StringBuilder();
            try
            {
                var erroRfc = JsonConvert.DeserializeObject<Proxy_ErrorRFC>(message);

                if (erroRfc != null)
                {
                    if (!string.IsNullOrEmpty(erroRfc.type)) szMessage.AppendLine("Tipo: " + erroRfc.type);
                    if (!string.IsNullOrEmpty(erroRfc.title)) szMessage.AppendLine("Titulo: " + erroRfc.title);
                    if (!string.IsNullOrEmpty(erroRfc.status)) szMessage.AppendLine("Status: " + erroRfc.status);
                    if (!string.IsNullOrEmpty(erroRfc.detail)) szMessage.AppendLine("Detalhe: " + erroRfc.detail);
                    if (!string.IsNullOrEmpty(erroRfc.correlationId)) szMessage.AppendLine("CorrelationId: " + erroRfc.correlationId);

                    // If violacoes is null, Any throws, and the catch appends the raw body after
                    // the lines already added.
                    if (erroRfc.violacoes.Any())
                    {
                        foreach (var itemViolacao in erroRfc.violacoes)
                        {
                            var szSubtring = new StringBuilder();
                            if (!string.IsNullOrEmpty(itemViolacao.razao)) szSubtring.AppendLine("   Razao: " + itemViolacao.razao);
                            if (!string.IsNullOrEmpty(itemViolacao.propriedade)) szSubtring.AppendLine("   Propriedade: " + itemViolacao.propriedade);
                            if (!string.IsNullOrEmpty(itemViolacao.valor)) szSubtring.AppendLine("   Valor: " + itemViolacao.valor);

                            // A violation with none of its three fields set adds nothing; every
                            // other one is preceded by a dashed separator line.
                            if (!string.IsNullOrEmpty(szSubtring.ToString())) szMessage.AppendLine(string.Format("----------------------\n{0}", szSubtring));
                        }
                    }
                }
            }
            catch
            {
                szMessage.AppendLine(message);
            }

            return szMessage.ToString();
        }
    }
}
