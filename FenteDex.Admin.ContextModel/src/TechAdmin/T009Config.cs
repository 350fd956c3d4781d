/*
 * Maps an SMS statement entry to its table with Entity Framework 6. Each row records a quantity, a
 * one-character type, a timestamp and optional origin details for a related entity. The
 * configuration sets an identity key and the required flag and width of each column.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region Model e configuração
    
    public class T009_Extrato_Sms
    {       
        public int T009_ID { set; get; }
        public int C003_ID { set; get; }
        /// <summary>
        /// Nullable, and it has no navigation property, so the model treats it as a plain number
        /// with no relationship.
        /// </summary>
        public int? T009_OrigemID { set; get; }
        public string T009_Tipo { set; get; }
        /// <summary>
        /// Stored as an int with no range rule in the model.
        /// </summary>
        public int T009_Quantidade { set; get; }
        public System.DateTime T009_DataHora { set; get; }
        public string T009_Historico { set; get; }
        public string T009_Origem { set; get; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { set; get; }
    }

    internal class T009Configuration : EntityTypeConfiguration<T009_Extrato_Sms>
    {
        public T009Configuration()
        {
            ToTable(@"T009_Extrato_Sms");
            HasKey(a => a.T009_ID);
            Property(a => a.T009_ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired().HasColumnName(@"T009_ID"); //int
            Property(a => a.C003_ID).IsRequired().HasColumnName(@"C003_ID"); //int
            Property(a => a.T009_OrigemID).IsOptional().HasColumnName(@"T009_OrigemID"); //int
            // Exactly one character wide and required.
            Property(a => a.T009_Tipo).HasMaxLength(1).IsRequired().HasColumnName(@"T009_Tipo"); // varchar(1)
            Property(a => a.T009_Quantidade).IsRequired().HasColumnName(@"T009_Quantidade"); // int
            Property(a => a.T009_DataHora).IsRequired().HasColumnName(@"T009_DataHora"); //datetime
            Property(a => a.T009_Historico).HasMaxLength(50).IsOptional().HasColumnName(@"T009_Historico"); //varchar(50)
            Property(a => a.T009_Origem).HasMaxLength(10).IsOptional().HasColumnName(@"T009_Origem"); //varchar(10)
           
        }
    }
    #endregion
}
