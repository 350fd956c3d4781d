using System;

namespace FenteDex.BackupManager.ViewModel
{
    /// <summary>
    /// Plain settable summary of one client's backup with no validation; nullable dates stay null
    /// when no such backup exists. The existing comments describe TamanhoChuncks, TempoBackup and
    /// TempoCompactacao as sizes and durations, yet they are strings, so any arithmetic on them
    /// needs parsing first. Tamanho is a long holding a byte count.
    /// </summary>
    public class BackupInfo
    {
        //9-Parcial
        //10-Divergente
        //11-Completo
        //12-Completo(Resolvido)

        //Diretório no cliente que guarda os arquivos gerados pelo backup
        public String CaminhoChuncks { get; set; }

        //CNPJ do cliente (ano e mês vão ser controlados pela aplicação de execução)
        public String CnpjCliente { get; set; }

        //Data do próximo backup prevista, com base no propósito
        public DateTime? DataProximoBackup { get; set; }

        //Data do último backup executado e que está íntegro (status 11 ou 12)
        public DateTime? DataUltimoBackup { get; set; }

        //Data do último backup mestre hábil (status 11 ou 12)
        public DateTime? DataUltimoMestre { get; set; }

        //Nome fantasia do cliente
        public String Fantasia { get; set; }

        //Hash MD5 do arquivo principal de backup
        public String Hash { get; set; }

        //Nome do arquivo principal do último backup executado
        public String NomeArquivo { get; set; }

        //Quantidade de itens no arquivo XML (quantidade de chuncks detalhados)
        public long QuantidadeChuncks { get; set; }

        //Tamanho do arquivo principal em bytes (descompactado quando for compactado)
        public long Tamanho { get; set; }

        //Soma do tamanho dos arquivos sendo detalhados no chuncks
        public String TamanhoChuncks { get; set; }

        //Tempo que o backup demorou para ser executado
        public String TempoBackup { get; set; }

        //Tempo que o backup demorou para ser compactado
        public String TempoCompactacao { get; set; }
    }
}
