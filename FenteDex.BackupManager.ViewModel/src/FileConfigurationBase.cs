/*
 * Gives subclasses an IniFile bound to FenteDex.BackupManager.ini in the application's base
 * directory.
 */
using System;
using Ini.Net;

namespace FenteDex.BackupManager.ViewModel
{
	public class FileConfigurationBase
	{
        protected IniFile IniFile { get; set; }

        public FileConfigurationBase()
        {
            IniFile = new IniFile(AppDomain.CurrentDomain.BaseDirectory + "FenteDex.BackupManager.ini");
        }
	}
}
