/*
 * Sends an SMS alert to each configured number when there is internet access,
 * LogMein.IsTechnicalOnline returns false, and the longest-waiting pending session has waited at
 * least the configured minutes. Every outcome is written to the event log, and a successful send
 * changes the caller's timer interval.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using FenteDex.Admin.Framework.LogMein;
using FenteDex.Admin.Framework.Library;
using FenteDex.Admin.Framework.LogmeinRescueApi;
using ZenviaSmsApi.Json;
using ZenviaSmsApi.SimpleSms;

namespace FenteDex.Admin.Services.Alerta_Plantão
{
    public static class Sms
    {
        public static void SendAlert(Settings settings, Timer timerEnvioSms)
        {
            if (!Misc.CheckNet())
            {
                Misc.GravarLog(
                    "Não foi possivel detectar uma comunicação com a internet.",
                    EventLogEntryType.Warning,
                    "FenteDex",
                    "TechAdmin Sevices - Notificação Atendimentos Plantão");
                return;
            }

            if (LogMein.IsTechnicalOnline()) return;

            // Picks the pending session with the largest waiting time in seconds, or null when
            // none are pending.
            var atendimento = LogMein.GetSessions().Where(c => c.bStatus == SESSION_STATUS_V3.ssPENDING)
                .ToArray().OrderByDescending(c => c.iWaitingTimeInSec).Take(1).FirstOrDefault();

            // TempoEspera is in minutes; for example, 5 gives a 300-second threshold.
            if (atendimento == null || atendimento.iWaitingTimeInSec < settings.TempoEspera * 60) return;

            // Each ';'-separated entry is sent separately, without trimming.
            foreach (var n in settings.Numeros.Split(';'))
            {
                var smsMessage = new SimpleMessage
                {
                    From = settings.Remetente,
                    Message = settings.Message,
                    To = n
                };
                var smsSending = new SimpleSending("<zenvia-account>", "<zenvia-password>");

                var result = smsSending.Send(smsMessage);

                // An exact, case-sensitive match on "Ok" counts as success. A null result or
                // response falls to the error branch.
                if (result?.sendSmsResponse?.statusDescription == "Ok")
                {
                    // Any successful recipient sets this interval, and the code never restores it.
                    timerEnvioSms.Interval = 600000; //10minutos
                    Misc.GravarLog(
                        $"SMS enviado para {n}!",
                        EventLogEntryType.Information,
                        "FenteDex",
                        "TechAdmin Sevices - Notificação Atendimentos Plantão");
                }
                else
                    Misc.GravarLog(
                        "SMS não foi enviado para o numero " + n + " pelo provedor do serviço de SMS (Zenvia)! \n\n " +
                        result?.sendSmsResponse?.detailDescription,
                        EventLogEntryType.Error,
                        "FenteDex",
                        "TechAdmin Sevices - Notificação Atendimentos Plantão");
            }
        }
    }
}
