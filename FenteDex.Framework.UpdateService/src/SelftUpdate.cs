/*
 * Runs a periodic self-update check. The constructor registers an event log source and reads the
 * server, user and password out of a connection string. StartTask arms a timer that calls DoWork
 * at once and then every 15 minutes. Each tick first uses CanDoWork to confirm that the TSUS_db
 * database exists on that server. GetRelease then reads the newest release for the entry
 * assembly's product and, if it is applicable, writes its attachment to a per-version temp folder
 * and launches it. A static lock keeps ticks from overlapping.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Infra.Security;
using System.Data.SqlClient;
namespace FenteDex.Framework.UpdateService
{
public class SelftUpdate
{
private string ServerName { get; set; }
private string UserId { get; set; }
private string Pwd { get; set; }
private EventLog LogEventos { get; set; }
private int CurrentBuild { get; set; }
/// <summary>
/// Static, so timer callbacks from any instance share one lock. TryEnter in DoWork never blocks,
/// which means a tick that finds the lock held is skipped rather than queued.
/// </summary>
private static readonly object Locker = new object();
private static Timer _threadingTimer;
private const string SzCnn =
"data source={0};user id={1};password={2};initial catalog={3};persist security info=True;MultipleActiveResultSets=True;App={4}";
private const string LOG_SOURCE = "{0} [Self Update]";
/// <summary>
/// Set at the end of the first GetRelease that completes. Once it is true, the closing summary in
/// GetRelease is no longer written, so messages such as "no update found" appear only once per
/// process.
/// </summary>
private static bool _isShowMessageUnique;
public SelftUpdate(string logsource, string logname, string tsconnectionstring, int currentbuild)
{
string source = string.Format(LOG_SOURCE, logsource);
if (!EventLog.SourceExists(source, Environment.MachineName))
{
EventLog.CreateEventSource(new EventSourceCreationData(source, logname));
}
CurrentBuild = currentbuild;
LogEventos = new EventLog(logname, Environment.MachineName, source);
// Mono's event log has no overflow policy and throws NotSupportedException.
try { LogEventos.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 0); } catch (NotSupportedException) { }
LogEventos.Source = source;
// Each pair is split on its first '=' only, so "Password=a=b" yields "a=b". Keys must match
// exactly, including case. Any key that is absent leaves its property null.
var cnFields = tsconnectionstring.Split(';').Select(cnnFieds => cnnFieds.Split(new[] { '=' }, 2));
foreach (var field in cnFields)
{
switch (field.FirstOrDefault())
{
case "Password":
Pwd = field.LastOrDefault();
break;
case "User ID":
UserId = field.LastOrDefault();
break;
case "Data Source":
ServerName = field.LastOrDefault();
break;
}
}
}
public void StartTask()
{
// A due time of zero runs the first check immediately, with a period of 15 minutes after that.
// StopTask disposes this field, so it has to follow StartTask.
_threadingTimer = new Timer(DoWork, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(15));
LogEventos.WriteEntry("Serviço inicializado!");
}
public void StopTask()
{
_threadingTimer.Dispose();
_threadingTimer = null;
}
private void DoWork(object stateObj)
{
if (!Monitor.TryEnter(Locker)) { return; }
// The lock is released explicitly here because this early return sits outside the try/finally
// below.
if (!CanDoWork()) { Monitor.Exit(Locker); return; }
try
{
var appData = AppInfo.GetAppData(Assembly.GetEntryAssembly().Location);
GetRelease(appData.Id, appData.Version, CurrentBuild);
}
catch (Exception ex)
{
LogEventos.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
}
finally
{
Monitor.Exit(Locker);
}
}
private void GetRelease(string appid, string currentversion, int currentbuild)
{
// The stored password is decrypted on every call, and the final format argument sets the
// application name to TSUS.
var strConnection = string.Format(SzCnn, ServerName, UserId, TsCripto.Desencriptar(Pwd), "TSUS_db", "TSUS");
var sql = @"SELECT TOP(1)S001_Version, S001_Build, S002_Id,  S002_Name,  S002_Attachment, S002_CommandLine "
+"FROM [upd].[S002_Releases_Attachments] b " +
"INNER JOIN [upd].[S001_Releases] a ON a.S001_Id = b.S001_Id " +
"WHERE a.S001_ProductId = @ProductId " + "ORDER BY a.S001_DeliveryDate DESC ";
var concatLogMessage = new StringBuilder("-> Conectando na base de dados (Buscando Atualizações)...");
using (var conn = new SqlConnection(strConnection))
{
conn.Open();
using (var cmd = new SqlCommand(sql, conn))
{
cmd.Parameters.AddWithValue("@ProductId", appid ?? string.Empty);
concatLogMessage.AppendLine($"    -> Buscando atualização...Versão atual:{currentversion} - Build Atual:{currentbuild}");
var reader = cmd.ExecuteReader();
if (reader.Read())
{
string version = reader["S001_Version"].ToString();
int build = int.Parse(reader["S001_Build"].ToString());
string fleName = reader["S002_Name"].ToString();
string args = reader["S002_CommandLine"].ToString();
concatLogMessage.AppendLine($"    -> Atualização encontrada... Versão:{version} - Build:{build}");
concatLogMessage.AppendLine("    -> Verificando se à atualização é aplicável...");
if (Common.IsVersionApplicable(currentversion, version, build, CurrentBuild))
{
concatLogMessage.AppendLine("    -> Atualização aplicável... Iniciando à aquisição!");
// The version and the file name both come from the database, so CombineInside keeps the resulting
// paths under the temp directory. The folder is deleted and recreated so that files from an
// earlier attempt do not remain.
DirectoryInfo tempDir = new DirectoryInfo(CombineInside(Path.GetTempPath(), version));
if (tempDir.Exists) { tempDir.Delete(true); }
tempDir.Create();
string installerPath = CombineInside(tempDir.FullName, fleName);
// Ordinal 4 is S002_Attachment in the SELECT list.
byte[] buffer = reader.GetSqlBytes(4).Buffer;
File.WriteAllBytes(installerPath, buffer);
concatLogMessage.AppendLine("    -> Executando instalador!");
// The log is written and then cleared before launch, so the summary check at the end finds an
// empty builder and writes no second entry. The installer is started without waiting for it to
// finish.
LogEventos.WriteEntry(concatLogMessage.ToString(), EventLogEntryType.Information);
concatLogMessage.Clear();
var p = new Process
{
StartInfo =
{
FileName = installerPath,
Arguments = args,
RedirectStandardError = true,
RedirectStandardOutput = true,
UseShellExecute = false
}
};
p.Start();
}
else
{
concatLogMessage.AppendLine("    -> Atualização não aplicável!");
}
}
else
{
concatLogMessage.AppendLine("    -> Nenhuma nova atualização encontrada!");
}
}
if (!_isShowMessageUnique && !string.IsNullOrEmpty(concatLogMessage.ToString()))
{
LogEventos.WriteEntry(concatLogMessage.ToString(), EventLogEntryType.Information);
}
_isShowMessageUnique = true;
}
}
private static string CombineInside(string baseDir, string name)
{
// The root always ends with exactly one separator, so "C:\Temp" and "C:\Temp\" are treated alike,
// and a sibling such as "C:\Temp2\x" fails the prefix test.
string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
string full = Path.GetFullPath(Path.Combine(root, name ?? string.Empty));
// An empty name resolves to the root itself and fails the length test. A name like "..\x" resolves
// outside the root and fails the prefix test. Both cases throw.
if (full.Length <= root.Length || !full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
{
throw new InvalidDataException($"Caminho inválido: {name}");
}
return full;
}
private bool CanDoWork()
{
// Queries master, so the existence of TSUS_db can be checked without connecting to it; any
// returned row counts as present. Any exception is logged and treated as not ready.
const string sql = "SELECT dbid FROM SYS.sysdatabases WHERE name = 'TSUS_db'";
try
{
var strConnection = string.Format(SzCnn, ServerName, UserId, TsCripto.Desencriptar(Pwd), "master", "TSUS");
using (var conn = new SqlConnection(strConnection))
{
conn.Open();
using (var cmd = new SqlCommand(sql, conn))
{
var reader = cmd.ExecuteReader();
if (reader.Read()) { return true; }
}
}
}
catch (Exception ex)
{
LogEventos.WriteEntry(ex.FullMessage(), EventLogEntryType.Error);
}
return false;
}
}
}
