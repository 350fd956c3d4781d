/*
 * Maps a customer row from Clientes, keyed by a six-character Código, with address, documents,
 * credit figures and flags. It also holds collections of the customer's custom prices, dependents,
 * per-nozzle price changes and sales. Most flag columns are nullable bools, so null is a third
 * state beside true and false that callers must handle. Per Model, deleting a customer cascades to
 * its custom prices and dependents. Its per-nozzle price changes and sales are linked by optional
 * keys with no cascade configured.
 */
namespace FenteDex.SuperManager.ContextModel
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("Clientes")]
    public class Clientes
    {
        /// <summary>
        /// All four collections start empty, so related rows can be attached to a new customer
        /// before saving.
        /// </summary>
        public Clientes()
        {
            this.Clientes___Valores_Personalizados = new HashSet<Clientes___Valores_Personalizados>();
            this.Dependentes = new HashSet<Dependentes>();
            this.L035_PersonalizacaoDePrecoNoBico = new HashSet<L035_PersonalizacaoDePrecoNoBico>();
            this.Movimentações_em_Vendas = new HashSet<Movimentações_em_Vendas>();
        }

        [Key]
        [StringLength(6)]
        [Column("Código")]
        public string Código { get; set; }

        [StringLength(30)]
        [Column("Bairro")]
        public string Bairro { get; set; }

        [Column("Bloqueado")]
        public bool? Bloqueado { get; set; }

        [StringLength(10)]
        [Column("CEP")]
        public string CEP { get; set; }

        [StringLength(18)]
        [Column("CGC")]
        public string CGC { get; set; }

        [Column("Cheque")]
        public bool? Cheque { get; set; }

        [StringLength(60)]
        [Column("Cidade")]
        public string Cidade { get; set; }

        [StringLength(20)]
        [Column("Contato")]
        public string Contato { get; set; }

        [StringLength(14)]
        [Column("CPF")]
        public string CPF { get; set; }

        [Column("EMail")]
        public string EMail { get; set; }

        [StringLength(60)]
        [Column("Endereço")]
        public string Endereço { get; set; }

        [StringLength(18)]
        [Column("IE")]
        public string IE { get; set; }

        /// <summary>
        /// Model stores this as decimal(19,4), so a limit such as 1500.2575 keeps all four decimal
        /// places.
        /// </summary>
        [Column("Limite")]
        public decimal? Limite { get; set; }

        [StringLength(60)]
        [Column("Nome")]
        public string Nome { get; set; }

        [Column("Requisição")]
        public bool? Requisição { get; set; }

        [StringLength(18)]
        [Column("RG")]
        public string RG { get; set; }

        [Column("Saldo")]
        public decimal? Saldo { get; set; }

        [StringLength(2)]
        [Column("UF")]
        public string UF { get; set; }

        [Column("Vale_Cliente")]
        public bool? Vale_Cliente { get; set; }

        [Column("Vale_Frete")]
        public bool? Vale_Frete { get; set; }

        [Column("Arquivo_Morto")]
        public bool? Arquivo_Morto { get; set; }

        [Column("ClienteEspecial")]
        public bool? ClienteEspecial { get; set; }

        /// <summary>
        /// Required, so validation on save fails when it is null or empty, while the other text
        /// columns may be left out.
        /// </summary>
        [Required]
        [StringLength(10)]
        [Column("Numero")]
        public string Numero { get; set; }

        /// <summary>
        /// Non-nullable, unlike the other flags, so a NULL in this column cannot be loaded.
        /// </summary>
        [Column("IsValorPersonalizadoSetaBico")]
        public bool IsValorPersonalizadoSetaBico { get; set; }

        public virtual ICollection<Clientes___Valores_Personalizados> Clientes___Valores_Personalizados { get; set; }

        public virtual ICollection<Dependentes> Dependentes { get; set; }

        public virtual ICollection<L035_PersonalizacaoDePrecoNoBico> L035_PersonalizacaoDePrecoNoBico { get; set; }

        public virtual ICollection<Movimentações_em_Vendas> Movimentações_em_Vendas { get; set; }
    }
}
