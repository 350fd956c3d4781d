/*
 * Entity Framework 6 code-first model for development requests and their one-to-one development
 * details, billing records with their product lines, electronic service invoices, and email/SMS
 * records tied to titles. Each entity class holds scalar columns plus virtual navigation
 * properties, and each internal EntityTypeConfiguration subclass maps its entity to a table,
 * column names, lengths, required flags and relationships. Collection navigations start as empty
 * HashSets so new graphs can be built before saving. Every one-to-many and one-to-one relationship
 * configured here turns cascade delete off, so dependent rows must be removed before their parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;
using System.Data.SqlTypes;
using System.Dynamic;
using System.Linq.Expressions;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    #region T013 SolicitacoesDesenvolvimento
    /// <summary>
    /// A request row tied to one software (C006_ID) and one consultant (C003_ID_Consultor). It can
    /// have an optional T014 detail row sharing its key, many attachments, and many-to-many links
    /// to client entities and knowledge-base entries.
    /// </summary>
    public class T013_SolicitacoesDesenvolvimento
    {
        /// <summary>
        /// Collections are created up front so Add works on a freshly constructed request without
        /// null checks; EF fills or replaces them when loading.
        /// </summary>
        public T013_SolicitacoesDesenvolvimento()
        {
            C003_EntidadesDeRelacionamentos_Clientes = new HashSet<C003_EntidadesDeRelacionamentos>();
            C033_BaseConhecimento = new HashSet<C033_BaseConhecimento>();
            T015_SolicitacoesAnexos = new HashSet<T015_SolicitacoesAnexo>();
        }

        /// <summary>
        /// Identity key assigned by the database; see the configuration below.
        /// </summary>
        public int T013_ID { get; set; }

        public int C006_ID { get; set; }

        public int C003_ID_Consultor { get; set; }

        /// <summary>
        /// Both dates are required and non-nullable; left unset they hold DateTime.MinValue, which
        /// a SQL Server datetime column cannot store, so set them before saving.
        /// </summary>
        public DateTime T013_DataHora { get; set; }

        public DateTime T013_DataSolicitacao { get; set; }

        /// <summary>
        /// Limited to one character by the configuration, so this holds a code rather than free
        /// text; the same applies to T013_Prioridade.
        /// </summary>
        public string T013_Tipo { get; set; }

        public string T013_Prioridade { get; set; }

        public string T013_Resumo { get; set; }

        public string T013_Descricao { get; set; }

        public string T013_LocalizacaoBD { get; set; }

        public string T013_VersaoApp { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Funcionario { get; set; }

        public virtual C006_SoftwaresComercializados C006_SoftwaresComercializados { get; set; }

        /// <summary>
        /// Optional one-to-one detail; when present, its T013_ID equals this request's T013_ID.
        /// </summary>
        public virtual T014_SobreDesenvolvimento T014_SobreDesenvolvimentos { get; set; }
 
        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos_Clientes { get; set; }

        public virtual ICollection<C033_BaseConhecimento> C033_BaseConhecimento { get; set; }

        public virtual ICollection<T015_SolicitacoesAnexo> T015_SolicitacoesAnexos { get; set; }

    }

    internal class T013Configuration : EntityTypeConfiguration<T013_SolicitacoesDesenvolvimento>
    {
        public T013Configuration()
        {
            ToTable("T013_SolicitacoesDesenvolvimento");

            HasKey(a => a.T013_ID);
            // Identity means any value set before insert is ignored; after SaveChanges EF writes
            // the generated key back into T013_ID.
            Property(a => a.T013_ID).HasColumnName("T013_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C003_ID_Consultor).HasColumnName("C003_ID_Consultor").IsRequired();
            Property(a => a.C006_ID).HasColumnName("C006_ID").IsRequired();
            Property(a => a.T013_DataHora).HasColumnName("T013_DataHora").IsRequired();      
            Property(a => a.T013_DataSolicitacao).HasColumnName("T013_DataSolicitacao").IsRequired();      
            // EF validation rejects a string longer than the configured length at SaveChanges,
            // e.g. "AB" here fails with a validation exception before any SQL runs.
            Property(a => a.T013_Tipo).HasColumnName("T013_Tipo").HasMaxLength(1).IsRequired();
            Property(a => a.T013_Prioridade).HasColumnName("T013_Prioridade").HasMaxLength(1).IsRequired();
            Property(a => a.T013_Resumo).HasColumnName("T013_Resumo").HasMaxLength(100).IsOptional();                       
            // Explicit varchar(MAX) makes this column non-Unicode, unlike the other strings, which
            // EF maps to nvarchar by default; characters outside the database code page may not
            // survive a round trip.
            Property(a => a.T013_Descricao).HasColumnName("T013_Descricao").HasColumnType("varchar(MAX)").IsOptional();
            Property(a => a.T013_LocalizacaoBD).HasColumnName("T013_LocalizacaoBD").HasMaxLength(300).IsOptional();
            // Required, so a null version fails validation even though every other descriptive
            // text column here is optional.
            Property(a => a.T013_VersaoApp).HasColumnName("T013_VersaoApp").HasMaxLength(50).IsRequired();

            // Each attachment must point to a request through its own T013_ID; with cascade off,
            // deleting a request that still has attachments fails until they are deleted.
            HasMany(a => a.T015_SolicitacoesAnexos).WithRequired(a => a.T013SolicitacoesDesenvolvimento).HasForeignKey(a => a.T013_ID).WillCascadeOnDelete(false);
            // T014 is the dependent side: its primary key doubles as the foreign key to this
            // request, so there is no separate foreign-key column and at most one detail row per
            // request.
            HasOptional(a => a.T014_SobreDesenvolvimentos).WithRequired(a => a.T013SolicitacoesDesenvolvimento).WillCascadeOnDelete(false);            

            // Client links live in the join table R011, whose T013_ID column points to this entity
            // (left key) and C003_ID to the client entity (right key); adding or removing items in
            // the collection inserts or deletes join rows.
            HasMany(a => a.C003_EntidadesDeRelacionamentos_Clientes).WithMany(a => a.T013_SolicitacoesDesenvolvimento_Clientes)
                .Map(a => 
                { 
                    a.ToTable("R011_Clientes_SolicitacaoDesenvolvimento");
                    a.MapLeftKey("T013_ID");
                    a.MapRightKey("C003_ID");
                });
            
            // Same join-table pattern for knowledge-base entries, stored in R013 with T013_ID and
            // C033_ID columns.
            HasMany(a => a.C033_BaseConhecimento).WithMany(a => a.T013SolicitacoesDesenvolvimento)
                .Map(a => 
                {
                    a.ToTable("R013_BaseConhecimento_SolicitacaoDesenvolvimento");
                    a.MapLeftKey("T013_ID");
                    a.MapRightKey("C033_ID");
                });            

        }
    }

    #endregion

    #region T014 SobreDesenvolvimento
    /// <summary>
    /// Development details for one request, keyed by that request's T013_ID rather than by an id of
    /// its own.
    /// </summary>
    public class T014_SobreDesenvolvimento
    {
        /// <summary>
        /// Both primary key and foreign key; it is not generated, so it must match an existing
        /// request, which EF supplies when the detail is attached through the navigation.
        /// </summary>
        public int T013_ID { get; set; }

        public int C003_ID_Desenvolvedor { get; set; }

        /// <summary>
        /// The start, final and expected dates are nullable, so a detail row can exist before any
        /// date is known.
        /// </summary>
        public DateTime? T014_DataInicio { get; set; }

        public DateTime? T014_DataFinal { get; set; }

        public DateTime? T014_DataPrevista { get; set; }        

        public int? T014_TempoEstimado { get; set; }

        /// <summary>
        /// Required with a one-character limit, together with T014_VersaoDeferimento below; a
        /// detail row cannot be saved without both, even when every date is still null.
        /// </summary>
        public string T014_TipoDeferimento { get; set; }

        public string T014_VersaoDeferimento { get; set; }

        public string T014_DescricaoDeferimento { get; set; }

        public string T014_VersaoLocal { get; set; }

        public DateTime? T014_DataUltimoDeferimento { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }

        public virtual T013_SolicitacoesDesenvolvimento T013SolicitacoesDesenvolvimento { get; set; }

    }

    internal class T014Configuration : EntityTypeConfiguration<T014_SobreDesenvolvimento>
    {
        public T014Configuration()
        {
            ToTable("T014_SobreDesenvolvimento");

            // No DatabaseGeneratedOption is set here because the key value comes from the
            // principal T013 row, not from an identity column.
            HasKey(a => a.T013_ID);
            Property(a => a.T013_ID).HasColumnName("T013_ID").IsRequired();
            Property(a => a.C003_ID_Desenvolvedor).HasColumnName("C003_ID_Desenvolvedor").IsRequired();
            Property(a => a.T014_TempoEstimado).HasColumnName("T014_TempoEstimado").IsOptional();
            Property(a => a.T014_DataInicio).HasColumnName("T014_DataInicio").IsOptional();      
            Property(a => a.T014_DataFinal).HasColumnName("T014_DataFinal").IsOptional();      
            Property(a => a.T014_DataPrevista).HasColumnName("T014_DataPrevista").IsOptional();      
            Property(a => a.T014_TipoDeferimento).HasColumnName("T014_TipoDeferimento").HasMaxLength(1).IsRequired();                        
            Property(a => a.T014_VersaoDeferimento).HasColumnName("T014_VersaoDeferimento").HasMaxLength(50).IsRequired();                        
            // Non-Unicode varchar(MAX), as in T013_Descricao.
            Property(a => a.T014_DescricaoDeferimento).HasColumnName("T014_DescricaoDeferimento").HasColumnType("varchar(MAX)").IsOptional();
            Property(a => a.T014_VersaoLocal).HasColumnName("T014_VersaoLocal").HasMaxLength(300).IsOptional();
            Property(a => a.T014_DataUltimoDeferimento).HasColumnName("T014_DataUltimoDeferimento").IsOptional();      


        }
    }
    #endregion

    #region T019 Faturamento Produtos
    /// <summary>
    /// A product line belonging to exactly one billing record through T018_ID.
    /// </summary>
    public class T019_Faturamento_Produtos
    {
        public int T019_ID { get; set; }
        public int T018_ID { get; set; }
        public string T019_Unidade { get; set; }
        public string T019_Descricao { get; set; }
        /// <summary>
        /// No precision is configured for these decimals, so EF6's default decimal(18,2) applies to
        /// a schema generated from this model; e.g. 1.005 would be stored with two decimal places.
        /// Nothing in this model computes T019_ValorTotal from quantity, price and discount;
        /// callers set each value.
        /// </summary>
        public decimal T019_Qtde { get; set; }
        public decimal T019_Valor { get; set; }
        public decimal T019_ValorDesconto { get; set; }
        public decimal T019_ValorTotal { get; set; }

        public virtual T018_Faturamento T018_Faturamento { get; set; }

    }

    internal class T019Configuration : EntityTypeConfiguration<T019_Faturamento_Produtos>
    {
        public T019Configuration()
        {
            ToTable("T019_Faturamento_Produtos");
            // Identity key, as in T013_ID.
            HasKey(a => a.T019_ID);

            Property(a => a.T019_ID).HasColumnName("T019_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.T018_ID).HasColumnName("T018_ID").IsRequired();
            // Unit is capped at 6 characters and description at 60; both are required.
            Property(a => a.T019_Unidade).HasColumnName("T019_Unidade").HasMaxLength(6).IsRequired();
            Property(a => a.T019_Descricao).HasColumnName("T019_Descricao").HasMaxLength(60).IsRequired();
            Property(a => a.T019_Qtde).HasColumnName("T019_Qtde").IsRequired();
            Property(a => a.T019_Valor).HasColumnName("T019_Valor").IsRequired();
            Property(a => a.T019_ValorDesconto).HasColumnName("T019_ValorDesconto").IsRequired();
            Property(a => a.T019_ValorTotal).HasColumnName("T019_ValorTotal").IsRequired();
        }    
    }
    #endregion

    #region T018 Faturamento
    /// <summary>
    /// Billing header linking a client and an employee, with amount fields, an optional stored NFe
    /// file, the titles it produced and its product lines.
    /// </summary>
    public class T018_Faturamento
    {
        /// <summary>
        /// Both child collections start empty so lines and titles can be added before the first
        /// save.
        /// </summary>
        public T018_Faturamento()
        {
            this.T003_Titulos = new HashSet<T003_Titulos>();
            this.T019_Faturamento_Produtos = new HashSet<T019_Faturamento_Produtos>();
        }
    
        public int T018_ID { get; set; }
        /// <summary>
        /// Client and employee both point to the relationship-entity table through separate
        /// columns.
        /// </summary>
        public int C003_ID_Cliente { get; set; }
        public int C003_ID_Funcionario { get; set; }
        public System.DateTime T018_DataMovimento { get; set; }
        public System.DateTime T018_DataVisita { get; set; }
        public string T018_NumeroOS { get; set; }
        public string T018_NumeroRelatorio { get; set; }
        public decimal T018_ValorTotalEquipamentos { get; set; }
        public decimal T018_ValorAdicionalMaoObra { get; set; }
        public decimal T018_ValorAdicionalOutras { get; set; }
        public decimal T018_ValorDesconto { get; set; }
        public decimal T018_ValorTotal { get; set; }
        /// <summary>
        /// Mapped to varbinary(max), so the whole file is loaded into memory whenever the entity is
        /// materialized.
        /// </summary>
        public byte[] T018_ArquivoNFe { get; set; }
    
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Cliente { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Funcionario { get; set; }
        public virtual ICollection<T003_Titulos> T003_Titulos { get; set; }
        public virtual ICollection<T019_Faturamento_Produtos> T019_Faturamento_Produtos { get; set; }

    }

    internal class T018Configuration : EntityTypeConfiguration<T018_Faturamento>
    {
        public T018Configuration()
        {
            ToTable("T018_Faturamento");
            HasKey(a => a.T018_ID);

            Property(a => a.T018_ID).HasColumnName("T018_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.C003_ID_Cliente).HasColumnName("C003_ID_Cliente").IsRequired();
            Property(a => a.C003_ID_Funcionario).HasColumnName("C003_ID_Funcionario").IsRequired();
            Property(a => a.T018_DataMovimento).HasColumnName("T018_DataMovimento").IsRequired();
            Property(a => a.T018_DataVisita).HasColumnName("T018_DataVisita").IsRequired();
            Property(a => a.T018_NumeroOS).HasColumnName("T018_NumeroOS").HasMaxLength(20).IsOptional();
            Property(a => a.T018_NumeroRelatorio).HasColumnName("T018_NumeroRelatorio").HasMaxLength(100).IsOptional();
            Property(a => a.T018_ValorTotalEquipamentos).HasColumnName("T018_ValorTotalEquipamentos").IsRequired();
            Property(a => a.T018_ValorAdicionalMaoObra).HasColumnName("T018_ValorAdicionalMaoObra").IsRequired();
            Property(a => a.T018_ValorAdicionalOutras).HasColumnName("T018_ValorAdicionalOutras").IsRequired();
            Property(a => a.T018_ValorDesconto).HasColumnName("T018_ValorDesconto").IsRequired();
            Property(a => a.T018_ValorTotal).HasColumnName("T018_ValorTotal").IsRequired();
            Property(a => a.T018_ArquivoNFe).HasColumnName("T018_ArquivoNFe").HasColumnType("varbinary(max)").IsOptional();
            // Titles may exist without a billing record; on delete, EF sets T018_ID to null on
            // titles it is tracking, while untracked titles still referencing the row make the
            // delete fail since cascade is off.
            HasMany(e => e.T003_Titulos)
                .WithOptional(e => e.T018_Faturamento)
                .HasForeignKey(e => e.T018_ID)
                .WillCascadeOnDelete(false);
            // Product lines are required dependents: each must carry a valid T018_ID, and they
            // must be deleted before their billing record.
            HasMany(e => e.T019_Faturamento_Produtos)
                .WithRequired(e => e.T018_Faturamento)
                .HasForeignKey(a => a.T018_ID)
                .WillCascadeOnDelete(false);
        }
    }
    #endregion 

    #region T017 NotaFiscalServicoEletronica
    /// <summary>
    /// Electronic service invoice row, linked to titles through explicit R015 link entities rather
    /// than a mapped many-to-many join table.
    /// </summary>
    public class T017_NotaFiscalServicoEletronica
    {
        public T017_NotaFiscalServicoEletronica()
        {
            // Link collection starts empty so new invoice-title links can be added before saving.
            this.R015_T003xT017 = new HashSet<R015_T003xT017>();
        }
    
        public int T017_ID { get; set; }
        public Nullable<System.DateTime> T017_DataEnvio { get; set; }
        public int T017_NumeroNF { get; set; }
        public string T017_Serie { get; set; }
        public string T017_Protocolo { get; set; }
        public string T017_CodigoVerificacao { get; set; }
        /// <summary>
        /// Both batch identifiers are nullable, so an invoice can be stored before it is assigned
        /// to a batch.
        /// </summary>
        public Nullable<int> T017_IDItemLote { get; set; }
        public Nullable<int> T017_IDLote { get; set; }
        public byte[] T017_XmlZip { get; set; }
        public string T017_RetornoErro { get; set; }
        /// <summary>
        /// Plain bool, so a new invoice starts with false, and the column is required.
        /// </summary>
        public bool T017_IsCancelada { get; set; }

        /// <summary>
        /// Each R015 row references one invoice via T017_ID; as a mapped entity, the link can carry
        /// its own columns, unlike a pure join table.
        /// </summary>
        public virtual ICollection<R015_T003xT017> R015_T003xT017 { get; set; }
    }

    internal class T017Configuration : EntityTypeConfiguration<T017_NotaFiscalServicoEletronica>
    {
        public T017Configuration()
        {
            ToTable("T017_NotaFiscalServicoEletronica");
            HasKey(a => a.T017_ID);

            // Identity key; the invoice number in T017_NumeroNF is a separate required value the
            // database does not generate.
            Property(a => a.T017_ID).HasColumnName("T017_ID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity).IsRequired();
            Property(a => a.T017_NumeroNF).HasColumnName("T017_NumeroNF").IsRequired();
            // Series is required and capped at 3 characters; protocol (50) and verification code
            // (10) are optional.
            Property(a => a.T017_Serie).HasColumnName("T017_Serie").HasMaxLength(3).IsRequired();
            Property(a => a.T017_Protocolo).HasColumnName("T017_Protocolo").HasMaxLength(50).IsOptional();
            Property(a => a.T017_CodigoVerificacao).HasColumnName("T017_CodigoVerificacao").HasMaxLength(10).IsOptional();
            Property(a => a.T017_IDItemLote).HasColumnName("T017_IDItemLote").IsOptional();
            Property(a => a.T017_IDLote).HasColumnName("T017_IDLote").IsOptional();
            Property(a => a.T017_XmlZip).HasColumnName("T017_XmlZip").HasColumnType("varbinary(max)").IsOptional();
            Property(a => a.T017_DataEnvio).HasColumnName("T017_DataEnvio").IsOptional();
            // Non-Unicode varchar(max), so error text containing characters outside the database
            // code page may be altered when stored.
            Property(a => a.T017_RetornoErro).HasColumnName("T017_RetornoErro").HasColumnType("varchar(max)").IsOptional();
            Property(a => a.T017_IsCancelada).HasColumnName("T017_IsCancelada").IsRequired();
            // Cascade off: link rows must be removed before the invoice they point to can be
            // deleted.
            HasMany(e => e.R015_T003xT017)
                .WithRequired(e => e.T017_NotaFiscalServicoEletronica)
                .HasForeignKey(a => a.T017_ID)
                .WillCascadeOnDelete(false);

        }
    }
    #endregion  

    #region T016 EmailsTitulos
    /// <summary>
    /// One outgoing message record holding email fields, SMS fields and several optional attachment
    /// byte arrays, optionally tied to one title.
    /// </summary>
    public class T016_EmailsTitulos
    {
        public int T016_ID { get; set; }
        /// <summary>
        /// Nullable, so a message record may exist with no title attached.
        /// </summary>
        public int? T003_ID { get; set; }
        /// <summary>
        /// T016_Date and T016_DataEnvio are non-nullable DateTimes; unassigned they hold
        /// DateTime.MinValue.
        /// </summary>
        public DateTime T016_Date { get; set; }
        public string T016_EmailDestinatario { get; set; }
        public string T016_EmailEmitente { get; set; }
        public string T016_EmailAssunto { get; set; }
        public string T016_EmailNomeDisplay { get; set; }
        public string T016_EmailCorpo { get; set; }
        /// <summary>
        /// Each attachment kind has its own byte array; any may be null when that attachment was
        /// not included.
        /// </summary>
        public byte[] T016_EmailAnexoBoleto { get; set; }
        public byte[] T016_EmailAnexoNFSe { get; set; }
        public byte[] T016_EmailAnexoAvisoBloqueio { get; set; }
        public byte[] T016_EmailAnexoFatura { get; set; }
        public string T016_SMSDestinatario { get; set; }
        public string T016_SMSEmitente { get; set; }
        public string T016_SMSCorpo { get; set; }
        public DateTime T016_DataEnvio { get; set; }
        public byte[] T016_EmailAnexoGeral { get; set; }
        /// <summary>
        /// Nullable bool distinguishes "not set" (null) from an explicit false.
        /// </summary>
        public Nullable<bool> T016_IsCorpoHtml { get; set; }

        public virtual T003_Titulos T003_Titulos { get; set; }

    }
    #endregion

}
