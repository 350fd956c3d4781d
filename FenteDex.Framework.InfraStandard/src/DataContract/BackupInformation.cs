using System;
using System.Runtime.Serialization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	/// <summary>
	/// Timings and the last full backup for one client, used to validate its backup.
	/// </summary>
	[DataContract]
	public class BackupInformation
	{
		/// <summary>
		/// Cnpj Cliente do Backup que esta sendo Validado/Verificado
		/// </summary>
		[DataMember]
		public string CnpjCliente { get; set; }
		/// <summary>
		/// Tempo gasto para enviar o Backup
		/// </summary>
		[DataMember]
		public string TotalUploadTime { get; set; }
		/// <summary>
		/// Tempo gasto para gerar o Banco de Dados
		/// </summary>
		[DataMember]
		public string TotalBackupTime { get; set; }
		/// <summary>
		/// Tempo gasto para Compactar o Backup
		/// </summary>
		[DataMember]
		public string TotalCompactTime { get; set; }
		/// <summary>
		/// Data do ultimo Backup Full enviado
		/// </summary>
		[DataMember]
		public DateTime LastFullBackupDate { get; set; }
		/// <summary>
		/// Get ou Set do MD5 do Ultimo Backup em ZIP
		/// </summary>
		[DataMember]
		public string MD5LastCompressedFile { get; set; }
	}
}
