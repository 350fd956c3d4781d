using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.Backup
{
    /// <summary>
    /// Clientes
    /// </summary>
    [Table("C001_Clientes")]
    public class C001_Clientes
    {
        /// <summary>
        /// Starts both collections empty so a new client can have logs added without a null check.
        /// </summary>
        public C001_Clientes()
        {
            L001_Log_Restauracao = new HashSet<L001_Log_Restauracao>();
            L004_Solicitacoes_Download = new HashSet<L004_Solicitacoes_Download>();
        }

        /// <summary>
        /// Primary key of the client.
        /// </summary>
        [Key, Column("C001_ID")]
        public int C001_ID { get; set; }

        /// <summary>
        /// Cnpj do Cliente
        /// </summary>
        [Required]
        [StringLength(14)]
        [Column("C001_Cnpj")]
        public string C001_Cnpj { get; set; }

        /// <summary>
        /// Nome Fantasia do Cliente
        /// </summary>        
        [StringLength(100)]
        [Column("C001_Nome")]
        public string C001_Nome { get; set; }

        /// <summary>
        /// Cidade da Empresa
        /// </summary>        
        [StringLength(200)]
        [Column("C001_Cidade")]
        public string C001_Cidade { get; set; }

        /// <summary>
        /// UF da Empresa
        /// </summary>
        [StringLength(2)]
        [Column("C001_UF")]
        public string C001_UF { get; set; }

        /// <summary>
        /// Indica se o cliente pode ser acessado
        /// </summary>
        [Column("C001_Desativado")]
        public bool C001_Desativado { get; set; }

        /// <summary>
        /// Indica se o cliente está autorizado a baixar atualização do sistema
        /// </summary>
        [Column("C001_Autorizado")]
        public bool C001_Autorizado { get; set; }


        /// <summary>
        /// Indica qual a versão selecionada para download
        /// </summary>
        [StringLength(20)]
        [Column("C001_Versao")]
        public string C001_Versao { get; set; }


        /// <summary>
        /// Endereco de email do cliente
        /// </summary>
        [StringLength(300)]
        [Column("C001_Email")]
        public string C001_Email { get; set; }


        /// <summary>
        /// Restore log entries that belong to this client.
        /// </summary>
        public virtual ICollection<L001_Log_Restauracao> L001_Log_Restauracao { get; set; }

        /// <summary>
        /// Update download requests that belong to this client.
        /// </summary>
        public virtual ICollection<L004_Solicitacoes_Download> L004_Solicitacoes_Download { get; set; }
    }
}
