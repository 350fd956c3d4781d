/*
 * Holds backup status values as plain settable properties with no logic or validation, so callers
 * may set or read them in any order.
 */
using System;

namespace FenteDex.Services.Backup.Communication
{
	public class BackupInfo
	{
	    public string CaminhoChuncks { get; set; }
		public string CnpjCliente { get; set; }

	    /// <summary>
	    /// Nullable, so an unset date stays null rather than defaulting to DateTime.MinValue.
	    /// </summary>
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
