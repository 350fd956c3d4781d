/*
 * Maps one row of C003_EntidadesDeRelacionamentos to an object for Entity Framework. Its
 * properties have no Column attributes, so each maps to a column of the same name. The C003_Is
 * bool flags can mark one record in several roles at once. Several vehicle tables refer to it
 * twice, for example a responsible and a condutor on inspections, so it holds two collections for
 * each such table. The constructor creates empty sets for most collections so a new entity can
 * take children at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FenteDex.UpdateService.Model;

namespace FenteDex.UpdateService.Model
{
    [Table("C003_EntidadesDeRelacionamentos")]
    public class C003_Entity
    {
        /// <summary>
        /// Each set created here lets a new entity gain children through Add before it is ever
        /// saved or loaded.
        /// </summary>
        public C003_Entity()
        {
            this.R001_C002XC003 = new HashSet<R001_C002XC003>();
            this.R008_ER_SC_Modules = new HashSet<R008_ER_SC_Modules>();
            this.R012_S015xC003 = new HashSet<R012_S015xC003>();
            this.S016_Sistema_Status = new HashSet<S016_Sistema_Status>();
            this.S018_Backup_Restore_Clientes = new HashSet<S018_Backup_Restore_Clientes>();
            C022_Supplies_Fuel_Station = new HashSet<C022_Supplies>();
            C022_Supplies_Employeen = new HashSet<C022_Supplies>();
            C023_Inspection_Condutor = new HashSet<C023_Inspection>();
            C023_Inspection_Responsible = new HashSet<C023_Inspection>();
            C024_Reviews_Supplier = new HashSet<C024_Reviews>();
            C024_Reviews_Responsible = new HashSet<C024_Reviews>();
            C025_Fines = new HashSet<C025_Fines>();
            C026_Vehicle_Control_Driver = new HashSet<C026_Vehicle_Control>();
            C026_Vehicle_Control_Responsible = new HashSet<C026_Vehicle_Control>();
            this.S022_RelatorioGalonamento = new HashSet<S022_RelatorioGalonamento>();
            // This uses the fully qualified type because S023_Equipment lives in
            // FenteDex.UpdateService.Model.POCO, not in this file's namespace.
            S023_Equipamentos = new HashSet<FenteDex.UpdateService.Model.POCO.S023_Equipment>();
        }

        [StringLength(18)]
        public string C003_CNPJ_CPF { get; set; }

        /// <summary>
        /// Non-nullable, so every row stores a value, and a new instance holds DateTime.MinValue
        /// until it is set.
        /// </summary>
        public DateTime C003_DataCadastro { get; set; }

        public DateTime? C003_DataDesativacao { get; set; }

        [StringLength(500)]
        public string C003_EMail { get; set; }

        [StringLength(15)]
        public string C003_FAX { get; set; }

        [StringLength(100)]
        public string C003_HomePage { get; set; }

        /// <summary>
        /// Key marks this as the primary key, since the name C003_ID matches neither Id nor
        /// C003_EntityId.
        /// </summary>
        [Key]
        public int C003_ID { get; set; }

        [StringLength(20)]
        public string C003_IE { get; set; }

        /// <summary>
        /// These bools are NOT NULL columns that start false on a new instance. Nothing here keeps
        /// them exclusive, so several can be true together.
        /// </summary>
        public bool C003_IsCliente { get; set; }

        public bool C003_IsDesativado { get; set; }

        public bool C003_IsFornecedor { get; set; }

        public bool C003_IsFuncionario { get; set; }

        public bool C003_IsInadimplente { get; set; }

        public bool C003_IsParceiro { get; set; }

        [StringLength(100)]
        public string C003_Messenger { get; set; }

        [StringLength(1000)]
        public string C003_MotivoDesativacao { get; set; }

        /// <summary>
        /// C003_Nome is the only Required property of this class, so validation rejects a null or
        /// empty name on save.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string C003_Nome { get; set; }

        [StringLength(100)]
        public string C003_NomeContato { get; set; }

        [StringLength(1000)]
        public string C003_Observacao { get; set; }

        [StringLength(100)]
        public string C003_RazaoSocial { get; set; }

        [StringLength(20)]
        public string C003_RG { get; set; }

        [StringLength(50)]
        public string C003_Senha { get; set; }

        [StringLength(15)]
        public string C003_Telefone1 { get; set; }

        [StringLength(15)]
        public string C003_Telefone2 { get; set; }

        [StringLength(15)]
        public string C003_Telefone3 { get; set; }

        /// <summary>
        /// C004_ID is a non-nullable int, while C012_ID and C015_ID are nullable. Only C004_ID must
        /// hold a value on every row, and C015_ID is a Guid rather than an int.
        /// </summary>
        public int C004_ID { get; set; }

        public int? C012_ID { get; set; }

        public Guid? C015_ID { get; set; }

        public int? C003_DfeQtdePendente { get; set; }

        public DateTime? C003_DfeUltimaComunicacao { get; set; }

        public bool? C003_DfeIsBloqueio { get; set; }

        public int? C003_CRT { get; set; }

        public bool? C003_CertificadoNoBanco { get; set; }

        public DateTime? C003_VencimentoCertificado { get; set; }

        public bool? C003_IsAutomacao { get; set; }

        public int? C003_AutomacaoModelo { get; set; }

        /// <summary>
        /// These two have no StringLength, so the model sets no length limit on their columns.
        /// </summary>
        public string C003_AutomacaoTipoComunicacao { get; set; }
        public string C003_AutomacaoModeloNome { get; set; }

        /// <summary>
        /// A single reference rather than a collection, so the constructor does not create it and
        /// it stays null until loaded or set.
        /// </summary>
        public virtual L001EntityHostAddress L001EntityHostAddress { get; set; }
        public virtual ICollection<R001_C002XC003> R001_C002XC003 { get; set; }
        public virtual ICollection<R008_ER_SC_Modules> R008_ER_SC_Modules { get; set; }
        public virtual ICollection<R004_C003XC006> R004_C003XC006 { get; set; }
        public virtual ICollection<R012_S015xC003> R012_S015xC003 { get; set; }
        public virtual ICollection<S016_Sistema_Status> S016_Sistema_Status { get; set; }
        public virtual ICollection<S018_Backup_Restore_Clientes> S018_Backup_Restore_Clientes { get; set; }
        public virtual ICollection<C022_Supplies> C022_Supplies_Fuel_Station { get; set; }
        public virtual ICollection<C022_Supplies> C022_Supplies_Employeen { get; set; }
        public virtual ICollection<C023_Inspection> C023_Inspection_Condutor { get; set; }
        public virtual ICollection<C023_Inspection> C023_Inspection_Responsible { get; set; }
        public virtual ICollection<C024_Reviews> C024_Reviews_Responsible { get; set; }
        public virtual ICollection<C024_Reviews> C024_Reviews_Supplier { get; set; }
        public virtual ICollection<C025_Fines> C025_Fines { get; set; }
        public virtual ICollection<C026_Vehicle_Control> C026_Vehicle_Control_Responsible { get; set; }
        public virtual ICollection<C026_Vehicle_Control> C026_Vehicle_Control_Driver { get; set; }
        public virtual ICollection<L005_ReleaseTelemetry> ReleaseTelemetry { get; set; }

        public virtual ICollection<S022_RelatorioGalonamento> S022_RelatorioGalonamento { get; set; }

        public virtual ICollection<POCO.S023_Equipment> S023_Equipamentos { get; set; }
    }
}
