/*
 * Builds the queries for a source in which product groups exist only as the text column
 * denominacao_categoria of item, so group and subgroup codes are numbered at query time. Grupos
 * and SubGrupos number categories with ROW_NUMBER, and Produtos rebuilds the same number with a
 * count. The two must keep the same ordering and exclusion for a product's grupo to land on its
 * group row. Customer and product codes are likewise renumbered from 1, and employees and
 * suppliers return an empty string instead of a query.
 */
using System;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_Petros : IModel
    {
        #region :: Produtos Grupos ::

        /// <summary>
        /// Grouping runs before ROW_NUMBER, so each distinct category gets one number, counted
        /// alphabetically and shifted by one. The categories 'BEBIDAS' and 'LIMPEZA' become 2 and
        /// 3. Categories starting with COMBUS are removed before numbering, so they take no number.
        /// </summary>
        public string Grupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   (ROW_NUMBER() OVER(ORDER BY denominacao_categoria ASC) + 1 ) AS codigo,");
                Sql.Append("   denominacao_categoria as nome ");
                Sql.Append("FROM ");
                Sql.Append("   item ");
                Sql.Append("WHERE ");
                Sql.Append("   denominacao_categoria NOT LIKE 'COMBUS%' ");
                Sql.Append("GROUP BY ");
                Sql.Append("   denominacao_categoria");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Produtos SubGrupos ::

        /// <summary>
        /// The same numbering as Grupos appears twice, so grupo equals codigo and each category
        /// becomes its own subgroup: 'BEBIDAS' yields (2, 2, 'BEBIDAS').
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   (ROW_NUMBER() OVER(ORDER BY denominacao_categoria ASC) + 1 ) AS grupo,");
                Sql.Append("   (ROW_NUMBER() OVER(ORDER BY denominacao_categoria ASC) + 1 ) AS codigo,");
                Sql.Append("   denominacao_categoria as nome ");
                Sql.Append("FROM ");
                Sql.Append("   item ");
                Sql.Append("WHERE ");
                Sql.Append("   denominacao_categoria NOT LIKE 'COMBUS%' ");
                Sql.Append("GROUP BY ");
                Sql.Append("   denominacao_categoria");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Funcionarios ::

        public String Funcionarios
        {
            get
            {
                return String.Empty;
            }
        }

        #endregion

        #region :: Tabela Fornecedores ::

        public String Fornecedores
        {
            get
            {
                return String.Empty;
            }
        }

        #endregion

        #region :: Tabela Clientes ::

        public String Clientes
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // codigo is a new sequence ordered by the source codigo, so the source code itself
                // is not carried over. The lowest source code becomes 1, the next 2, and so on.
                Sql.Append("    (ROW_NUMBER() OVER(ORDER BY codigo ASC)) AS codigo,");
                Sql.Append("    c.nome, ");
                Sql.Append("    cnpj_cpf AS cpf, ");
                Sql.Append("    num_rg AS rg, ");
                Sql.Append("    nascimento AS data_nasc, ");
                Sql.Append("    celular, ");
                Sql.Append("    data_cadastro AS data_cad, ");
                Sql.Append("    bairro, ");
                Sql.Append("    cep, ");
                Sql.Append("    m.nome AS cidade, ");
                Sql.Append("    m.sigla_uf AS uf, ");
                Sql.Append("    complemento, ");
                Sql.Append("    logradouro, ");
                Sql.Append("    numero, ");
                Sql.Append("    telefone AS fone, ");
                Sql.Append("    inscricao_estadual AS inscr_est, ");
                // Contact, email and fax are null, and bloqueado is 0 for every customer.
                Sql.Append("    (NULL)AS contato, ");
                Sql.Append("    (NULL)AS email, ");
                Sql.Append("    (0) AS bloqueado,");
                Sql.Append("    fantasia_codinome AS nome_reduzido, ");
                Sql.Append("    observacao AS obs, ");
                Sql.Append("    (NULL)AS fax ");
                Sql.Append("FROM ");
                // The left join keeps a customer whose id_municipio has no row in municipio; its
                // cidade and uf come back null.
                Sql.Append("    cliente c LEFT JOIN municipio m ");
                Sql.Append("ON ");
                Sql.Append("    c.id_municipio = m.id_municipio ");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Unidades de Medida ::

        public String UnidadesMedida
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   sigla_unidade AS codigo, ");
                Sql.Append("   sigla_unidade AS descricao ");
                Sql.Append("FROM ");
                Sql.Append("   item ");
                Sql.Append("WHERE ");
                // Rows whose unit is UN or LT are left out. Every other distinct sigla_unidade
                // gives one row that serves as both code and description.
                Sql.Append("   sigla_unidade NOT IN ('UN', 'LT') ");
                Sql.Append("GROUP BY ");
                Sql.Append("   sigla_unidade");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Produtos ::

        public String Produtos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // Product codes are renumbered 1, 2, and so on, in order of the source codigo,
                // after grouping. The original code is kept as the barcode.
                Sql.Append("   (ROW_NUMBER() OVER(ORDER BY codigo ASC)) AS codigo, ");
                Sql.Append("   codigo_original AS codigo_barra, ");
                Sql.Append("   t.aliquota AS tributacao, ");
                Sql.Append("   descricao AS nome, ");
                Sql.Append("   sigla_unidade AS unid_med, ");
                Sql.Append("   preco AS preco_unit, ");
                // Cost 0.00, CST 60, a null NCM and the CFOPs 5.102 inside and 6.102 outside are
                // the same for every product.
                Sql.Append("   (0.00) AS preco_custo, ");
                Sql.Append("   (60) AS cst_tributacao,");
                Sql.Append("   (NULL) AS codigo_ncm, ");
                Sql.Append("   ('5.102') AS cfop_dentro,");
                Sql.Append("   ('6.102') AS cfop_fora, ");
                // A registrador_fiscal of 'II' sets isento and 'FF' sets substituicao. Any other
                // value leaves both flags at 0.
                Sql.Append("   (CASE WHEN t.registrador_fiscal  = 'II' THEN 1 ELSE 0 END) as isento, ");
                Sql.Append("   (CASE WHEN t.registrador_fiscal  = 'FF' THEN 1 ELSE 0 END) as substituicao,");
                // The code that Grupos gives the category: 1 plus the number of category names up
                // to this one in alphabetical order, fuel categories left out as there.
                Sql.Append("   (SELECT COUNT(DISTINCT g.denominacao_categoria) + 1 FROM item AS g WHERE g.denominacao_categoria NOT LIKE 'COMBUS%' AND g.denominacao_categoria <= i.denominacao_categoria) AS grupo ");
                Sql.Append("FROM ");
                // The inner join drops any item whose id_tipo_tributacao_ecf has no row in
                // tipo_tributacao_ecf.
                Sql.Append("   item AS i INNER JOIN tipo_tributacao_ecf AS t ");
                Sql.Append("ON ");
                Sql.Append("   i.id_tipo_tributacao_ecf = t.id_tipo_tributacao_ecf ");
                Sql.Append("WHERE ");
                Sql.Append("   i.denominacao_categoria not like ('COMBU%') AND ");
                // Items whose codigo equals the empty string are dropped before numbering. A null
                // codigo fails the comparison and is dropped too.
                Sql.Append("   codigo <> '' ");
                Sql.Append("GROUP BY ");
                // Grouping on every selected source column folds items repeated with identical
                // values into one product, so such duplicates do not take separate numbers.
                Sql.Append("   codigo,codigo_original,registrador_fiscal,descricao,sigla_unidade,preco, ");
                Sql.Append("   t.registrador_fiscal,t.aliquota, i.denominacao_categoria");

                return Sql.ToString();
            }
        }

        #endregion

    }
}
