/*
 * Gives the backup service two helpers. One reads the database server setting from the first
 * parameters row. The other asks the remote service whether a client may send backups to the
 * cloud, checking the input and the internet connection locally first. Every refusal or exception
 * in that check is logged and reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Linq;
using System.Web;
using FenteDex.Admin.ContextModel.Backup;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons.RestHelper;
using Exception = System.Exception;

namespace FenteDex.Admin.BackupFunctions
{
    // ReSharper disable once InconsistentNaming
    public class BaseRestauracao
    {
        #region —=ATRIBUTOS=—

        private const string CONST_SERVIDORTS_01 = "http://primary.example/tsbmrest/service.svc/";
        private const string CONST_SERVIDORTS_02 = "http://secondary.example/tsbmrest/service.svc/";

        private readonly List<string> _serversTS = new List<string>
        {
            CONST_SERVIDORTS_01,
            CONST_SERVIDORTS_02
        };

        #endregion

        #region —=PROPRIEDADES=—

        private List<string> GetListFenteDexServer => _serversTS;

        #endregion

        #region —=MÉTODOS=—

        public string GetMainServerIP()
        {
            // Needs at least one parameters row, because on an empty table FirstOrDefault yields
            // null and the member access then throws.
            using (var ctx = new DBModel_Backup())
                return ctx.S001_Parametros.FirstOrDefault().S001_Servidor_Banco;
        }

        public bool IsCanSendToCloud(string cnpj)
        {
            var rtn = false;

            try
            {
                if (string.IsNullOrEmpty(cnpj?.Trim()))
                {
                    Events.EvtLog.WriteEntry("IsCanSendToCloud: CNPJ nulo ou vazio!",
                        EventLogEntryType.Error);
                    return rtn;
                }

                if (!WindowsApi.IsHasInternetConnection())
                {
                    Events.EvtLog.WriteEntry("IsCanSendToCloud: Sem conexão com a internet!",
                        EventLogEntryType.Error);
                    return rtn;
                }

                // The digits are parsed as a number and reformatted with punctuation and zero
                // padding to 14 digits, e.g. "11111111000111" becomes "11.111.111/0001-11". Input
                // with non-digits throws and ends in the catch, which returns false.
                string _cnpj = Convert.ToUInt64(cnpj).ToString("00\\.000\\.000\\/0000\\-00");
                rtn = RestHelper.TsPostResponseRedundacy<bool>("checkstatusclient", GetListFenteDexServer, _cnpj, null, false, "", "", "", true, false);
            }
            catch (Exception ex)
            {
                Events.EvtLog.WriteEntry($"IsCanSendToCloud: {cnpj}\n\n" +
                                         $"Erro: {ex.FullMessage(false)}\n\n" +
                                         $"StackTrace: {ex.StackTrace}", EventLogEntryType.Error);
            }

            return rtn;
        }

        #endregion

        public enum typeBackupSolicitation
        {
            /// <summary>
            /// Stored download requests use 1 for Master and 2 for every other kind, so only
            /// Master's value matches what is stored.
            /// </summary>
            Differential = 0,
            Master = 1,
            None = 2
        }
    }
}
