/*
 * Plain data holder for one backup file being prepared for upload: its name, size, client value,
 * chunk folder, chunk count and size label, and hash. The upload code here fills only some of
 * these fields.
 */
using System;

namespace FenteDex.Admin.BackupFunctions
{
	public class BackupInfo
	{
		public string CaminhoChuncks { get; set; }
		public string CnpjCliente { get; set; }
		public DateTime? DataProximoBackup { get; set; }
		public DateTime? DataUltimoBackup { get; set; }
		public DateTime? DataUltimoMestre { get; set; }
		public string Fantasia { get; set; }
		public string Hash { get; set; }
		public string NomeArquivo { get; set; }
		public long QuantidadeChuncks { get; set; }
		public long Tamanho { get; set; }
		public string TamanhoChuncks { get; set; }
		public string TempoBackup { get; set; }
		public string TempoCompactacao { get; set; }
	}
}
