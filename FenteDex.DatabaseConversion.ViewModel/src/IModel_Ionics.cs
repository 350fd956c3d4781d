/*
 * Builds the SQL text that the conversion runs against the source database, with one read-only
 * property each for product groups, subgroups, staff, suppliers, customers, units of measure and
 * products. Each getter assembles a new string with a StringBuilder on every read, so the
 * properties share no state and can be read in any order. The three person queries share one join
 * chain from person through person type and address down to state. They differ mainly in the type
 * filter and a few columns, and all fetch email, phone, fax and mobile through correlated
 * subqueries. Product rows refer back to the group codes and unit short descriptions returned by
 * the group and unit queries.
 */
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    /// <summary>
    /// Queries for the third source; people are found through a chain of type, address and location
    /// tables, and contact details come from correlated subqueries.
    /// </summary>
    public class IModel_Ionics : IModel
    {
        /// <summary>
        /// Returns code and name for each product group. Because of the prefix filter, a group
        /// named 'COMBUSTIVEIS' would be absent, while one named 'LUBRIFICANTES' would be returned.
        /// </summary>
        public string Grupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Each fragment carries its own leading or trailing spaces. Dropping them would
                // fuse tokens when the pieces are joined, for example FROM with the table name.
                sb.Append("SELECT ");
                sb.Append("   i_cod_b_produto_grupo AS codigo,  ");
                sb.Append("   s_produto_grupo AS nome  ");
                sb.Append("FROM  ");
                sb.Append("   b_produto_grupo ");
                sb.Append("WHERE ");
                // Groups whose name starts with 'COMBUST' are left out; the product query applies
                // the same filter so no product points at an excluded group.
                sb.Append("   s_produto_grupo NOT LIKE 'COMBUST%'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Mirrors Grupos row for row, since it reads the same table with the same filter and adds
        /// a grupo column. For a group with code 7 the row is grupo 7, codigo 7, so the group and
        /// subgroup shape gets exactly one subgroup per group.
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   i_cod_b_produto_grupo AS grupo,");
                // Each group is also returned as its own subgroup, with subgroup code equal to
                // group code.
                sb.Append("   i_cod_b_produto_grupo AS codigo,  ");
                sb.Append("   s_produto_grupo AS nome  ");
                sb.Append("FROM  ");
                sb.Append("   b_produto_grupo ");
                sb.Append("WHERE ");
                // This filter has to match the one in Grupos, or a subgroup could point at a group
                // that the group query did not return.
                sb.Append("   s_produto_grupo NOT LIKE 'COMBUST%'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Selects staff with address and contact columns, sorted by person code. Unlike the
        /// supplier and customer queries it returns no contato, inscr_est or nome_reduzido column,
        /// and like the customer query it includes data_nasc.
        /// </summary>
        public string Funcionarios
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   m_pessoa.i_cod_m_pessoa AS codigo, ");
                sb.Append("   b_bairro.s_bairro AS bairro, ");
                sb.Append("   b_cep.i_cep AS cep, ");
                sb.Append("   b_cidade.s_cidade AS cidade, ");
                sb.Append("   m_pessoa.s_cpf_cnpj AS cpf, ");
                sb.Append("   m_pessoa.dt_cadastro_log AS data_cad, ");
                sb.Append("   m_pessoa.dt_nascimento AS data_nasc, ");
                // Each contact field takes the first s_detalhe whose contact type starts with the
                // given prefix; LIMIT 1 keeps the subquery to one value when a person has several,
                // and it gives NULL when there is none.
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato like 'EMA%' AND ");
                // The subquery is correlated on i_cod_m_pessoa, so it is evaluated per outer row.
                // A person repeated across several rows gets the same email on each of them.
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS email, ");
                sb.Append("   b_logradouro.s_logradouro AS logradouro, ");
                sb.Append("   m_endereco.s_numero AS numero, ");
                sb.Append("   m_pessoa.s_razao_social AS nome, ");
                sb.Append("   m_pessoa.s_observacao AS obs, ");
                sb.Append("   m_pessoa.s_rg AS rg, ");
                // The phone, fax and mobile subqueries repeat the email pattern with other
                // prefixes. Because each is a prefix match, a contact type 'CELULAR' feeds only
                // celular, while one named 'TELEFONE CEL' feeds fone and not celular.
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato like 'TELEFO%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fone, ");
                sb.Append("(SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato like 'FAX%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fax, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato like 'CEL%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS celular, ");
                // uf comes from the end of the join chain, reached through CEP, street, district
                // and city.
                sb.Append("   b_unidade_federacao.s_uf_sigla AS uf, ");
                sb.Append("   m_endereco.s_complemento AS complemento ");
                sb.Append("FROM ");
                // All joins are INNER, so a person with no address, or whose CEP, street,
                // district, city or state chain is incomplete, is not returned at all.
                sb.Append("   m_pessoa INNER JOIN r_pessoa_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_tipo_pessoa.i_cod_m_pessoa INNER JOIN bs_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   r_pessoa_tipo_pessoa.i_cod_bs_tipo_pessoa = bs_tipo_pessoa.i_cod_bs_tipo_pessoa INNER JOIN r_pessoa_endereco ");
                sb.Append("ON ");
                // This join compares the person id with the person column of r_pessoa_endereco,
                // so it decides which address row is attached to each person.
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_endereco.i_cod_m_pessoa INNER JOIN m_endereco ");
                sb.Append("ON ");
                // A person linked to two addresses produces two rows, one for each m_endereco,
                // both with the same codigo.
                sb.Append("   r_pessoa_endereco.i_cod_m_endereco = m_endereco.i_cod_m_endereco INNER JOIN b_cep ");
                sb.Append("ON  ");
                // The chain runs from CEP to street to district to city to state. So logradouro,
                // bairro, cidade and uf all come from the CEP record, while the address row itself
                // supplies only numero and complemento.
                sb.Append("   m_endereco.i_cod_b_cep = b_cep.i_cod_b_cep INNER JOIN b_logradouro ");
                sb.Append("ON ");
                sb.Append("   b_cep.i_cod_b_logradouro = b_logradouro.i_cod_b_logradouro INNER JOIN b_bairro ");
                sb.Append("ON ");
                sb.Append("   b_logradouro.i_cod_b_bairro = b_bairro.i_cod_b_bairro INNER JOIN b_cidade ");
                sb.Append("ON ");
                sb.Append("   b_bairro.i_cod_b_cidade = b_cidade.i_cod_b_cidade INNER JOIN b_unidade_federacao ");
                sb.Append("ON ");
                sb.Append("   b_cidade.i_cod_b_unidade_federacao = b_unidade_federacao.i_cod_b_unidade_federacao ");
                sb.Append("WHERE ");
                // A person whose type matches any of these prefixes counts as staff; someone
                // holding several matching types produces one row per type, so codigo can repeat.
                sb.Append("   (bs_tipo_pessoa.s_tipo_pessoa like 'ATENDEN%' OR ");
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa like 'EMISSOR DE CHEQU%' OR ");
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa like 'EMISSOR DE ORDENS DE FRET%' OR ");
                // '%FRENTISTA%' is the only pattern here that matches anywhere in the type name.
                // 'AUXILIAR FRENTISTA' qualifies, while 'AUXILIAR ATENDENTE' does not.
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa like '%FRENTISTA%' OR ");
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa like 'USUARIO%') AND ");
                // Entries whose razao social starts with 'AGENTE TÉCN' are left out, and so are
                // those with an empty razao social.
                sb.Append("   m_pessoa.s_razao_social NOT LIKE 'AGENTE TÉCN%' AND ");
                sb.Append("   m_pessoa.s_razao_social NOT LIKE '' ");
                // Sorting by person code puts the repeated rows of one person next to each other.
                sb.Append("ORDER BY ");
                sb.Append("   m_pessoa.i_cod_m_pessoa ASC ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Selects suppliers with the same join chain and contact subqueries as staff, adding
        /// inscr_est and nome_reduzido but no birth date. No name filter applies here, so a
        /// supplier with an empty razao social is still returned.
        /// </summary>
        public string Fornecedores
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   m_pessoa.i_cod_m_pessoa AS codigo, ");
                sb.Append("   b_bairro.s_bairro AS bairro, ");
                sb.Append("   b_cep.i_cep AS cep, ");
                sb.Append("   b_cidade.s_cidade AS cidade, ");
                sb.Append("   m_pessoa.s_cpf_cnpj AS cpf, ");
                sb.Append("   m_pessoa.dt_cadastro_log AS data_cad, ");
                // This source has no contact name, so an empty string fills the column the
                // conversion expects.
                sb.Append("   '' AS contato, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'EMA%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS email, ");
                sb.Append("   m_pessoa.s_inscricao_estadual AS inscr_est, ");
                sb.Append("   m_endereco.s_complemento AS complemento, ");
                sb.Append("   b_logradouro.s_logradouro AS logradouro, ");
                sb.Append("   m_endereco.s_numero AS numero, ");
                sb.Append("   m_pessoa.s_razao_social AS nome, ");
                // nome takes the razao social and nome_reduzido takes the separate s_nome field,
                // so both names of the person are carried through.
                sb.Append("   m_pessoa.s_nome AS nome_reduzido, ");
                sb.Append("   m_pessoa.s_observacao AS obs, ");
                sb.Append("   m_pessoa.s_rg AS rg, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'TELEFO%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fone, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'FAX%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fax, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'CEL%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS celular, ");
                // The column order differs from the staff and customer queries, where complemento
                // comes last. The three queries have the aliases in common, not the column
                // positions.
                sb.Append("   b_unidade_federacao.s_uf_sigla AS uf ");
                sb.Append("FROM ");
                sb.Append("   m_pessoa INNER JOIN r_pessoa_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_tipo_pessoa.i_cod_m_pessoa INNER JOIN bs_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   r_pessoa_tipo_pessoa.i_cod_bs_tipo_pessoa = bs_tipo_pessoa.i_cod_bs_tipo_pessoa INNER JOIN r_pessoa_endereco ");
                sb.Append("ON ");
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_endereco.i_cod_m_pessoa INNER JOIN m_endereco ");
                sb.Append("ON ");
                sb.Append("   r_pessoa_endereco.i_cod_m_endereco = m_endereco.i_cod_m_endereco INNER JOIN b_cep ");
                sb.Append("ON  ");
                sb.Append("   m_endereco.i_cod_b_cep = b_cep.i_cod_b_cep INNER JOIN b_logradouro ");
                sb.Append("ON ");
                sb.Append("   b_cep.i_cod_b_logradouro = b_logradouro.i_cod_b_logradouro INNER JOIN b_bairro ");
                sb.Append("ON ");
                sb.Append("   b_logradouro.i_cod_b_bairro = b_bairro.i_cod_b_bairro INNER JOIN b_cidade ");
                sb.Append("ON ");
                sb.Append("   b_bairro.i_cod_b_cidade = b_cidade.i_cod_b_cidade INNER JOIN b_unidade_federacao ");
                sb.Append("ON ");
                sb.Append("   b_cidade.i_cod_b_unidade_federacao = b_unidade_federacao.i_cod_b_unidade_federacao ");
                // Each person query filters only on its own type. A person holding both a supplier
                // type and a customer type therefore appears in this result and in Clientes.
                sb.Append("WHERE ");
                // As with staff, a supplier needs the whole address chain to exist, or the INNER
                // JOINs drop the row.
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa LIKE 'FORNECED%' ");
                sb.Append("ORDER BY ");
                sb.Append("   m_pessoa.i_cod_m_pessoa ASC ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Selects customers with the staff query's columns plus contato, inscr_est, bloqueado and
        /// nome_reduzido. Like the supplier query it applies no name filter, and rows are ordered
        /// by person code.
        /// </summary>
        public string Clientes
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   m_pessoa.i_cod_m_pessoa AS codigo, ");
                sb.Append("   b_bairro.s_bairro AS bairro, ");
                sb.Append("   b_cep.i_cep AS cep, ");
                sb.Append("   b_cidade.s_cidade AS cidade, ");
                sb.Append("   m_pessoa.s_cpf_cnpj AS cpf, ");
                sb.Append("   m_pessoa.dt_cadastro_log AS data_cad, ");
                sb.Append("   m_pessoa.dt_nascimento AS data_nasc, ");
                sb.Append("   '' AS contato, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'EMA%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS email, ");
                sb.Append("   m_pessoa.s_inscricao_estadual AS inscr_est, ");
                // ib_bloqueado is passed through as bloqueado without conversion.
                sb.Append("   m_pessoa.ib_bloqueado AS bloqueado, ");
                sb.Append("   b_logradouro.s_logradouro AS logradouro, ");
                sb.Append("   m_endereco.s_numero AS numero, ");
                sb.Append("   m_pessoa.s_razao_social AS nome, ");
                sb.Append("   m_pessoa.s_nome AS nome_reduzido, ");
                sb.Append("   m_pessoa.s_observacao AS obs, ");
                sb.Append("   m_pessoa.s_rg AS rg, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'TELEFO%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fone, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'FAX%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS fax, ");
                sb.Append("   (SELECT  ");
                sb.Append("      s_detalhe  ");
                sb.Append("   FROM  ");
                sb.Append("      r_pessoa_contato INNER JOIN b_forma_contato  ");
                sb.Append("   ON  ");
                sb.Append("      r_pessoa_contato.i_cod_b_forma_contato = b_forma_contato.i_cod_b_forma_contato  ");
                sb.Append("   WHERE  ");
                sb.Append("      b_forma_contato.s_forma_contato LIKE 'CEL%' AND ");
                sb.Append("      r_pessoa_contato.i_cod_m_pessoa = m_pessoa.i_cod_m_pessoa  LIMIT 1) AS celular, ");
                sb.Append("   b_unidade_federacao.s_uf_sigla AS uf, ");
                sb.Append("   m_endereco.s_complemento AS complemento ");
                sb.Append("FROM ");
                sb.Append("   m_pessoa INNER JOIN r_pessoa_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_tipo_pessoa.i_cod_m_pessoa INNER JOIN bs_tipo_pessoa ");
                sb.Append("ON ");
                sb.Append("   r_pessoa_tipo_pessoa.i_cod_bs_tipo_pessoa = bs_tipo_pessoa.i_cod_bs_tipo_pessoa INNER JOIN r_pessoa_endereco ");
                sb.Append("ON ");
                sb.Append("   m_pessoa.i_cod_m_pessoa = r_pessoa_endereco.i_cod_m_pessoa INNER JOIN m_endereco ");
                sb.Append("ON ");
                sb.Append("   r_pessoa_endereco.i_cod_m_endereco = m_endereco.i_cod_m_endereco INNER JOIN b_cep ");
                sb.Append("ON  ");
                sb.Append("   m_endereco.i_cod_b_cep = b_cep.i_cod_b_cep INNER JOIN b_logradouro ");
                sb.Append("ON ");
                sb.Append("   b_cep.i_cod_b_logradouro = b_logradouro.i_cod_b_logradouro INNER JOIN b_bairro ");
                sb.Append("ON ");
                sb.Append("   b_logradouro.i_cod_b_bairro = b_bairro.i_cod_b_bairro INNER JOIN b_cidade ");
                sb.Append("ON ");
                sb.Append("   b_bairro.i_cod_b_cidade = b_cidade.i_cod_b_cidade INNER JOIN b_unidade_federacao ");
                sb.Append("ON ");
                sb.Append("   b_cidade.i_cod_b_unidade_federacao = b_unidade_federacao.i_cod_b_unidade_federacao ");
                // 'CLIENT%' is a prefix match, so a type such as 'CLIENTE ESPECIAL' also counts. A
                // person holding two matching types yields two rows with the same codigo.
                sb.Append("WHERE ");
                // A customer needs the whole address chain to exist, or the INNER JOINs drop the
                // row.
                sb.Append("   bs_tipo_pessoa.s_tipo_pessoa LIKE 'CLIENT%' ");
                sb.Append("ORDER BY ");
                sb.Append("   m_pessoa.i_cod_m_pessoa ASC ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Returns every unit, with no filter and no ORDER BY, so row order is left to the
        /// database. Two units sharing one short description would yield two rows with the same
        /// codigo.
        /// </summary>
        public string UnidadesMedida
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT  ");
                // The short description becomes the unit code; the product query takes unid_med
                // from the same column, so the two stay consistent.
                sb.Append("   s_desc_reduzida AS codigo, ");
                sb.Append("   s_unidade_produto AS descricao ");
                sb.Append("FROM  ");
                sb.Append("   b_unidade_produto ");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Builds one row per product with tax, unit, price and classification data, sorted by
        /// product code. A product appears only if its group exists and passes the name filter and
        /// its tax situation matches a bs_cst row.
        /// </summary>
        public string Produtos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   m_produto.i_cod_m_produto AS codigo, ");
                sb.Append("   m_produto.s_cod_barras AS codigo_barra, ");
                // The LEFT JOIN keeps products with no aliquota, and this CASE reports 0 for them
                // instead of NULL.
                sb.Append("   (CASE WHEN b_aliquota.f_perc_aliquota IS NULL THEN 0 ELSE b_aliquota.f_perc_aliquota END) AS tributacao, ");
                sb.Append("   m_produto.s_descricao AS nome, ");
                sb.Append("   (SELECT   ");
                sb.Append("      s_desc_reduzida   ");
                sb.Append("   FROM   ");
                sb.Append("      b_unidade_produto INNER JOIN r_produto_unidade_prod   ");
                sb.Append("   ON   ");
                sb.Append("      b_unidade_produto.i_cod_b_unidade_produto = r_produto_unidade_prod.i_cod_b_unidade_produto  ");
                sb.Append("   WHERE  ");
                // Products can link to several units or prices; LIMIT 1 keeps one of them, in no
                // defined order, and gives NULL when there is none.
                sb.Append("      r_produto_unidade_prod.i_cod_m_produto = m_produto.i_cod_m_produto LIMIT 1) AS unid_med, ");
                // Unlike tributacao, no CASE turns a missing price into 0. A product with no
                // m_preco row therefore gets NULL in preco_unit.
                sb.Append("   (SELECT f_preco FROM m_preco WHERE i_cod_m_produto = m_produto.i_cod_m_produto LIMIT 1) AS preco_unit, ");
                // This source's query reads no cost value, so the cost is always 0.
                sb.Append("   0 AS preco_custo, ");
                sb.Append("   bs_cst.s_cst AS cst_tributacao, ");
                sb.Append("   m_produto.i_cod_ncm_m_produto AS codigo_ncm, ");
                // Each CFOP subquery looks up one code by id. A product whose CFOP id is NULL or
                // matches no bs_cfop row gets NULL, since an equality test with NULL is never
                // true.
                sb.Append("   (SELECT s_cfop FROM bs_cfop WHERE i_cod_bs_cfop = m_produto.i_cod_bs_cfop_contribuinte LIMIT 1) AS cfop_dentro, ");
                // cfop_fora reads a different product column than cfop_dentro, so the two values
                // can differ for the same product.
                sb.Append("   (SELECT s_cfop FROM bs_cfop WHERE i_cod_bs_cfop = m_produto.i_cod_bs_cfop_contrib_fora LIMIT 1) AS cfop_fora, ");
                // Only CST '040' marks exempt and only '060' marks substitution; any other CST
                // sets both flags to 0.
                sb.Append("   (CASE WHEN bs_cst.s_cst = '040' THEN 1 ELSE 0 END) AS isento, ");
                sb.Append("   (CASE WHEN bs_cst.s_cst = '060' THEN 1 ELSE 0 END) AS substituicao, ");
                // grupo is the product's group id. The subgroup query uses that same value for
                // both grupo and codigo, so this one value links the product to both.
                sb.Append("   m_produto.i_cod_b_produto_grupo AS grupo ");
                sb.Append("FROM ");
                // The group join is what makes s_produto_grupo available to the WHERE clause.
                // Because it is INNER, it also drops products whose group id has no row.
                sb.Append("   m_produto INNER JOIN b_produto_grupo ");
                sb.Append("ON ");
                sb.Append("   m_produto.i_cod_b_produto_grupo = b_produto_grupo.i_cod_b_produto_grupo LEFT JOIN b_aliquota ");
                sb.Append("ON ");
                // bs_cst is an INNER JOIN, so a product with no matching tax situation is dropped,
                // whereas a missing aliquota is not.
                sb.Append("   m_produto.i_cod_b_aliquota = b_aliquota.i_cod_b_aliquota INNER JOIN bs_cst ");
                sb.Append("ON ");
                sb.Append("   m_produto.i_cod_b_situacao_tributaria = bs_cst.i_cod_bs_cst ");
                sb.Append("WHERE ");
                sb.Append("   s_produto_grupo NOT LIKE 'COMBUST%' ");
                sb.Append("ORDER BY ");
                // Ascending product code gives a stable row order, which the unit and price
                // subqueries inside each row do not have.
                sb.Append("   m_produto.i_cod_m_produto ASC ");

                return sb.ToString();
            }
        }
    }
}
