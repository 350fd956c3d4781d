/*
 * Entity for one sale code, with its date, its employee, optional fiscal printer and cash register
 * ids, a single Movimentacoes navigation and the collections of cash-book, consumption, payment,
 * change and ticket records that refer to it.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// One sale code (table [Códigos de Vendas]); the sale's movements, payment images, cash-book
    /// entries and tickets refer to its Codigo.
    /// </summary>
    public class Codigos_de_Vendas
    {
        /// <summary>
        /// All five collections start as empty HashSets, so records can be added to a new sale code
        /// before it is saved.
        /// </summary>
        public Codigos_de_Vendas()
        {
            this.L030_MC_LivroCaixa = new HashSet<L030_MC_LivroCaixa>();
            this.S009_MediaDeConsumoPorPlaca = new HashSet<S009_MediaDeConsumoPorPlaca>();
            this.T011_ImagemDosMeiosDePagtoUtilizados = new HashSet<T011_ImagemDosMeiosDePagtoUtilizados>();
            this.T012_ImagemDosMeiosDeTrocoUtilizados = new HashSet<T012_ImagemDosMeiosDeTrocoUtilizados>();
            this.T036_Ticket = new HashSet<T036_Ticket>();
        }

        public int Codigo { get; set; }

        /// <summary>
        /// Data, IDECF and IDCaixa are nullable, so a sale code may have no date, fiscal printer or
        /// cash register.
        /// </summary>
        public Nullable<System.DateTime> Data { get; set; }

        [StringLength(6)]
        public string IDFuncionario { get; set; }

        public Nullable<int> IDECF { get; set; }

        public Nullable<int> IDCaixa { get; set; }

        public virtual Funcionarios Funcionarios { get; set; }

        public virtual Impressoras_Fiscais Impressoras_Fiscais { get; set; }

        /// <summary>
        /// Movimentacoes is a single reference, unlike the collections below it.
        /// </summary>
        public virtual Movimentacoes Movimentacoes { get; set; }

        public virtual ICollection<L030_MC_LivroCaixa> L030_MC_LivroCaixa { get; set; }

        public virtual ICollection<S009_MediaDeConsumoPorPlaca> S009_MediaDeConsumoPorPlaca { get; set; }

        public virtual ICollection<T011_ImagemDosMeiosDePagtoUtilizados> T011_ImagemDosMeiosDePagtoUtilizados { get; set; }

        public virtual ICollection<T012_ImagemDosMeiosDeTrocoUtilizados> T012_ImagemDosMeiosDeTrocoUtilizados { get; set; }

        public virtual ICollection<T036_Ticket> T036_Ticket { get; set; }
    }
}
