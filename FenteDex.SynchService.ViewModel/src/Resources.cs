using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Enums and helpers shared by the export and import protocols.
    /// </summary>
    public class Resources
    {
        public enum EnumTypeService
        {
            [Description("Exportação")]
            Export,
            [Description("Importação")]
            Import
        }

        public enum EnumInterfaceOptionsBD
        {
            Update,
            ClearStamp,
            Destroy
        }

        public enum EnumTypeImage
        {
            Problem,
            Complete,
            Error,
            Information,
            Infomartion,
            Success,
            Exclamation,
            Check
        }

        public enum TypeService
        {
            ExchangeFiles = 0,
            ExchangeWebService = 1,
            Replication = 2,
            DashBoard = 3
        }

        public enum CompanyIntegration
        {
            BeltaDex = 0,
            SOLRAVIK = 1,
            Sankhya = 2
        }

        /// <summary>Set once the replication company was checked against the local one.</summary>
        public static bool IsValidate { get; set; }

        /// <summary>Bearer token of the last GetBearer.</summary>
        public static Token TokenAccess { get; set; }

        /// <summary>Runs a script batch by batch, the batches being separated by lines holding only GO.</summary>
        public static void ExecuteScript(string script, SqlConnection connection)
        {
            foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (string.IsNullOrWhiteSpace(batch))
                    continue;

                using (var command = new SqlCommand(batch, connection))
                    command.ExecuteNonQuery();
            }
        }

        /// <summary>Creates the folder when it does not exist.</summary>
        public static void CreatePath(string path, bool isDelete)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>Writes one event-log entry with a line per table of the run.</summary>
        public static void CreateReportEventLog(EnumTypeService typeService, List<objPrintReport> report, EventLog log)
        {
            var text = new StringBuilder();
            text.AppendLine(string.Format("TS - Synch Service [{0}] {1:dd/MM/yyyy HH:mm:ss}", typeService, DateTime.Now));
            foreach (var item in report)
                text.AppendLine(string.Format("{0:000} {1}: {2} registro(s) [{3}{4}{5}] {6}", item.id, item.NameDisplay, item.QtdeRegistros,
                    item.Passo1, item.Passo2, item.Passo3, item.Message));

            log.WriteEntry(text.ToString(), report.Any(a => a.IsError) ? EventLogEntryType.Warning : EventLogEntryType.Information);
        }

        /// <summary>Appends the run summary of one service type to Log\SS_{type}_{yyyyMMdd}.log beside the program.</summary>
        public static void CreateLogFile(EnumTypeService typeService, List<objResumeSynch> resume)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
            CreatePath(path, false);

            using (var writer = new StreamWriter(Path.Combine(path, string.Format("SS_{0}_{1:yyyyMMdd}.log", typeService, DateTime.Now)), true))
            {
                foreach (var item in resume.Where(a => a.TypeService == typeService))
                    writer.WriteLine(string.Format("{0:dd/MM/yyyy HH:mm:ss} [{1}] {2}", item.Date, item.TypeInformation, item.Description));
            }
        }

        /// <summary>Asks url + controller for a bearer token (form body) and keeps it in TokenAccess.</summary>
        public static void GetBearer(string url, string controller, string body)
        {
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                TokenAccess = DeserializerJson_Content<Token>(client.UploadString(url + controller, body));
            }
        }

        public static T DeserializerJson_Content<T>(string content)
        {
            return JsonConvert.DeserializeObject<T>(content);
        }

        /// <summary>Moves the identity seed of the table so that its next row gets the given id.</summary>
        public static void SetIdentity(DbContext model, string table, int id)
        {
            model.Database.ExecuteSqlCommand("DBCC CHECKIDENT (@p0, RESEED, @p1)", "[" + table + "]", id - 1);
        }

        /// <summary>Puts the identity seed of the table back after its highest value.</summary>
        public static void ReseedIdentity(DbContext model, string table)
        {
            model.Database.ExecuteSqlCommand("DBCC CHECKIDENT (@p0, RESEED)", "[" + table + "]");
        }

        /// <summary>Drops the digits after the third decimal place.</summary>
        public static double Truncate(double value)
        {
            return Math.Truncate(value * 1000d) / 1000d;
        }

        public static DateTime UnixTimeToDateTime(string unixTime)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Convert.ToDouble(unixTime)).ToLocalTime();
        }
    }
}
