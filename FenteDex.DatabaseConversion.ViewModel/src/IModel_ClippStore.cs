/*
 * Gives the same set of query properties for a database with uppercase TB_ tables. Its AS aliases
 * rename columns to codigo, nome, grupo and the other names the AutoSystem queries return. Every
 * getter builds its string fresh, and there is no shared state. The three people properties return
 * an empty string instead of a query.
 */
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_ClippStore : IModel
    {
        public string Grupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                // Adds 1 to the group id, so ID_GRUPO 0 becomes codigo 1. Produtos applies the
                // same +1 to id_grupo, so a product's grupo matches the codigo produced here.
                sb.Append("   ID_GRUPO + 1 AS codigo, ");
                sb.Append("   DESCRICAO AS nome ");
                sb.Append("FROM ");
                sb.Append("   TB_EST_GRUPO ");
                sb.Append("ORDER BY ");
                sb.Append("   ID_GRUPO ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Reads no subgroup table. Each group comes back as its own single subgroup, with codigo
        /// and grupo both set to ID_GRUPO + 1.
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   ID_GRUPO + 1 AS codigo, ");
                sb.Append("   ID_GRUPO + 1 AS grupo, ");
                sb.Append("   DESCRICAO AS nome ");
                sb.Append("FROM ");
                sb.Append("   TB_EST_GRUPO ");
                sb.Append("ORDER BY ");
                sb.Append("   ID_GRUPO ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns an empty string rather than SQL, and so do Fornecedores and Clientes.
        /// </summary>
        public string Funcionarios
        {
            get
            {
                return string.Empty;
            }
        }

        public string Fornecedores
        {
            get
            {
                return string.Empty;
            }
        }

        public string Clientes
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Has no ORDER BY, so row order is left to the database.
        /// </summary>
        public string UnidadesMedida
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   UNIDADE AS codigo, DESCRICAO AS descricao ");
                sb.Append("FROM ");
                sb.Append("   TB_UNI_MEDIDA ");

                return sb.ToString();
            }
        }

        public string Produtos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   p.id_estoque AS codigo, PE.cod_barra AS codigo_barra, ");
                // id_cti passes through unless it is one of the three listed values, which become
                // 0. Those values instead set the flags below: an id_cti of '004' gives tributacao
                // 0, isento 1 and substituicao 0.
                sb.Append("   (CASE WHEN (P.id_cti NOT IN ('002', '004', 'X02')) THEN P.id_cti ELSE 0 END) AS tributacao, ");
                sb.Append("   p.descricao AS nome, P.id_grupo + 1 AS grupo, ");
                sb.Append("   p.uni_medida AS unid_med, P.prc_custo AS preco_custo, P.prc_venda AS preco_unit, ");
                // Both cfop columns are literals, the same on every row.
                sb.Append("   PE.cst AS cst_tributacao, PE.cod_ncm AS codigo_ncm, ('5.102') AS cfop_dentro, ('6.102') AS cfop_fora, ");
                sb.Append("   (CASE WHEN P.id_cti = '004' THEN 1 ELSE 0 END) AS isento, ");
                sb.Append("   (CASE WHEN (P.id_cti IN('002', 'X02')) THEN 1 ELSE 0 END) AS substituicao ");
                sb.Append("FROM ");
                // The INNER JOIN keeps only TB_ESTOQUE rows that have a matching tb_est_produto
                // row. There is no WHERE filter.
                sb.Append("   TB_ESTOQUE P INNER JOIN tb_est_produto PE ");
                sb.Append("ON ");
                sb.Append("   P.id_estoque = PE.id_identificador ");

                return sb.ToString();
            }
        }
    }
}
