/*
 * An attachment row tied to one C033_BaseConhecimento record through C033_ID. It stores when the
 * file was added, its path and its file name. S019Configuration maps the key as an identity and
 * makes every column required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S019_Anexos
    {
        public int S019_ID { get; set; }
        /// <summary>
        /// Required foreign key value. Each attachment belongs to exactly one C033 record.
        /// </summary>
        public int C033_ID { get; set; }
        public DateTime S019_DataAdicao { get; set; }
        public string S019_Caminho { get; set; }
        public string S019_NomeArquivo { get; set; }
        public virtual C033_BaseConhecimento C033_BaseConhecimento { get; set; }
    }
    internal class S019Configuration : EntityTypeConfiguration<S019_Anexos>
    {
        public S019Configuration()
        {
            this.ToTable("S019_Anexos");
            this.HasKey<int>(a => a.S019_ID);
            this.Property(a => a.S019_ID).HasColumnName(@"S019_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            this.Property(a => a.C033_ID).HasColumnName(@"C033_ID").IsRequired();
            this.Property(a => a.S019_DataAdicao).HasColumnName(@"S019_DataAdicao").IsRequired();
            // The path is unbounded non-Unicode varchar(max), while the file name is capped at 120
            // characters.
            this.Property(a => a.S019_Caminho).HasColumnName(@"S019_Caminho").HasColumnType("varchar(max)").IsRequired();
            this.Property(a => a.S019_NomeArquivo).HasColumnName(@"S019_NomeArquivo").HasMaxLength(120).IsRequired();
        }
    }
}
