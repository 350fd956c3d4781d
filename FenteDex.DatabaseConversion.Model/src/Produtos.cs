/*
 * Holds one product row in memory. Plain properties carry its columns, with nullable types where a
 * column may be empty. The virtual properties at the end carry the related unit, group, subgroup
 * and CFOP link objects. The constructor gives the link collection an empty HashSet, so no caller
 * has to create it before adding links.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Product record. The key Código is the 14-character product code; Grupo, SubGrupo and
    /// Unidade point at Grupos, SubGrupos and C003_UnidadesDeMedida.
    /// </summary>
    public class Produtos
    {
        public Produtos()
        {
            // A HashSet keeps each link object once, so adding the same instance twice leaves one
            // entry. Two separate instances with equal fields are still two entries.
            this.R001_ProdutosComercializados_CFOP = new HashSet<R001_ProdutosComercializados_CFOP>();
        }

        public string Código { get; set; }
        public Nullable<double> Alíquota { get; set; }
        public string Aplicação { get; set; }
        public Nullable<bool> Comissão { get; set; }
        public Nullable<bool> Composto { get; set; }
        public Nullable<bool> Decimais { get; set; }
        public Nullable<bool> Desconto { get; set; }
        public string Descrição { get; set; }
        /// <summary>
        /// Grupo and SubGrupo are both nullable, so a product may have neither. Nothing here ties
        /// one value to the other.
        /// </summary>
        public Nullable<int> Grupo { get; set; }
        public string OBS { get; set; }
        public Nullable<double> Percentual_Desconto { get; set; }
        public Nullable<double> Qtde_Atual { get; set; }
        public Nullable<double> Qtde_Máxima { get; set; }
        public Nullable<double> Qtde_Mínima { get; set; }
        public Nullable<double> Qtde_Vendida { get; set; }
        public Nullable<bool> Serviço { get; set; }
        public string Situação_Tributária { get; set; }
        public Nullable<int> SubGrupo { get; set; }
        public string Unidade { get; set; }
        public Nullable<double> Valor_Custo { get; set; }
        public Nullable<double> Valor_Custo_Médio { get; set; }
        /// <summary>
        /// Valor_Venda is decimal while the cost and quantity columns are double, so C# needs an
        /// explicit conversion to mix them in arithmetic.
        /// </summary>
        public Nullable<decimal> Valor_Venda { get; set; }
        public Nullable<double> Venda_Média_Trimestral { get; set; }
        public Nullable<bool> Arquivo_Morto { get; set; }
        public Nullable<int> QtdeMaximaPorItemECF { get; set; }
        public Nullable<double> Qtde_Almoxarifado { get; set; }
        public Nullable<double> QtdeFixaPrateleira { get; set; }
        public string IAT { get; set; }
        public string IPPT { get; set; }
        public string CST_Entrada { get; set; }
        public string CST_Saida { get; set; }
        public string TipoTributacao_PISCOFINS { get; set; }
        /// <summary>
        /// From OrigemDaCompra on, the value-type columns are not nullable: a new Produtos has 0 or
        /// false there, while its string columns start null.
        /// </summary>
        public int OrigemDaCompra { get; set; }
        public double MargemDeLucro { get; set; }
        public bool IsCombustivel { get; set; }
        public string PISCOFINS_CST_Entrada { get; set; }
        public string PISCOFINS_CST_Saida { get; set; }
        public string TipoDeItemParaSPEDFISCAL { get; set; }
        public decimal ValorDePauta { get; set; }
        public double TaxaDoICMSDePauta { get; set; }
        public string NCM { get; set; }
        public string BonificacaoBrinde_Tipo { get; set; }
        public int BonificacaoBrinde_Qtde { get; set; }
        public int BonificacaoBrinde_Pontos { get; set; }
        public bool BonificacaoBrinde_IsPermitir { get; set; }
        public string COFINS_CST_Entrada { get; set; }
        public string COFINS_CST_Saida { get; set; }
        public string CodigoDeBarra { get; set; }

        public virtual C003_UnidadesDeMedida C003_UnidadesDeMedida { get; set; }
        public virtual Grupos Grupos { get; set; }
        public virtual SubGrupos SubGrupos { get; set; }
        /// <summary>
        /// Each link points back through its Produtos property and also to an S010_CFOP, whose own
        /// collection can hold the same link objects.
        /// </summary>
        public virtual ICollection<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
    }
}
