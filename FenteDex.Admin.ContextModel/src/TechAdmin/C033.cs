/*
 * Defines the C033_BaseConhecimento entity and its EF6 mapping. Each entry belongs to one C003
 * record and one C006 record through required integer keys. It carries name, type, priority and
 * status codes, a description and an optional solution, keywords, and problem and solution version
 * strings. Attachment rows in S019 hang off it through C033_ID. The constructor prepares empty
 * child collections so a new entry can take children before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C033_BaseConhecimento
    {
        /// <summary>
        /// Empty HashSets let callers add attachments or development requests to a new entry
        /// without a null check; a HashSet also ignores adding the same object twice.
        /// </summary>
        public C033_BaseConhecimento()
        {
            this.S019_Anexos = new HashSet<S019_Anexos>();
            this.T013SolicitacoesDesenvolvimento = new HashSet<T013_SolicitacoesDesenvolvimento>();
        }

        public int C033_ID { get; set; }
        public int C003_ID { get; set; }
        public int C006_ID { get; set; }
        public string C033_Nome { get; set; }
        /// <summary>
        /// Mapped to a one-character column, so it holds a single-letter code.
        /// </summary>
        public string C033_Tipo { get; set; }
        public string C033_CodError { get; set; }
        /// <summary>
        /// Required and non-nullable; it must be given a value before saving.
        /// </summary>
        public DateTime C033_DataCadastro { get; set; }
        public string C033_Prioridade { get; set; }
        public string C033_Descricao { get; set; }
        public string C033_Solucao { get; set; }
        public string C033_PalavrasChave { get; set; }
        public string C033_Status { get; set; }
        public string C033_VersaoProblema { get; set; }
        public string C033_VersaoSolucao { get; set; }

        /// <summary>
        /// Both references are required on the entity, because C003_ID and C006_ID are non-nullable
        /// ints mapped as required.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }
        public virtual ICollection<S019_Anexos> S019_Anexos { get; set; }
        public virtual ICollection<T013_SolicitacoesDesenvolvimento> T013SolicitacoesDesenvolvimento { get; set; }
    }

    class C033Configuration : EntityTypeConfiguration<C033_BaseConhecimento>
    {
        public C033Configuration()
        {
            ToTable("C033_BaseConhecimento");
            HasKey(a => a.C033_ID);

            // The database generates the key on insert.
            Property(a => a.C033_ID).HasColumnName("C033_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            Property(a => a.C033_Nome).HasColumnName("C033_Nome").HasMaxLength(50).IsRequired();
            // Type, priority and status each fit one character; priority alone may be NULL.
            Property(a => a.C033_Tipo).HasColumnName("C033_Tipo").HasMaxLength(1).IsRequired();
            Property(a => a.C033_CodError).HasColumnName("C033_CodError").HasMaxLength(50).IsOptional();
            Property(a => a.C033_DataCadastro).HasColumnName("C033_DataCadastro").IsRequired(); 
            Property(a => a.C033_Prioridade).HasColumnName("C033_Prioridade").HasMaxLength(1).IsOptional();
            // The description is required and unbounded, and the solution may be NULL until filled
            // in.
            Property(a => a.C033_Descricao).HasColumnName("C033_Descricao").HasColumnType("varchar(max)").IsRequired(); 
            Property(a => a.C033_Solucao).HasColumnName("C033_Solucao").HasColumnType("varchar(max)").IsOptional();
            // Keywords are required and capped at 100 characters, so a long keyword list has to be
            // trimmed before it is saved.
            Property(a => a.C033_PalavrasChave).HasColumnName("C033_PalavrasChave").HasMaxLength(100).IsRequired();
            Property(a => a.C033_Status).HasColumnName("C033_Status").HasMaxLength(1).IsRequired();
            Property(a => a.C033_VersaoProblema).HasColumnName("C033_VersaoProblema").HasMaxLength(50).IsRequired();
            Property(a => a.C033_VersaoSolucao).HasColumnName("C033_VersaoSolucao").HasMaxLength(50).IsOptional();       

            //Metodo de Exclusão no Cascata
            HasMany(a => a.S019_Anexos).WithRequired(a => a.C033_BaseConhecimento).HasForeignKey(a => a.C033_ID).WillCascadeOnDelete(false);
        }
    }
}
