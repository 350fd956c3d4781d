/*
 * Implements IImport for the Portal as placeholders: the register list comes from an empty enum,
 * update and import do nothing, and the database routine only opens and releases a SQL Server
 * connection. A failure there reaches the caller as a plain Exception carrying only the original
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using FenteDex.Framework.Infra;
using FenteDex.Framework.UpdateService;
using GalaSoft.MvvmLight.Messaging;
using FenteDex.SynchService.ModelPortal;
using Newtonsoft.Json;
using FenteDex.SynchService.ModelPdv;

namespace FenteDex.SynchService.ViewModel
{
	public partial class IImportPortal : IImport
	{
		/// <summary>The Portal imports no table yet.</summary>
		private enum EnumSynch
		{
		}

		public List<Enum> EnumRegisters
		{
			get
			{
				List<Enum> enums = new List<Enum>();
				// EnumSynch has no members, so this loop never runs and callers get an empty list;
				// casting by index assumes values numbered 0 to n-1 in order.
				for (int i = 0; i < Enum.GetValues(typeof(EnumSynch)).Length; i++)
				{
					enums.Add((EnumSynch)i);
				}
				return enums;
			}
		}

		public void UpdateDB(SettingConfig_SS fileConfig)
		{
		}

		/// <summary>
		/// Every option case is empty, so the only effect is checking that the connection string
		/// opens; stringConnection is passed by ref but never reassigned.
		/// </summary>
		public void DataBase(ref string stringConnection, Resources.EnumInterfaceOptionsBD options)
		{
			try
			{
				SqlConnection myConnection = new SqlConnection(stringConnection);
				myConnection.Open();
				switch (options)
				{
					case Resources.EnumInterfaceOptionsBD.Update:
						break;
					case Resources.EnumInterfaceOptionsBD.ClearStamp:
						break;
					case Resources.EnumInterfaceOptionsBD.Destroy:
						break;
				}
				myConnection.Dispose();
				myConnection.Close();
			}
			catch (SqlException ex)
			{
				throw new Exception(ex.Message);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message);
			}
		}

		public void Import(SettingConfig_SS fileConfig)
		{
		}
	}
}
