/*
 * Declares the title entity and maps it onto the T003_Titulos table with Entity Framework 6. The
 * database generates the key, money values use decimal(19,4) columns, and the two history texts
 * use varchar(max). Deleting a title removes its R014 rows through a database cascade. Its R015
 * rows, support records and e-mail records are not cascaded. A join table links titles to other
 * titles in a many-to-many relationship.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class T003_Titulos
    {
        /// <summary>
        /// Every collection starts empty, so related rows can be added to a new title before it is
        /// saved, without null checks.
        /// </summary>
        public T003_Titulos()
        {
            this.R014_TitulosXClienteXSoftware = new HashSet<R014_TitulosXClienteXSoftware>();
            this.R015_T003xT017 = new HashSet<R015_T003xT017>();
            this.T003_Titulos1 = new HashSet<T003_Titulos>();
            this.T003_Titulos2 = new HashSet<T003_Titulos>();
            this.T007_AtendimentosSuporte = new HashSet<T007_AtendimentosSuporte>();
            this.T016_EmailsTitulos = new HashSet<T016_EmailsTitulos>();
        }

        public int C012_ID { get; set; }
        public System.DateTime T003_Data_Vencimento { get; set; }
        public System.DateTime T003_DataHora_Movimento { get; set; }
        public Nullable<System.DateTime> T003_DataHora_Pagamento { get; set; }
        public string T003_HistoricoDeBaixa { get; set; }
        public string T003_HistoricoDeLancamento { get; set; }
        public int T003_ID { get; set; }
        public string T003_Tipo { get; set; }
        public decimal T003_ValorDocumento { get; set; }
        public decimal T003_ValorPagamento { get; set; }
        public decimal T003_ValorAcrescimo { get; set; }
        public decimal T003_ValorDesconto { get; set; }
        public bool T003_IsRenegociacao { get; set; }
        public bool T003_IsManual { get; set; }
        public Nullable<int> C003_Usuario { get; set; }
        public string T003_NossoNumero { get; set; }
        public string T003_NumeroRemessa { get; set; }
        public Nullable<int> C035_IDContaBancaria { get; set; }
        public Nullable<System.DateTime> T003_DataProcessamento { get; set; }
        public System.DateTime T003_DataVectoBoleto { get; set; }
        public System.DateTime T003_Data_Competencia { get; set; }
        public bool T003_IsRenovacaoContratual { get; set; }
        public bool T003_IsGerarNFSe { get; set; }
        public bool T003_IsIsencao { get; set; }
        public Nullable<int> T018_ID { get; set; }


        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Usuario { get; set; }
        public virtual C012_PlanosDeContas C012_PlanosDeContas { get; set; }
        public virtual C035_ContasBancarias C035_ContasBancarias { get; set; }
        public virtual T018_Faturamento T018_Faturamento { get; set; }
        public virtual ICollection<R014_TitulosXClienteXSoftware> R014_TitulosXClienteXSoftware { get; set; }
        public virtual ICollection<R015_T003xT017> R015_T003xT017 { get; set; }
        /// <summary>
        /// On a given title, T003_Titulos1 holds the titles it is linked to as parent.
        /// T003_Titulos2 holds the titles linked to it as parent. Both go through the
        /// RE010_Titulos_Renovacao join table.
        /// </summary>
        public virtual ICollection<T003_Titulos> T003_Titulos1 { get; set; }
        public virtual ICollection<T003_Titulos> T003_Titulos2 { get; set; }
        public virtual ICollection<T007_AtendimentosSuporte> T007_AtendimentosSuporte { get; set; }
        public virtual ICollection<T016_EmailsTitulos> T016_EmailsTitulos { get; set; }
    }

    internal class T003Configuration : EntityTypeConfiguration<T003_Titulos>
    {
        public T003Configuration()
        {
            //Table & Column Mappings
            this.ToTable("T003_Titulos");
            this.HasKey(a => a.T003_ID);
            // Identity: SQL Server assigns T003_ID on insert and EF reads it back, so a value set
            // before saving is not sent.
            this.Property(a => a.T003_ID).HasColumnName("T003_ID").IsRequired().HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            this.Property(a => a.C012_ID).HasColumnName("C012_ID").IsRequired();
            this.Property(a => a.T003_Data_Vencimento).HasColumnName("T003_Data_Vencimento").IsRequired();
            this.Property(a => a.T003_DataHora_Movimento).HasColumnName("T003_DataHora_Movimento").IsRequired();
            this.Property(a => a.T003_DataHora_Pagamento).HasColumnName("T003_DataHora_Pagamento").IsOptional();
            // varchar(max) stores non-Unicode text without a length limit. Only
            // T003_HistoricoDeLancamento on the next line is required, so a title may be saved
            // with no T003_HistoricoDeBaixa text.
            this.Property(a => a.T003_HistoricoDeBaixa).HasColumnName("T003_HistoricoDeBaixa").HasColumnType("varchar(max)").IsOptional();
            this.Property(a => a.T003_HistoricoDeLancamento).HasColumnName("T003_HistoricoDeLancamento").HasColumnType("varchar(max)").IsRequired();
            // Holds a single-character code.
            this.Property(a => a.T003_Tipo).HasColumnName("T003_Tipo").HasMaxLength(1).IsRequired();
            // Precision 19 with scale 4 allows up to 15 digits before the decimal point and 4
            // after, for example 123456789012345.1234. The payment, surcharge and discount values
            // use the same facets.
            this.Property(a => a.T003_ValorDocumento).HasColumnName("T003_ValorDocumento").HasPrecision(19, 4).IsRequired();
            this.Property(a => a.T003_ValorPagamento).HasColumnName("T003_ValorPagamento").HasPrecision(19, 4).IsRequired();
            this.Property(a => a.T003_IsRenegociacao).HasColumnName("T003_IsRenegociacao").IsRequired();
            this.Property(a => a.T003_IsManual).HasColumnName("T003_IsManual").IsRequired();
            this.Property(a => a.C003_Usuario).HasColumnName("C003_Usuario").IsOptional();
            this.Property(a => a.T003_NossoNumero).HasColumnName("T003_NossoNumero").HasMaxLength(40).IsOptional();
            this.Property(a => a.C035_IDContaBancaria).HasColumnName("C035_IDContaBancaria").IsOptional();
            this.Property(a => a.T003_DataProcessamento).HasColumnName("T003_DataProcessamento").IsOptional();
            this.Property(a => a.T003_NumeroRemessa).HasColumnName("T003_NumeroRemessa").HasMaxLength(40).IsOptional();
            this.Property(a => a.T003_IsRenovacaoContratual).HasColumnName("T003_IsRenovacaoContratual").IsRequired();
            this.Property(a => a.T003_Data_Competencia).HasColumnName("T003_Data_Competencia").IsRequired();
            this.Property(a => a.T003_IsGerarNFSe).HasColumnName("T003_IsGerarNFSe").IsRequired();
            this.Property(a => a.T018_ID).HasColumnName("T018_ID").IsOptional();
            this.Property(a => a.T003_ValorAcrescimo).HasColumnName("T003_ValorAcrescimo").HasPrecision(19, 4).IsRequired();
            this.Property(a => a.T003_ValorDesconto).HasColumnName("T003_ValorDesconto").HasPrecision(19, 4).IsRequired();

            this.Property(a => a.T003_DataVectoBoleto).HasColumnName("T003_DataVectoBoleto").IsRequired();
            this.Property(a => a.T003_IsIsencao).HasColumnName("T003_IsIsencao").IsRequired();

            //Relationships
            this.HasMany(a => a.R014_TitulosXClienteXSoftware).WithRequired(a => a.T003_Titulos).HasForeignKey(a => a.T003_ID).WillCascadeOnDelete(true);
            // R014 rows on the previous line are deleted with their title, but R015 rows are not.
            // The database therefore refuses to delete a title while R015 rows still reference it.
            this.HasMany(a => a.R015_T003xT017).WithRequired(a => a.T003_Titulos).HasForeignKey(a => a.T003_ID).WillCascadeOnDelete(false);

            // Self-referencing many-to-many: EF keeps the links in RE010_Titulos_Renovacao and
            // exposes no entity for that table.
            this.HasMany(a => a.T003_Titulos1)
                .WithMany(a => a.T003_Titulos2)
                .Map(m =>
                {
                    m.ToTable("RE010_Titulos_Renovacao");
                    // The left key refers to the title whose T003_Titulos1 holds the link, and the
                    // right key to the title inside that collection. Adding title B to
                    // A.T003_Titulos1 inserts the row (T003_TituloPai = A, T003_TituloFilho = B).
                    m.MapLeftKey("T003_TituloPai");
                    m.MapRightKey("T003_TituloFilho");
                });

            // Optional link without cascade: support records may have no title, and deleting a
            // title does not delete them.
            this.HasMany(a => a.T007_AtendimentosSuporte).WithOptional(a => a.T003_Titulos).HasForeignKey(a => a.T003_ID).WillCascadeOnDelete(false);
            // No foreign key property is named here, so EF finds or creates the column by its
            // conventions.
            this.HasMany(a => a.T016_EmailsTitulos).WithOptional(a => a.T003_Titulos).WillCascadeOnDelete(false);
        }
    }
}
