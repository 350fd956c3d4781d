/*
 * Defines C038_ContatoResponsavel and its mapping. Each contact belongs to one C003 record and one
 * C017 record through required integer keys. It holds a name of up to 150 characters, an optional
 * email and two optional phone strings.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C038_ContatoResponsavel
    {
        public int C038_ID { get; set; }
        /// <summary>
        /// Both foreign keys are non-nullable ints, so every contact must reference an existing
        /// C003 and C017 row.
        /// </summary>
        public int C003_ID { get; set; }
        public int C017_ID { get; set; }
        public string C038_Nome { get; set; }
        public string C038_Email { get; set; }
        public string C038_TelefoneFixo { get; set; }
        public string C038_TelefoneMovel { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }
        public virtual C017_Cargos C017_Cargos { get; set; }
    }

    class C038Configuration : EntityTypeConfiguration<C038_ContatoResponsavel>
    {
        public C038Configuration()
        {
            ToTable("C038_ContatoResponsavel");
            HasKey(a => a.C038_ID);

            Property(a => a.C038_ID).HasColumnName("C038_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C003_ID).HasColumnName("C003_ID").IsRequired();
            Property(a => a.C017_ID).HasColumnName("C017_ID").IsRequired();
            Property(a => a.C038_Nome).HasColumnName("C038_Nome").HasMaxLength(150).IsRequired();
            Property(a => a.C038_Email).HasColumnName("C038_Email").HasMaxLength(200).IsOptional();
            // Each phone is capped at 11 characters, so formatting characters count toward that
            // limit.
            Property(a => a.C038_TelefoneFixo).HasColumnName("C038_TelefoneFixo").HasMaxLength(11).IsOptional();
            Property(a => a.C038_TelefoneMovel).HasColumnName("C038_TelefoneMovel").HasMaxLength(11).IsOptional();
        }
    }
}
