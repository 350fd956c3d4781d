/*
 * These are helpers a controller uses to reach its environment: one finds a service's assembly
 * entry in the running application's data, one opens a checked database context, one builds the
 * receipt printer chosen in the static settings, one writes fiscal-document log entries, and one
 * launches a file. GetContextModel can run the database update before it opens the context, then
 * refuses a database it cannot reach or whose company record is below the required build.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using Microsoft.EntityFrameworkCore;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.EscPos;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;

namespace FenteDex.Framework.CommonsBase
{
    public partial class BaseController : VmBase
    {
        /// <summary>
        /// The assembly data is read from the entry assembly's location on each call, and the
        /// service's name is built from the enum's description.
        /// </summary>
        public AssemblyData GetAssemblyExecution(enum_ServiceOrApp servico)
        {
            var app = AppInfo.GetAppData(System.Reflection.Assembly.GetEntryAssembly().Location, false, "");
            var nameAssembly = "FenteDex.Services." + servico.GetEnumDescription() + ".Communication";
            // Looks for the service's communication assembly first. If the enum description is
            // "X", the name searched is "FenteDex.Services.X.Communication".
            var assemblyExecution = app.Assemblies.FirstOrDefault(a => a.Name == nameAssembly);
            if (assemblyExecution != null)
            {
                return assemblyExecution;
            }
            else
            {
                // If there is no communication assembly, the entry for the entry assembly itself
                // is returned, or null if that entry is not listed either.
                return app.Assemblies.FirstOrDefault(a => a.Name == System.Reflection.Assembly.GetEntryAssembly().GetName().Name);
            }
        }
   
        public ContextModel GetContextModel(enum_NotMappedEFCore TypeLoad = default, bool isUpdateDatabase = false)
        {
            // The update runs before the context is built, so the connection and version checks
            // below see the updated database.
            if (isUpdateDatabase)
            {
                this.UpdateDatabase();
            }
            ContextModel result = new ContextModel(ConnectionString, TypeLoad);
            if (!((DbContext)result).Database.CanConnect())
            {
                throw new InvalidOperationException("Não foi possível conectar ao banco de dados.\nStrConexão:" + ConnectionString);
            }
            // This reads the first Empresa row, which must exist. A LastUpdate_ID of 1042 fails
            // and 1043 passes.
            if (result.Empresa.FirstOrDefault().LastUpdate_ID < 1043)
            {
                throw new WrongSGVersionException($"Versao minima (Build:{1043}) do BELTADEX encontra-se desatualizada para a APLICAÇÃO.");
            }
            return result;
        }

        /// <summary>
        /// The stored setting is an int compared against enum_TypePrinter values. Each printer gets
        /// the same parameter string. An unrecognised type returns null, so callers must check for
        /// it.
        /// </summary>
        public BasePrinter GetPrintDefault()
        {
            switch (SettingFileStatic.Config_DigitalWallet_TipoImpressao)
            {
                case (int)enum_TypePrinter.Usb_Raw:
                    return new RawPrinter(SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao);
                case (int)enum_TypePrinter.Serial:
                    return new SerialPrinter(SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao, 115200);
                case (int)enum_TypePrinter.Network:
                    return new NetworkPrinter(SettingFileStatic.Config_DigitalWallet_ParametroDeImpressao, 9000, true);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Each XML part is added only when it is not empty and is pretty-printed first. The log is
        /// always saved under the App source, whatever thread calls it.
        /// </summary>
        public static void EventLog_Write_DFe(string szMessage,string NameThread, enum_Notification eEvent, string szXmlSend = null, string szXmlReceive = null)
        {
            var msg = new StringBuilder();
            msg.AppendLine(szMessage);
            if (!string.IsNullOrEmpty(szXmlSend))
            {
                msg.AppendLine($"XML Enviado:\n{szXmlSend.ToPrettyXml()}\n");
            }
            if (!string.IsNullOrEmpty(szXmlReceive))
            {
                msg.AppendLine($"XML Retorno:\n{szXmlReceive.ToPrettyXml()}\n");
            }
            Utility_Events.SavePathLogs(msg.ToString(),NameThread, enum_ServiceOrApp.App, eEvent, "EventLog_Write_DFe");
        }
       
        public void OpenApp(string sFile)
        {
            try
            {
                // The shell starts the file with the "runas" verb from the application's base
                // directory. Any failure to start is swallowed, so the caller gets no error.
                Process.Start(new ProcessStartInfo
                {
                    UseShellExecute = true,
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    FileName = sFile,
                    Verb = "runas",
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
