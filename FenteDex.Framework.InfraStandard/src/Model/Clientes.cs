/*
 * Defines the customer entity: text columns with length limits, three-state flags and amounts, and
 * navigation properties to related records. Data annotations such as StringLength and Required
 * only describe limits, which a validator checks later; assigning a property never checks them.
 * The constructor gives each collection navigation an empty set, while the single reference
 * navigation stays null until something assigns it.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Customer record keyed by a code of at most 6 characters (column Código).
    /// </summary>
    public class Clientes
    {
        /// <summary>
        /// Each of the eleven collection properties starts as an empty HashSet, so code can add
        /// related rows to a new customer at once; without this, Add on them would throw
        /// NullReferenceException.
        /// </summary>
        public Clientes()
        {
            this.C001_Clientes_DiasDeFaturamento = new HashSet<C001_Clientes_DiasDeFaturamento>();
            this.C011_Clientes_AutorizadosDownloadXML = new HashSet<C011_Clientes_AutorizadosDownloadXML>();
            this.C013_CartoesFidelidade = new HashSet<C013_CartoesFidelidade>();
            this.Clientes_Valores_Personalizados = new HashSet<Clientes_Valores_Personalizados>();
            this.Contas_a_Receber = new HashSet<Contas_a_Receber>();
            this.Dependentes = new HashSet<Dependentes>();
            this.Faturas = new HashSet<Faturas>();
            this.L035_PersonalizacaoDePrecoNoBico = new HashSet<L035_PersonalizacaoDePrecoNoBico>();
            this.Movimentacoes_em_Cheques = new HashSet<Movimentacoes_em_Cheques>();
            this.Movimentacoes_em_Vendas = new HashSet<Movimentacoes_em_Vendas>();
            this.T018_BoletosEmitidos = new HashSet<T018_BoletosEmitidos>();
        }

        /// <summary>
        /// A seven-character code can still be assigned here; the limit is reported only when the
        /// object is validated against its annotations.
        /// </summary>
        [StringLength(6)]
        public string Codigo { get; set; }

        [StringLength(60)]
        public string Nome { get; set; }

        [StringLength(60)]
        public string Endereço { get; set; }

        /// <summary>
        /// Required, unlike the other address fields.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string Numero { get; set; }

        [StringLength(60)]
        public string Complemento { get; set; }

        [StringLength(30)]
        public string Bairro { get; set; }

        [StringLength(60)]
        public string Cidade { get; set; }

        [StringLength(2)]
        public string UF { get; set; }

        [StringLength(10)]
        public string CEP { get; set; }

        [StringLength(18)]
        public string CGC { get; set; }

        [StringLength(14)]
        public string CPF { get; set; }

        [StringLength(18)]
        public string IE { get; set; }

        [StringLength(18)]
        public string RG { get; set; }

        [StringLength(20)]
        public string Contato { get; set; }

        /// <summary>
        /// One or more addresses separated by ';'.
        /// </summary>
        public string EMail { get; set; }

        /// <summary>
        /// These flags are three-state: null is neither true nor false, so every reader must choose
        /// how to treat a missing value, and the constructor leaves them all null.
        /// </summary>
        public Nullable<bool> Bloqueado { get; set; }

        public Nullable<bool> Cheque { get; set; }

        public Nullable<bool> Requisição { get; set; }

        public Nullable<bool> Vale_Cliente { get; set; }

        public Nullable<bool> Vale_Frete { get; set; }

        public Nullable<bool> Arquivo_Morto { get; set; }

        public Nullable<bool> ClienteEspecial { get; set; }

        /// <summary>
        /// Money columns; null differs from zero.
        /// </summary>
        public Nullable<decimal> Limite { get; set; }

        public Nullable<decimal> Saldo { get; set; }

        /// <summary>
        /// Unlike the nullable flags above, this one cannot be null and starts as false on a new
        /// instance.
        /// </summary>
        public bool IsValorPersonalizadoSetaBico { get; set; }

        /// <summary>
        /// Stays null on a new customer; the constructor sets no value here.
        /// </summary>
        public Nullable<int> C018_ID { get; set; }

        public Nullable<System.DateTime> SynchPS_Stamp { get; set; }

        /// <summary>
        /// This reference navigation is the only one the constructor leaves null, so code must
        /// check it before reading its members.
        /// </summary>
        public virtual C018_PersonalizacaoVectoCliente C018_PersonalizacaoVectoCliente { get; set; }

        public virtual ICollection<C001_Clientes_DiasDeFaturamento> C001_Clientes_DiasDeFaturamento { get; set; }

        public virtual ICollection<C011_Clientes_AutorizadosDownloadXML> C011_Clientes_AutorizadosDownloadXML { get; set; }

        public virtual ICollection<C013_CartoesFidelidade> C013_CartoesFidelidade { get; set; }

        public virtual ICollection<Clientes_Valores_Personalizados> Clientes_Valores_Personalizados { get; set; }

        public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }

        public virtual ICollection<Dependentes> Dependentes { get; set; }

        public virtual ICollection<Faturas> Faturas { get; set; }

        public virtual ICollection<L035_PersonalizacaoDePrecoNoBico> L035_PersonalizacaoDePrecoNoBico { get; set; }

        public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }

        public virtual ICollection<Movimentacoes_em_Vendas> Movimentacoes_em_Vendas { get; set; }

        /// <summary>
        /// Like the other collections, this one can be replaced through its public setter,
        /// including with null, after construction.
        /// </summary>
        public virtual ICollection<T018_BoletosEmitidos> T018_BoletosEmitidos { get; set; }
    }
}
