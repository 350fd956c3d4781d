/*
 * Holds admin service settings as XML elements; Load lets the base class read stored values, then
 * fills defaults into any left empty or zero.
 */
using System;
using System.Xml.Serialization;
using FenteDex.Framework.Infra;

namespace FenteDex.Admin.Services
{
    [Serializable]
    public class Settings : BaseSettings
    {
        public Settings()
            : base(false)
        {
        }

        public override BaseSettings Load()
        {
            // Base loading runs first so defaults only fill gaps left after it; the method returns
            // this same instance.
            base.Load();

            // Strings count as unset when null or empty, numbers when zero, so a stored zero never
            // survives a load.
            if (string.IsNullOrEmpty(LogWeb))
                LogWeb = "https://secure.logmeinrescue.com/api/API.asmx";

            if (string.IsNullOrEmpty(LogUser))
                LogUser = "suporte@empresa.example";

            if (string.IsNullOrEmpty(LogPwd))
                LogPwd = "YOUR_PASSWORD_HERE";

            if (LogNode == 0)
                LogNode = 11847827;

            if (Time == 0)
                Time = 60;

            if (TempoEspera == 0)
                TempoEspera = 1;

            if (EmailQuantidade == 0)
                EmailQuantidade = 1;

            // EmailTempo and EmailQuantidade are unsigned, so zero is their only value below the
            // default of 1.
            if (EmailTempo == 0)
                EmailTempo = 1;

            return this;
        }

        /// <summary>
        /// AuthId, Interval, Message, Numeros, Remetente and the bool and short settings get no
        /// default and keep what the base load set.
        /// </summary>
        [XmlElement]
        public string AuthId { get; set; }
        [XmlElement]
        public string LogWeb { get; set; }
        [XmlElement]
        public string LogUser { get; set; }
        [XmlElement]
        public string LogPwd { get; set; }
        [XmlElement]
        public int LogNode { get; set; }
        [XmlElement]
        public int Time { get; set; }
        [XmlElement]
        public string Interval { get; set; }
        [XmlElement]
        public string Message { get; set; }
        [XmlElement]
        public string Numeros { get; set; }
        [XmlElement]
        public string Remetente { get; set; }
        [XmlElement]
        public int TempoEspera { get; set; }
        [XmlElement]
        public bool SmsAtivo { get; set; }
        
        [XmlElement]
        public bool AtendAtivo { get; set; }
        [XmlElement]
        public short Agendamento { get; set; }

        [XmlElement]
        public bool EmailMarketing { get; set; }
        [XmlElement]
        public uint EmailTempo { get; set; }
        [XmlElement]
        public uint EmailQuantidade { get; set; }
        
    }
}
