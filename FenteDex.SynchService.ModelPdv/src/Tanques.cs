/*
 * Entity mapped to the Tanques table and keyed by string Código. It carries quantity and price
 * fields, tax and PIS/COFINS codes, Plano_Conta strings and an optional IDReguaDeMedicao. It links
 * to one Produtos, one C003_UnidadesDeMedida, one TabelaReguaMedicao and three Plano_de_Contas
 * navigations. It also has collections of Bombas, Terceiros___Abastecimentos, Terceiros___Estoque,
 * Saldo_em_Estoque___Combustíveis, L023_Descarga_MedidorTanque and Lista_Entradas_Combustíveis,
 * and the constructor makes each of these an empty set.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Collections.Generic;
    
    [Table("Tanques")]
    public partial class Tanques
    {
        public Tanques()
        {
            this.Bombas = new HashSet<Bombas>();
            this.Terceiros___Abastecimentos = new HashSet<Terceiros___Abastecimentos>();
            this.Terceiros___Estoque = new HashSet<Terceiros___Estoque>();
            this.Saldo_em_Estoque___Combustíveis = new HashSet<Saldo_em_Estoque___Combustíveis>();
            this.L023_Descarga_MedidorTanque = new HashSet<L023_Descarga_MedidorTanque>();
            this.Lista_Entradas_Combustíveis = new HashSet<Lista_Entradas_Combustíveis>();
        }
    
        /// <summary>
        /// Código, a string, is the key; the int ID further down is not marked as a key.
        /// </summary>
        [Key]
        public string Código { get; set; }
        public Nullable<double> Alíquota { get; set; }
        public Nullable<System.DateTime> Data_Última_Entrada { get; set; }
        public string Descrição { get; set; }
        /// <summary>
        /// Quantities are nullable doubles, so code reading Qtde_Atual, Qtde_Máxima or Qtde_Vendida
        /// must handle null and accept binary rounding in sums.
        /// </summary>
        public Nullable<double> Qtde_Atual { get; set; }
        public Nullable<double> Qtde_Máxima { get; set; }
        public Nullable<double> Qtde_Vendida { get; set; }
        /// <summary>
        /// Three Plano_Conta strings sit beside three Plano_de_Contas navigations, and no attribute
        /// in this class says which string pairs with which navigation.
        /// </summary>
        public string Plano_Conta_Custo { get; set; }
        public string Plano_Conta_Estoque { get; set; }
        public string Plano_Conta_Venda { get; set; }
        public string Situação_Tributária { get; set; }
        public Nullable<double> Valor { get; set; }
        public Nullable<double> Valor_Médio { get; set; }
        public Nullable<int> QtdeMaximaPorItemECF { get; set; }
        /// <summary>
        /// Desativado is a nullable bool, so null, false and true are three distinct stored states;
        /// a check like == true treats null the same as false.
        /// </summary>
        public Nullable<bool> Desativado { get; set; }
        public string GTIN { get; set; }
        public string IAT { get; set; }
        public string IPPT { get; set; }
        public string Unidade { get; set; }
        public string CST_Entrada { get; set; }
        public string CST_Saida { get; set; }
        public string TipoTributacao_PISCOFINS { get; set; }
        /// <summary>
        /// OrigemDaCompra and MargemDeLucro are non-nullable, so an unset value is stored as 0.
        /// </summary>
        public int OrigemDaCompra { get; set; }
        public double MargemDeLucro { get; set; }
        public string IDCombustivel { get; set; }
        public string PISCOFINS_CST_Entrada { get; set; }
        public string PISCOFINS_CST_Saida { get; set; }
        public string TipoDeItemParaSPEDFISCAL { get; set; }
        public string COFINS_CST_Entrada { get; set; }
        public string COFINS_CST_Saida { get; set; }
        public Nullable<int> IDReguaDeMedicao { get; set; }
        public int ID { get; set; }
        public string Codigo_Medidor { get; set; }
        public Nullable<double> Qtde_Monitorador { get; set; }
        /// <summary>
        /// SynchExport_Stamp may be null; unlike several other entities here, this class has no
        /// Synch_ID Guid.
        /// </summary>
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
    
        public virtual ICollection<Bombas> Bombas { get; set; }
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas1 { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas2 { get; set; }
        public virtual Produtos Produtos { get; set; }
        public virtual ICollection<Terceiros___Abastecimentos> Terceiros___Abastecimentos { get; set; }
        public virtual ICollection<Terceiros___Estoque> Terceiros___Estoque { get; set; }
        public virtual ICollection<Saldo_em_Estoque___Combustíveis> Saldo_em_Estoque___Combustíveis { get; set; }
        public virtual TabelaReguaMedicao TabelaReguaMedicao { get; set; }
        public virtual ICollection<L023_Descarga_MedidorTanque> L023_Descarga_MedidorTanque { get; set; }
        public virtual ICollection<Lista_Entradas_Combustíveis> Lista_Entradas_Combustíveis { get; set; }
    }
}
