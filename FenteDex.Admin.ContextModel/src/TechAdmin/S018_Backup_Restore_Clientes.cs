/*
 * One backup/restore result row per C003 entity within an S017 status entry. It records the row's
 * date, a required status text, optional error and info text, four optional duration strings and
 * an optional last-master date. S018Configuration maps the columns. The link to S017 is configured
 * from S017Configuration, where deleting the parent does not cascade.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;


namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S018_Backup_Restore_Clientes
    {
        /// <summary>
        /// Identity key, generated by the database on insert.
        /// </summary>
        public int S018_ID { get; set; }
        /// <summary>
        /// Foreign key to S017_Backup_Restore_Status. It must match an existing S017_ID, as
        /// S017Configuration sets the relationship as required.
        /// </summary>
        public int S017_ID { get; set; }
        /// <summary>
        /// Required integer that identifies the C003 entity this row belongs to.
        /// </summary>
        public int C003_ID { get; set; }
        public string S018_Erro { get; set; }
        public DateTime S018_Data { get; set; }
        public string S018_Status { get; set; }
        public string S018_Info { get; set; }
        /// <summary>
        /// The four duration fields are strings, not TimeSpan. The configuration caps each at 8
        /// characters and allows null, so a 9-character value exceeds its column.
        /// </summary>
        public string S018_TempoBackup { get; set; }
        public string S018_TempoCompressao { get; set; }
        public string S018_TempoUpload { get; set; }
        public string S018_TempoRestauracao { get; set; }
        /// <summary>
        /// Nullable, so rows can omit the last-master date.
        /// </summary>
        public DateTime? S018_DataUltimoMestre { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual S017_Backup_Restore_Status S017_Backup_Restore_Status { get; set; }
    }

    internal class S018Configuration : EntityTypeConfiguration<S018_Backup_Restore_Clientes>
    {
        public S018Configuration()
        {
            ToTable("S018_Backup_Restore_Clientes");
            HasKey<int>(a => a.S018_ID);

            Property(a => a.S018_ID)
                .HasColumnName("S018_ID")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity)
                .IsRequired();

            Property(a => a.C003_ID)
                .HasColumnName("C003_ID")
                .IsRequired();

            Property(a => a.S017_ID)
               .HasColumnName("S017_ID")
               .IsRequired();

            // varchar(max) gives an unbounded non-Unicode column, unlike the 100-character Status
            // and Info columns.
            Property(a => a.S018_Erro)
               .HasColumnName("S018_Erro")
               .HasColumnType("varchar(max)")
               .IsOptional();

            Property(a => a.S018_Data)
              .HasColumnName("S018_Data")
              .IsRequired();

            // Required, so saving a row with a null status fails validation.
            Property(a => a.S018_Status)
               .HasColumnName("S018_Status")
               .HasMaxLength(100)
               .IsRequired();

            Property(a => a.S018_Info)
               .HasColumnName("S018_Info")
               .HasMaxLength(100)
               .IsOptional();

            Property(a => a.S018_TempoBackup)
              .HasColumnName("S018_TempoBackup")
              .HasMaxLength(8)
              .IsOptional();

            Property(a => a.S018_TempoCompressao)
              .HasColumnName("S018_TempoCompressao")
              .HasMaxLength(8)
              .IsOptional();

            Property(a => a.S018_TempoUpload)
              .HasColumnName("S018_TempoUpload")
              .HasMaxLength(8)
              .IsOptional();

            Property(a => a.S018_TempoRestauracao)
              .HasColumnName("S018_TempoRestauracao")
              .HasMaxLength(8)
              .IsOptional();
            // Optional, matching the nullable DateTime property.
            Property(a => a.S018_DataUltimoMestre)
                .HasColumnName(@"S018_DataUltimoMestre")
                .IsOptional();
        }
    }
}
