/*
 * Defines C034_Bancos, keyed by a short string code rather than a generated number, with a
 * description and a deactivation flag. Its mapping makes it the required parent of both C035
 * accounts and C036 portfolio rows through their C034_IDBanco keys, with cascade delete off on
 * both links.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C034_Bancos
    {
        public C034_Bancos()
        {
            this.C035_ContasBancarias = new HashSet<C035_ContasBancarias>();
            this.C036_CarteirasBanco = new HashSet<C036_CarteirasBanco>();
        }

        /// <summary>
        /// String primary key of at most three characters with no database generation, so the
        /// caller must supply a unique value before insert.
        /// </summary>
        public string C034_ID { get; set; }
        public string C034_Descricao { get; set; }
        public bool C034_Desativado { get; set; }

        public virtual ICollection<C035_ContasBancarias> C035_ContasBancarias { get; set; }
        public virtual ICollection<C036_CarteirasBanco> C036_CarteirasBanco { get; set; }

        /// <summary>
        /// Returns the description, so controls that display objects through ToString show the
        /// bank's description; this is null when the description is unset.
        /// </summary>
        public override string ToString() => C034_Descricao;
    }

    internal class C034Configuration : EntityTypeConfiguration<C034_Bancos>
    {
        public C034Configuration()
        {
            ToTable("C034_Bancos");
            HasKey(a => a.C034_ID);

            Property(a => a.C034_ID).HasColumnName("C034_ID").HasMaxLength(3).IsRequired();
            Property(a => a.C034_Descricao).HasColumnName("C034_Descricao").HasMaxLength(50).IsRequired();
            Property(a => a.C034_Desativado).HasColumnName("C034_Desativado").IsRequired();

            //Metodo de Exclusão no Cascata
            HasMany(a => a.C035_ContasBancarias).WithRequired(a => a.C034_Bancos).HasForeignKey(a => a.C034_IDBanco).WillCascadeOnDelete(false);

            //Metodo de Exclusão no Cascata
            HasMany(a => a.C036_CarteirasBanco).WithRequired(a => a.C034_Bancos).HasForeignKey(a => a.C034_IDBanco).WillCascadeOnDelete(false);
        }
    }
}
