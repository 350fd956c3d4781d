/*
 * Supplies the SQL SELECT text used to read groups, subgroups, people, units of measure and
 * products from a database with lowercase tables such as grupo_produto, pessoa and produto. Each
 * property getter builds its query with a new StringBuilder on every read. The class holds no
 * fields and no state, so the properties can be read in any order. The three people queries share
 * one shape and differ only in their column lists and in the grupo_pessoa.tipo value they filter
 * on.
 */
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_AutoSystem : IModel
    {
        /// <summary>
        /// Returns codigo and nome of every product group, ordered by codigo.
        /// </summary>
        public string Grupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Each fragment ends with a space or begins with indentation so the pieces do not
                // run together, e.g. "FROM " + "   grupo_produto " gives "FROM    grupo_produto ".
                sb.Append("SELECT ");
                sb.Append("   codigo, nome ");
                sb.Append("FROM ");
                sb.Append("   grupo_produto ");
                sb.Append("ORDER BY ");
                sb.Append("   codigo ASC");

                return sb.ToString();
            }
        }

        /// <summary>
        /// The RIGHT JOIN keeps every group, even one with no subgroup. For such a group the s
        /// columns are NULL, so each CASE falls back to the group's own values. A group with codigo
        /// 5 and no subgroups yields grupo 5, codigo 5 and the group's name. A group that has
        /// subgroups yields one row per subgroup and no extra row for itself.
        /// </summary>
        public string SubGrupos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   g.codigo grupo,");
                sb.Append("   (CASE WHEN s.codigo IS NULL THEN g.codigo ELSE s.codigo END) codigo,");
                sb.Append("   (CASE WHEN s.nome IS NULL THEN g.nome ELSE s.nome END) nome ");
                sb.Append("FROM ");
                sb.Append("   subgrupo_produto s RIGHT JOIN grupo_produto g ");
                sb.Append("ON ");
                sb.Append("   s.grupo = g.grid ");
                sb.Append("ORDER BY ");
                sb.Append("   g.codigo ASC");

                return sb.ToString();
            }
        }

        /// <summary>
        /// The INNER JOIN drops any person whose grupo matches no grupo_pessoa.grid. Only people in
        /// groups with tipo 'U' remain.
        /// </summary>
        public string Funcionarios
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   p.codigo, p.bairro, p.cep, p.cidade, p.cpf, p.data_cad, p.data_nasc, p.email, ");
                sb.Append("   p.logradouro, p.numero, p.nome, p.obs, p.rg, p.fone, p.fax, p.celular, p.uf, p.complemento ");
                sb.Append("FROM ");
                sb.Append("   pessoa p INNER JOIN grupo_pessoa g ");
                sb.Append("ON ");
                sb.Append("   p.grupo = g.grid ");
                sb.Append("WHERE ");
                sb.Append("   g.tipo = 'U'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Same join as Funcionarios, filtered on tipo 'F'. It adds contato, inscr_est and
        /// nome_reduzido and leaves out data_nasc.
        /// </summary>
        public string Fornecedores
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   p.codigo, p.bairro, p.cep, p.cidade, p.cpf, p.data_cad, p.contato, p.email, p.inscr_est, p.complemento, ");
                sb.Append("   p.logradouro, p.numero, p.nome, p.nome_reduzido, p.obs, p.rg, p.fone, p.fax, p.celular, p.uf ");
                sb.Append("FROM ");
                sb.Append("   pessoa p INNER JOIN grupo_pessoa g ");
                sb.Append("ON ");
                sb.Append("   p.grupo = g.grid ");
                sb.Append("WHERE ");
                sb.Append("   g.tipo = 'F'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Filtered on tipo 'C', with the widest column list: it adds bloqueado and keeps
        /// data_nasc.
        /// </summary>
        public string Clientes
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   p.codigo, p.bairro, p.cep, p.cidade, p.cpf, p.data_cad, p.data_nasc, p.contato, p.email, p.inscr_est, p.bloqueado, ");
                sb.Append("   p.logradouro, p.numero, p.nome, p.nome_reduzido, p.obs, p.rg, p.fone, p.fax, p.celular, p.uf, p.complemento ");
                sb.Append("FROM ");
                sb.Append("   pessoa p INNER JOIN grupo_pessoa g ");
                sb.Append("ON ");
                sb.Append("   p.grupo = g.grid ");
                sb.Append("WHERE ");
                sb.Append("   g.tipo = 'C'");

                return sb.ToString();
            }
        }

        /// <summary>
        /// With no ORDER BY, the rows come back in whatever order the database chooses.
        /// </summary>
        public string UnidadesMedida
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   codigo, descricao ");
                sb.Append("FROM ");
                sb.Append("   unidade_medida");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Both INNER JOINs must match, so a product with no tributacao row or no group row is left
        /// out. The grupo column is the group's codigo, not the grid stored on the product. Rows
        /// whose Tipo is 'C' are excluded.
        /// </summary>
        public string Produtos
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT ");
                sb.Append("   p.codigo, p.codigo_barra, t.tributacao, p.nome, g.codigo grupo, p.unid_med, ");
                sb.Append("   p.preco_custo, p.preco_unit, t.cst_tributacao, p.codigo_ncm, cfop_dentro, cfop_fora, ");
                sb.Append("   t.isento, t.substituicao ");
                sb.Append("FROM ");
                sb.Append("   produto p INNER JOIN tributacao t ");
                sb.Append("ON ");
                sb.Append("   p.tributacao = t.codigo INNER JOIN grupo_produto g ");
                sb.Append("ON ");
                sb.Append("   p.grupo = g.grid ");
                sb.Append("WHERE ");
                sb.Append("   p.Tipo <> 'C'");

                return sb.ToString();
            }
        }
    }
}
