/*
 * Builds the queries for a source in which product groups exist only as the text DES_SUBGRUPO_ITEM
 * of tab_item. That text serves as group code, subgroup code and each product's grupo, so products
 * and groups match by text instead of by number. Units are also taken as the distinct signs used
 * in tab_item. Employees and suppliers return an empty string, and each property builds a fresh
 * string on every get.
 */
using System;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_Resende_PDV : IModel
    {
        #region :: Produtos Grupos ::

        /// <summary>
        /// Gives one row per distinct description, used as both code and name.
        /// </summary>
        public string Grupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("     DES_SUBGRUPO_ITEM AS codigo, ");
                Sql.Append("     DES_SUBGRUPO_ITEM AS nome ");
                Sql.Append("FROM ");
                Sql.Append("     tab_item ");
                Sql.Append("GROUP BY ");
                Sql.Append("     DES_SUBGRUPO_ITEM");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Produtos SubGrupos ::

        /// <summary>
        /// The same column fills grupo, codigo and nome, so each group is its own subgroup and
        /// lines up with the rows from Grupos.
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("     DES_SUBGRUPO_ITEM AS grupo, ");
                Sql.Append("     DES_SUBGRUPO_ITEM AS codigo, ");
                Sql.Append("     DES_SUBGRUPO_ITEM AS nome ");
                Sql.Append("FROM ");
                Sql.Append("     tab_item ");
                Sql.Append("GROUP BY ");
                Sql.Append("     DES_SUBGRUPO_ITEM");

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
                Sql.Append("     COD_CLIENTE AS codigo, NOM_BAIRRO AS bairro, NUM_CEP AS cep, ");
                // No registration date is read from tab_cliente. Casting 'NOW' to a date fills
                // data_cad with the date the query runs, so every customer gets the same date.
                Sql.Append("     NOM_CIDADE AS cidade, NUM_CNPJ_CPF AS cpf, CAST('NOW' AS date) AS data_cad, ");
                Sql.Append("     DTA_NASCIMENTO AS data_nasc,'' AS contato,DES_EMAIL AS email, ");
                // NUM_IE_RG fills inscr_est here and rg further down, so both aliases carry the
                // same value.
                Sql.Append("     NUM_IE_RG AS inscr_est, ");
                Sql.Append("     DES_LOGRADOURO AS logradouro,NUM_LOGRADOURO AS numero, ");
                Sql.Append("     NOM_CLIENTE AS nome, '' AS nome_reduzido,DES_OBSERVACAO AS obs, ");
                Sql.Append("     NUM_IE_RG AS rg, ");
                Sql.Append("     NUM_TELEFONE AS fone, '' AS fax, ");
                // bloqueado is 0 only when the trimmed IND_BLOQUEADO is 'N'. Any other value, null
                // included, marks the customer blocked, so 'N ' gives 0 and 'S' gives 1.
                Sql.Append("     CASE WHEN TRIM(IND_BLOQUEADO) = 'N' THEN 0 ELSE 1 END AS bloqueado,");
                Sql.Append("     '' AS celular,SGL_ESTADO AS uf,DES_COMPLEMENTO AS complemento ");
                Sql.Append("FROM ");
                Sql.Append("     tab_cliente");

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
                Sql.Append("     SGL_UNIDADE AS codigo,");
                Sql.Append("     SGL_UNIDADE AS descricao ");
                Sql.Append("FROM ");
                Sql.Append("     tab_item ");
                Sql.Append("GROUP BY ");
                Sql.Append("     SGL_UNIDADE");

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
                Sql.Append("     COD_ITEM AS codigo,COD_BARRA AS codigo_barra,");
                // tributacao is numeric only when the trimmed code is all digits: '17' gives 17.
                // 'FF' gives 0 with substituicao 1, and 'II' gives 0 with isento 1.
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) SIMILAR TO '[0-9]+' THEN CAST(COD_REGISTRADOR_FISCAL AS INTEGER) ELSE 0 END AS tributacao,");
                Sql.Append("     DES_ITEM AS nome,SGL_UNIDADE AS unid_med,VAL_PRECO_A AS preco_unit,");
                Sql.Append("     0 AS preco_custo,60 AS cst_tributacao,COD_NCM AS codigo_ncm,");
                Sql.Append("     '5.102' AS cfop_dentro,'6.102' AS cfop_fora,");
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) = 'II' THEN 1 ELSE 0 END AS isento,");
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) = 'FF' THEN 1 ELSE 0 END AS substituicao,");
                Sql.Append("     DES_SUBGRUPO_ITEM AS grupo ");
                Sql.Append("FROM ");
                Sql.Append("     tab_item ");
                Sql.Append("WHERE ");
                // Only item rows whose COD_CLIENTE is 0 are read.
                Sql.Append("     COD_CLIENTE = 0 ");
                Sql.Append("GROUP BY ");
                // Every non-aggregate output has to appear in the grouping, so each CASE is
                // repeated here. Item rows identical in all these values collapse to one product.
                Sql.Append("     COD_ITEM,COD_BARRA,DES_ITEM,SGL_UNIDADE,VAL_PRECO_A,COD_NCM,DES_SUBGRUPO_ITEM,");
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) = 'II' THEN 1 ELSE 0 END,");
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) = 'FF' THEN 1 ELSE 0 END,");
                Sql.Append("     CASE WHEN TRIM(COD_REGISTRADOR_FISCAL) SIMILAR TO '[0-9]+' THEN CAST(COD_REGISTRADOR_FISCAL AS INTEGER) ELSE 0 END ");
                Sql.Append("ORDER BY ");
                Sql.Append("     COD_ITEM ASC");

                return Sql.ToString();
            }
        }

        #endregion

    }
}
