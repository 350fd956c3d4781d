/*
 * Holds notifier settings stored as XML elements and fills in defaults once the base class has
 * loaded stored values. Callers should read values only after Load, which returns this same
 * instance.
 */
using System.Xml.Serialization;
using FenteDex.Admin.FrameworkAdmin;

namespace FenteDex.Admin.Notifiers
{
   [System.Serializable]
   public class Settings : BaseSettings
   {
      public Settings() : base(false)
      {
      }

      /// <summary>
      /// The checks run after base.Load, so defaults replace only values that loading left empty or
      /// zero. A stored zero for a numeric setting therefore counts as absent: Time 0 becomes 60,
      /// and TempoEspera 0 becomes 1.
      /// </summary>
      public override BaseSettings Load()
      {
         base.Load();

         if (string.IsNullOrEmpty(LogWeb))
         {
            LogWeb = "https://secure.logmeinrescue.com/api/API.asmx";
         }

         if (string.IsNullOrEmpty(LogUser))
         {
            LogUser = "suporte@loja.example";
         }

         if (string.IsNullOrEmpty(LogPwd))
         {
            LogPwd = "<password>";
         }

         if (LogNode == 0)
         {
            LogNode = 11847827;
         }

         if (Time == 0)
         {
            Time = 60;
         }

         if (TempoEspera == 0)
         {
            TempoEspera = 1;
         }

         if (EmailQuantidade == 0)
         {
            EmailQuantidade = 1;
         }

         if (EmailTempo == 0)
         {
            EmailTempo = 1;
         }

         return this;
      }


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


      /// <summary>
      /// Interval, Message, Numeros, Remetente, the boolean switches and Agendamento get no default
      /// in Load, so absent values stay null, false or zero.
      /// </summary>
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
