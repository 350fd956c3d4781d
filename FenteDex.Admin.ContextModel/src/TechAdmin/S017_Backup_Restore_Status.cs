/*
 * Maps the S017_Backup_Restore_Status table with Entity Framework's fluent API. The entity carries
 * server, database, folder and version text, three integer counters and the next check time.
 * S017Configuration sets the key, column names, length limits and required flags. It also ties the
 * entity one-to-many to S018_Backup_Restore_Clientes through S018's S017_ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S017_Backup_Restore_Status
    {
        /// <summary>
        /// Creates the child collection as an empty HashSet, so client rows can be added to a new
        /// status before it is saved.
        /// </summary>
        public S017_Backup_Restore_Status()
        {
            this.S018_Backup_Restore_Clientes = new HashSet<S018_Backup_Restore_Clientes>();
        }

        #region Propriedades

        public int S017_ID { get; set; }
        public string S017_Servidor { get; set; }
        public string S017_Banco_Dados { get; set; }
        public string S017_Pasta { get; set; }
        public string S017_Versao { get; set; }
        /// <summary>
        /// Plain required integers. Nothing in this mapping keeps them in step with the count of
        /// related S018 rows.
        /// </summary>
        public int S017_Qtd_Restauracoes { get; set; }
        public int S017_Qtd_Erros { get; set; }
        public int S017_Qtd_Clientes { get; set; }
        /// <summary>
        /// Non-nullable and required, so every row must carry a value.
        /// </summary>
        public DateTime S017_Proxima_Verificacao { get; set; }
        #endregion

        #region Relacionamentos
        public virtual ICollection<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }

        #endregion
    }

    internal class S017Configuration : EntityTypeConfiguration<S017_Backup_Restore_Status>
    {
        public S017Configuration()
        {
            ToTable("S017_Backup_Restore_Status");

            // S017_ID is an identity column. The database assigns it on insert, and any value set
            // beforehand is not written.
            HasKey(a => a.S017_ID);

            Property(a => a.S017_ID)
                .HasColumnName(@"S017_ID")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity)
                .IsRequired();

            // The four text columns are required with caps of 40, 40, 60 and 20 characters. For
            // example, a 41-character server name exceeds its column.
            Property(a => a.S017_Servidor)
                .HasColumnName(@"S017_Servidor")
                .HasMaxLength(40)
                .IsRequired();
            Property(a => a.S017_Banco_Dados)
                .HasColumnName(@"S017_Banco_Dados")
                .HasMaxLength(40)
                .IsRequired();
            Property(a => a.S017_Pasta)
                .HasColumnName(@"S017_Pasta")
                .HasMaxLength(60)
                .IsRequired();
            Property(a => a.S017_Versao)
                .HasColumnName(@"S017_Versao")
                .HasMaxLength(20)
                .IsRequired();


            Property(a => a.S017_Qtd_Restauracoes)
                .HasColumnName(@"S017_Qtd_Restauracoes")
                .IsRequired();
            Property(a => a.S017_Qtd_Erros)
               .HasColumnName(@"S017_Qtd_Erros")
               .IsRequired();
            Property(a => a.S017_Qtd_Clientes)
               .HasColumnName(@"S017_Qtd_Clientes")
               .IsRequired();

            Property(a => a.S017_Proxima_Verificacao)
                .HasColumnName(@"S017_Proxima_Verificacao")
                .IsRequired();

            // Each S018 row must point to an existing S017 row through S017_ID. Cascade delete is
            // off, so removing a status row that still has client rows is rejected by the foreign
            // key unless those rows are removed first.
            HasMany(a => a.S018_Backup_Restore_Clientes)
                    .WithRequired(a => a.S017_Backup_Restore_Status).HasForeignKey(a => a.S017_ID)
                    .WillCascadeOnDelete(false);
        }
    }
}
