/*
 * Defines C037_Feriados, a name and a date under a generated key, with a mapping that makes both
 * fields required. The name is capped at 50 characters.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C037_Feriados
    {
       public int C037_ID { get; set; }
       public string C037_Nome { get; set; }
       /// <summary>
       /// Non-nullable DateTime, so an unset value is stored as default(DateTime) unless it is
       /// assigned.
       /// </summary>
       public DateTime C037_Data { get; set; }

       /// <summary>
       /// Returns the name for display in lists.
       /// </summary>
       public override string ToString() => C037_Nome;
    }

    class C037Configuration : EntityTypeConfiguration<C037_Feriados>
    {
        public C037Configuration()
        {
            ToTable("C037_Feriados");
            HasKey(a => a.C037_ID);

            Property(a => a.C037_ID).HasColumnName("C037_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C037_Nome).HasColumnName("C037_Nome").HasMaxLength(50).IsRequired();
            Property(a => a.C037_Data).HasColumnName("C037_Data").IsRequired();
        }
    }
}
