/*
 * Supplies the SELECT statements that read one source database's product groups, subgroups,
 * employees, suppliers, customers, units and products. Each statement renames its columns to the
 * lowercase aliases the other IModel classes here also use, such as codigo, nome, cpf and grupo.
 * Every property builds its text with a new StringBuilder on each get, so the class holds no state
 * and the properties can be read in any order. Columns the source lacks are filled with constants.
 * Groups whose description starts with COMBUST are left out of the group, subgroup and product
 * queries alike.
 */
using System;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_Opcao : IModel
    {
        #region :: Produtos Grupos ::

        /// <summary>
        /// Lists each group by its numeric COD_GRUPO, ordered by that code, so the codes reach the
        /// target unchanged and Produtos can point at them through g.COD_GRUPO.
        /// </summary>
        public string Grupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   COD_GRUPO as codigo,");
                Sql.Append("   DESC_GRUPO as nome ");
                Sql.Append("FROM ");
                Sql.Append("   GRUPO_PRODUTO ");
                Sql.Append("WHERE ");
                // The prefix match drops every description beginning with COMBUST. NOT LIKE is not
                // true for a null description, so a group with no description is dropped as well.
                Sql.Append("   DESC_GRUPO NOT LIKE 'COMBUST%' ");
                Sql.Append("ORDER BY ");
                Sql.Append("   COD_GRUPO ASC");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Produtos SubGrupos ::

        /// <summary>
        /// The source has one level of groups, so each group doubles as its own subgroup: grupo and
        /// codigo both carry COD_GRUPO, and group 4 yields the row (4, 4, nome). The filter and
        /// order match Grupos, so both lists hold the same rows.
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   COD_GRUPO as grupo,");
                Sql.Append("   COD_GRUPO as codigo,");
                Sql.Append("   DESC_GRUPO as nome ");
                Sql.Append("FROM ");
                Sql.Append("   GRUPO_PRODUTO ");
                Sql.Append("WHERE ");
                Sql.Append("   DESC_GRUPO NOT LIKE 'COMBUST%' ");
                Sql.Append("ORDER BY ");
                Sql.Append("   COD_GRUPO ASC");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Funcionarios ::

        /// <summary>
        /// FUNCIONARIO has no email, address number, fax or complement, so those aliases are filled
        /// with empty strings to keep the full column set. The admission date stands in for
        /// data_cad, and FONE1 becomes celular.
        /// </summary>
        public String Funcionarios
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   COD_FUNCIONARIO AS codigo,");
                Sql.Append("   BAIRRO AS bairro,");
                Sql.Append("   CEP AS cep,");
                Sql.Append("   CIDADE AS cidade,");
                Sql.Append("   CPF AS cpf,");
                Sql.Append("   DATA_ADMISSAO AS data_cad,");
                Sql.Append("   DATA_NASCIMENTO AS data_nasc,");
                Sql.Append("   '' AS email,");
                Sql.Append("   ENDERECO as logradouro,");
                Sql.Append("   '' AS numero,");
                Sql.Append("   NOME_FUNCIONARIO AS nome,");
                Sql.Append("   OBSERVACOES AS obs,");
                Sql.Append("   RG AS rg,");
                Sql.Append("   TELEFONE AS fone,");
                Sql.Append("   '' AS fax,");
                Sql.Append("   FONE1 AS celular,");
                Sql.Append("   ESTADO AS uf,");
                Sql.Append("   '' AS complemento ");
                Sql.Append("FROM ");
                Sql.Append("   FUNCIONARIO");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Fornecedores ::

        /// <summary>
        /// Suppliers keep their source code. Contact and RG are empty strings, and OBSERV_COMPL
        /// fills the address complement.
        /// </summary>
        public String Fornecedores
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   COD_FORNECEDOR AS codigo,");
                Sql.Append("   BAIRRO AS bairro,");
                Sql.Append("   CEP AS cep,");
                Sql.Append("   CIDADE AS cidade,");
                // cpf takes CPF when it is present and falls back to CGC otherwise. A row with CPF
                // null and CGC set yields its CGC; when both are null, cpf is null.
                Sql.Append("   (CASE WHEN (CPF IS NULL) THEN CGC ELSE CPF END) AS cpf,");
                Sql.Append("   DATA_CADASTRO AS data_cad,");
                Sql.Append("   '' AS contato,");
                Sql.Append("   E_MAIL1 AS email,");
                Sql.Append("   INSC_ESTADUAL AS inscr_est,");
                Sql.Append("   OBSERV_COMPL AS complemento,");
                Sql.Append("   ENDERECO as logradouro,");
                Sql.Append("   NUMERO_ENDERECO AS numero,");
                Sql.Append("   NOME AS nome,");
                Sql.Append("   NOME_FANTASIA AS nome_reduzido,");
                Sql.Append("   OBSERVACOES AS obs,");
                Sql.Append("   '' AS rg,");
                Sql.Append("   FONE_COMERCIAL AS fone,");
                Sql.Append("   FONE_FAX AS fax,");
                Sql.Append("   FONE_CELULAR AS celular,");
                Sql.Append("   ESTADO AS uf ");
                Sql.Append("FROM ");
                Sql.Append("   FORNECEDOR");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Clientes ::

        /// <summary>
        /// bloqueado is the constant 0, so every customer arrives unblocked. FONE1 becomes fone and
        /// FONE2 celular, while contact, email, complement and fax are empty strings.
        /// </summary>
        public String Clientes
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   CODIGO_CLIENTE AS codigo,");
                Sql.Append("   NOME AS nome,");
                // Same fallback as for suppliers: CPF when not null, otherwise CGC.
                Sql.Append("   (CASE WHEN (CPF IS NULL) THEN CGC ELSE CPF END) AS cpf,");
                Sql.Append("   RG AS rg,");
                Sql.Append("   DATA_NASCIMENTO AS data_nasc,");
                Sql.Append("   FONE2 AS celular,");
                Sql.Append("   DATA_CADASTRO AS data_cad,");
                Sql.Append("   BAIRRO AS bairro,");
                Sql.Append("   CEP AS cep,");
                Sql.Append("   CIDADE AS cidade,");
                Sql.Append("   ESTADO AS uf,");
                Sql.Append("   '' AS complemento,");
                Sql.Append("   ENDERECO as logradouro,");
                Sql.Append("   NUMERO_ENDERECO AS numero,");
                Sql.Append("   FONE1 AS fone,");
                Sql.Append("   INSCRICAO_ESTADUAL AS inscr_est,");
                Sql.Append("   '' AS contato,");
                Sql.Append("   '' AS email,");
                Sql.Append("   (0) as bloqueado,");
                Sql.Append("   NOME_FANTASIA AS nome_reduzido,");
                Sql.Append("   OBSERVACOES AS obs,");
                Sql.Append("   '' AS fax ");
                Sql.Append("FROM ");
                Sql.Append("   CLIENTES");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Unidades de Medida ::

        /// <summary>
        /// GROUP BY folds repeated UN_MEDIDA values into one row, and the sign serves as both code
        /// and description. Three rows holding 'KG' give the single row ('KG', 'KG').
        /// </summary>
        public String UnidadesMedida
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   UN_MEDIDA AS codigo,");
                Sql.Append("   UN_MEDIDA AS descricao ");
                Sql.Append("FROM ");
                Sql.Append("   UNIDADE_MEDIDA ");
                Sql.Append("GROUP BY ");
                Sql.Append("   UN_MEDIDA");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Tabela Produtos ::

        /// <summary>
        /// The left joins keep a product whose nature of operation, NCM or tax situation row is
        /// missing, with those columns coming back null. The WHERE below still needs the group row.
        /// </summary>
        public String Produtos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                Sql.Append("   a.COD_PRODUTO AS codigo,");
                Sql.Append("    a.COD_BARRA_PRODUTO AS codigo_barra,");
                Sql.Append("   a.SPD_ALIQ_ICMS AS tributacao,");
                Sql.Append("   a.NOME_PRODUTO AS nome,");
                Sql.Append("   a.UNIDADE AS unid_med,");
                Sql.Append("   a.PRECO_VENDA AS preco_unit,");
                Sql.Append("   a.PRECO_CUSTO AS preco_custo,");
                Sql.Append("   n.SPD_CST_ICMS_B AS cst_tributacao,");
                Sql.Append("   c.COD_NCM AS codigo_ncm,");
                Sql.Append("   n.COD_CFOP AS cfop_dentro,");
                // cfop_fora is the constant '6.152' for every product, while cfop_dentro comes
                // from the product's nature of operation.
                Sql.Append("   ('6.152') AS cfop_fora,");
                // The flags come from the tax situation reached through n. If either the n or the
                // s row is missing, COD_FISCAL is null, neither comparison is true, and both
                // isento and substituicao are 0.
                Sql.Append("   (CASE WHEN (s.COD_FISCAL = 'II') THEN 1 ELSE 0 END) AS isento,");
                Sql.Append("   (CASE WHEN (s.COD_FISCAL = 'FF') THEN 1 ELSE 0 END) AS substituicao,");
                Sql.Append("   g.COD_GRUPO AS grupo ");
                Sql.Append("FROM ");
                Sql.Append("   PRODUTO a LEFT JOIN NATUREZA_OPERACAO n ");
                Sql.Append("ON ");
                Sql.Append("   a.SEQ_NAT_OPERACAO = n.SEQ_NAT_OPERACAO LEFT JOIN NCM_PRODUTO c ");
                Sql.Append("ON ");
                Sql.Append("   a.SEQ_NCM = c.SEQ_NCM LEFT JOIN GRUPO_PRODUTO g ");
                Sql.Append("ON ");
                Sql.Append("   a.COD_GRUPO = g.COD_GRUPO LEFT JOIN SITUACAO_TRIBUTARIA s ");
                Sql.Append("ON ");
                // The tax situation is joined on the nature of operation's column, not the
                // product's, so it follows whatever NATUREZA_OPERACAO row the product points to.
                Sql.Append("   n.COD_SITUACAO_TRIBUTARIA = s.COD_SITUACAO_TRIBUTARIA ");
                Sql.Append("WHERE ");
                // This filter reads the left-joined group. A product with no matching
                // GRUPO_PRODUTO row has a null DESC_GRUPO, NOT LIKE is not true for null, and so
                // that product is excluded along with the fuel groups.
                Sql.Append("   g.DESC_GRUPO NOT LIKE 'COMBUST%'");

                return Sql.ToString();
            }
        }

        #endregion

    }
}
