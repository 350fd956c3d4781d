/*
 * Maps one row of the Bombas table to an Entity Framework entity keyed by the three-character
 * Código. It holds price, meter and status columns, plus links to its automation unit, its tank
 * and its automation sales records. The foreign keys behind those links are wired in
 * Model.OnModelCreating, not here: Tanque, C027_ID and the Bomba column on the sales records.
 */
namespace FenteDex.SuperManager.ContextModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Bombas")]
    public class Bombas
    {
        /// <summary>
        /// Starts the sales collection as an empty HashSet, so new records can be added before any
        /// are loaded without a null check.
        /// </summary>
        public Bombas()
        {
            this.Movimentações_em_Vendas___Automação = new HashSet<Movimentações_em_Vendas___Automação>();
        }

        [Key]
        [StringLength(3)]
        [Column("Código")]
        public string Código { get; set; }

        /// <summary>
        /// Model.OnModelCreating also uses this as the foreign key to Tanques; a null value leaves
        /// the pump with no tank.
        /// </summary>
        [StringLength(3)]
        [Column("Tanque")]
        public string Tanque { get; set; }

        [Column("Valor")]
        public Nullable<double> Valor { get; set; }

        [StringLength(10)]
        [Column("Código_Automação")]
        public string Código_Automação { get; set; }

        [Column("Último_Encerrante")]
        public Nullable<double> Último_Encerrante { get; set; }

        [StringLength(1)]
        [Column("BicoFisico")]
        public string BicoFisico { get; set; }

        [Column("Desativado")]
        public Nullable<bool> Desativado { get; set; }

        public virtual C027_Automacoes C027_Automacoes { get; set; }

        public virtual ICollection<Movimentações_em_Vendas___Automação> Movimentações_em_Vendas___Automação { get; set; }

        public virtual Tanques Tanques { get; set; }

        [Required]
        [Column("IsAbastecendo")]
        public bool IsAbastecendo { get; set; }

        [Required]
        [Column("IsBombaMecanica")]
        public bool IsBombaMecanica { get; set; }

        [Required]
        [Column("IsBloqueado")]
        public bool IsBloqueado { get; set; }

        [Required]
        [Column("IDBomba")]
        [StringLength(3)]
        public string IDBomba { get; set; }

        [Column("BicosAtreladoSensor"),StringLength(20)]
        public string BicosAtreladoSensor { get; set; }

        [Column("IDIdentFID_Cliente"), StringLength(20)]
        public string IDIdentFID_Cliente { get; set; }

        [Required]
        [Column("IsControlaEncerrante")]
        public bool IsControlaEncerrante { get; set; }

        [Required]
        [Column("IsBloquearAutomacao")]
        public bool IsBloquearAutomacao { get; set; }

        /// <summary>
        /// Unlike Valor this is a plain double, so the column must hold no NULL for the row to
        /// load.
        /// </summary>
        [Column("ValorPersonalizado")]
        public double ValorPersonalizado { get; set; }

        [Column("DateChangePrice")]
        public Nullable<DateTime> DateChangePrice { get; set; }

        [Column("DateCheckPrice")]
        public Nullable<DateTime> DateCheckPrice { get; set; }

        /// <summary>
        /// Nullable foreign key to C027_Automacoes. It has no Column attribute, so the column name
        /// follows the property name.
        /// </summary>
        public Nullable<int> C027_ID { get; set; }

        public int QtdeCasasVpl { get; set; }
    }
}
