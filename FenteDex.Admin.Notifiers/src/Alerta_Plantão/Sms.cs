/*
 * Sends an SMS alert to on-duty phone numbers when a support request has waited too long and no
 * technician is online. SendAlert checks internet connectivity, then whether a technician is
 * online, then finds the longest-waiting requesting session. Only if that wait reaches the
 * configured minutes does it send one message per number, logging each outcome to the Windows
 * event log.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using FenteDex.Admin.FrameworkAdmin.Library;
using FenteDex.Admin.FrameworkAdmin.LogMein;
using FenteDex.Admin.FrameworkAdmin.LogmeinRescueApi;
using FenteDex.Framework.InfraStandard.Commons.Sms;
using FenteDex.Framework.InfraStandard.Commons.Sms.Json;

namespace FenteDex.Admin.Notifiers.Alerta_Plantão
{
    public static class Sms
    {
        public static void SendAlert(Settings settings)
        {
            

            // Without connectivity, a warning is logged and nothing else is checked or sent.
            if (!WindowsApi.IsHasInternetConnection())
            {
                Misc.GravarLog("Não foi possivel detectar uma comunicação com a internet.", EventLogEntryType.Warning, "BRAREVAN - Notifier", "Atendimentos Plantão");
                return;
            }

            if (LogMein.IsTechnicalOnline())
                return; //técnico online

            // Only sessions still requesting count; the one with the largest wait in seconds is
            // kept, or null if there are none.
            var fila = LogMein.GetSessions()
                              .Where(c => c.bStatus == SESSION_STATUS_V3.REQUESTING)
                              .ToArray()
                              .OrderByDescending(c => c.iWaitingTimeInSec)
                              .Take(1)
                              .FirstOrDefault();

            // TempoEspera is in minutes: with 5, a session waiting 299 seconds is skipped and one
            // waiting 300 triggers sending.
            if (fila == null || fila.iWaitingTimeInSec < settings.TempoEspera*60)
                return; //fila não esta no tolerado

            // Numbers are separated by semicolons; each gets its own message and log entry, and a
            // non-Ok result for one number does not stop the rest.
            foreach (var telefone in settings.Numeros.Split(';'))
            {
                var envioSms = new SimpleMessage
                                   {
                                       From = settings.Remetente,
                                       Message = settings.Message,
                                       To = telefone
                                   };
                var enviadorSms = new SimpleSending("<sms-user>", "<sms-password>");
                var retorno = enviadorSms.Send(envioSms);

                // Success requires the exact status description "Ok"; a null response at any level
                // counts as failure and is logged as an error.
                if (retorno?.sendSmsResponse?.statusDescription == "Ok")
                    Misc.GravarLog($"SMS enviado para {telefone}!", EventLogEntryType.Information, "BRAREVAN - Notifier", "Atendimentos Plantão");
                else
                    Misc.GravarLog($"SMS não foi enviado para o numero {telefone} pelo provedor do serviço de SMS (Zenvia)! \n\n {retorno?.sendSmsResponse?.detailDescription}"
                          ,EventLogEntryType.Error, "BRAREVAN - Notifier", "Atendimentos Plantão");
            }

        }
    }
}
