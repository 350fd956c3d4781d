/*
 * Tank row linked to a Produtos entry, a C003 unit, a C027 automation, Bombas, L015 and L023
 * medidor rows, Lista_Entradas_Combustiveis and two saldo collections. It also links to three
 * Plano_de_Contas entries. The class only holds data: most quantities, prices and rates are
 * nullable doubles, so a missing figure stays null. Its navigation collections are created empty
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de Tanques
    /// </summary>
    public class Tanques
    {
        /// <summary>
        /// Six collections start as empty HashSets, so a new tank can take related rows at once and
        /// enumeration on a fresh object meets no null.
        /// </summary>
        public Tanques()
        {
            this.Bombas = new HashSet<Bombas>();
            this.L015_Inventario_MedidorTanque = new HashSet<L015_Inventario_MedidorTanque>();
            this.L023_Descarga_MedidorTanque = new HashSet<L023_Descarga_MedidorTanque>();
            this.Lista_Entradas_Combustiveis = new HashSet<Lista_Entradas_Combustiveis>();
            this.Saldo_dos_Tanques = new HashSet<Saldo_dos_Tanques>();
            this.Saldo_em_Estoque_Combustiveis = new HashSet<Saldo_em_Estoque_Combustiveis>();
        }

        public string Codigo { get; set; }
        public int ID { get; set; }
        public Nullable<double> Aliquota { get; set; }
        public Nullable<System.DateTime> Data_Ultima_Entrada { get; set; }
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable quantity: a tank with no recorded figure reads null here, not 0, so sums over
        /// tanks must handle missing values.
        /// </summary>
        public Nullable<double> Qtde_Atual { get; set; }
        public Nullable<double> Qtde_Maxima { get; set; }
        public Nullable<double> Qtde_Vendida { get; set; }
        /// <summary>
        /// Each Plano_Conta_* string pairs by suffix with a Plano_de_Contas_* navigation below, so
        /// the three accounts appear both as text and as related objects.
        /// </summary>
        public string Plano_Conta_Custo { get; set; }
        public string Plano_Conta_Estoque { get; set; }
        public string Plano_Conta_Venda { get; set; }
        public string Situacao_Tributaria { get; set; }
        public Nullable<double> Valor { get; set; }
        public Nullable<double> Valor_Medio { get; set; }
        public Nullable<int> QtdeMaximaPorItemECF { get; set; }
        /// <summary>
        /// Nullable bool with three states, and null is distinct from false.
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
        /// Non-nullable, so OrigemDaCompra and MargemDeLucro read 0 on a new object instead of null
        /// like most other figures.
        /// </summary>
        public int OrigemDaCompra { get; set; }
        public double MargemDeLucro { get; set; }
        public string IDCombustivel { get; set; }
        public string PISCOFINS_CST_Entrada { get; set; }
        public string PISCOFINS_CST_Saida { get; set; }
        public string TipoDeItemParaSPEDFISCAL { get; set; }
        public string COFINS_CST_Entrada { get; set; }
        public string COFINS_CST_Saida { get; set; }
        public string Codigo_Medidor { get; set; }
        public Nullable<double> Qtde_Monitorador { get; set; }
        public Nullable<System.DateTime> SynchExport_Stamp { get; set; }
        public Nullable<System.DateTime> Data_Ult_Synch_Monit { get; set; }
        public string IDFiltro { get; set; }
        public Nullable<int> C027_ID { get; set; }
        public System.Guid Synch_ID { get; set; }

        // navigation properties
        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual C027_Automacoes C027_Automacoes { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas_Custo { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas_Estoque { get; set; }
        public virtual Plano_de_Contas Plano_de_Contas_Venda { get; set; }
        public virtual Produtos Produtos { get; set; }
        public virtual ICollection<Bombas> Bombas { get; set; }
        public virtual ICollection<L015_Inventario_MedidorTanque> L015_Inventario_MedidorTanque { get; set; }
        public virtual ICollection<L023_Descarga_MedidorTanque> L023_Descarga_MedidorTanque { get; set; }
        public virtual ICollection<Lista_Entradas_Combustiveis> Lista_Entradas_Combustiveis { get; set; }
        public virtual ICollection<Saldo_dos_Tanques> Saldo_dos_Tanques { get; set; }
        public virtual ICollection<Saldo_em_Estoque_Combustiveis> Saldo_em_Estoque_Combustiveis { get; set; }
    }
}
