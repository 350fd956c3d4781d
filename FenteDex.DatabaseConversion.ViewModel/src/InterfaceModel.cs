/*
 * Builds the SQL SELECT text that reads groups, subgroups, employees, suppliers, customers, units
 * of measure and products, with one class per table layout, both declared as IModel.
 * IModel_SelteDor reshapes its tables in T-SQL: it trims text with RTRIM, renames columns to
 * shared lower-case aliases such as codigo, nome, cpf and uf, and returns empty strings for fields
 * its tables lack. IModel_BeltaDex reads every column of one table per property. Every getter
 * builds a new string on each read and keeps no state, so the properties can be read in any order.
 */
using System.Linq;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    /// <summary>
    /// Every query here returns the same alias names for the same kind of data. Groups and
    /// subgroups get their numbers from the sort order of Natureza, and Produtos must number them
    /// the same way for its grupo column to match.
    /// </summary>
    public class IModel_SelteDor : IModel
    {
        public string Grupos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                // ROW_NUMBER runs after the WHERE filter and counts from the alphabetical order of
                // Natureza, plus one, so the first kept nature gets codigo 2 and the fifth gets
                // codigo 6. Rows with equal Natureza still get distinct numbers, in no fixed
                // order.
                sql.Append("   (ROW_NUMBER() OVER(ORDER BY Natureza ASC) + 1 ) AS codigo,");
                sql.Append("   RTRIM(Natureza) as nome ");
                sql.Append("FROM ");
                sql.Append("   ProdutoNatureza ");
                sql.Append("WHERE ");
                // Natures starting with COMBUS are removed before numbering, so they take no code
                // and do not shift the codes of the rest.
                sql.Append("   Natureza NOT LIKE 'COMBUS%' ");
                
                return sql.ToString();
            }
        }

        public string SubGrupos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                // grupo and codigo use the same ROW_NUMBER expression as Grupos, with the same
                // filter, so each nature becomes one subgroup whose grupo equals its codigo and
                // equals that nature's group code. For example, the third kept nature gives grupo
                // 4 and codigo 4.
                sql.Append("   (ROW_NUMBER() OVER(ORDER BY Natureza ASC) + 1 ) AS grupo,");
                sql.Append("   (ROW_NUMBER() OVER(ORDER BY Natureza ASC) + 1 ) AS codigo,");
                sql.Append("   RTRIM(Natureza) as nome ");
                sql.Append("FROM ");
                sql.Append("   ProdutoNatureza ");
                sql.Append("WHERE ");
                sql.Append("   Natureza NOT LIKE 'COMBUS%' ");
                            
                return sql.ToString();
            }
        }

        public string Funcionarios
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   F.CodFuncionario as codigo, RTRIM(F.Bairro) as bairro, F.CEP as cep, ");
                // data_nasc, numero, obs and complemento are constant empty strings.
                sql.Append("   RTRIM(C.Cidade) as cidade, F.CPF as cpf, F.Cadastro as data_cad, ('') as data_nasc, RTRIM(F.Email) as email, ");
                sql.Append("   RTRIM(F.Endereco) as logradouro, ('') as numero, RTRIM(F.Funcionario) as nome, ('') as obs, RTRIM(F.RG) as rg, F.Fone as fone, F.Fax as fax, F.Celular as celular, RTRIM(C.UF) as uf, ('') as complemento ");
                sql.Append("FROM ");
                // The LEFT JOIN keeps employees whose CodCidade matches no Cidade row; for them
                // cidade and uf come back NULL.
                sql.Append("   Funcionario F LEFT JOIN Cidade C ");
                sql.Append("ON ");
                sql.Append("   F.CodCidade = C.CodCidade ");
                
                return sql.ToString();
            }
        }

        public string Fornecedores
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   F.codFornecedor as codigo, RTRIM(F.Bairro) as bairro, F.CEP as cep, RTRIM(C.Cidade) as cidade, RTRIM(F.CNPJCPF) as cpf, F.DataCadastro as data_cad, ");
                // contato, complemento and rg are constant empty strings, so the column set lines
                // up with the customer query.
                sql.Append("   ('') as contato, RTRIM(F.Email) as email, RTRIM(F.InscEstadual) as inscr_est, ('') as complemento, ");
                sql.Append("   RTRIM(F.Endereco) as logradouro, RTRIM(F.Numero) as numero, RTRIM(F.RazaoSocial) as nome, RTRIM(F.NomeFantasia) as nome_reduzido, F.Observacao as obs, ('') as rg, ");
                // Phones are chosen by Tipo (1 fone, 2 fax, 3 celular) and matched on CNPJCPF, not
                // on codFornecedor. A missing type gives NULL. When several rows share a type, TOP
                // (1) without ORDER BY may return any one of them.
                sql.Append("   (SELECT Top (1) Telefone FROM FornecedorTelefone WHERE CNPJCPF = F.CNPJCPF AND Tipo = 1) as fone, ");
                sql.Append("   (SELECT Top (1) Telefone FROM FornecedorTelefone WHERE CNPJCPF = F.CNPJCPF AND Tipo = 2) as fax, ");
                sql.Append("   (SELECT Top (1) Telefone FROM FornecedorTelefone WHERE CNPJCPF = F.CNPJCPF AND Tipo = 3) as celular, ");
                sql.Append("   RTRIM(C.UF) as uf ");
                sql.Append("FROM ");
                sql.Append("   Fornecedor F LEFT JOIN Cidade C ");
                sql.Append("ON ");
                sql.Append("   F.CodCidade = C.CodCidade ");
                
                return sql.ToString();
            }
        }

        public string Clientes
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                // Address columns come from the residential fields BairroRes, CEPRes, EnderecoRes
                // and CodCidadeRes.
                sql.Append("   Cli.CodCliente as codigo, RTRIM(Cli.BairroRes) as bairro, RTRIM(Cli.CEPRes) as cep, RTRIM(C.Cidade) as cidade, RTRIM(Cli.CNPJCPF) as cpf, ");
                sql.Append("   Cli.DataCadastro as data_cad, Cli.DataNascimento as data_nasc, RTRIM(Cli.Contato) as contato, RTRIM(Cli.Email) as email, RTRIM(Cli.InscricaoEstadual) as inscr_est, Cli.Bloquado as bloqueado, ");
                // nome is taken from NomeFantasia and nome_reduzido from RazaoSocial, the reverse
                // of the pairing used in Fornecedores.
                sql.Append("   RTRIM(Cli.EnderecoRes) as logradouro, ('') as numero, RTRIM(Cli.NomeFantasia) as nome, RTRIM(Cli.RazaoSocial) as nome_reduzido, ");
                // obs holds one Tipo 4 row formatted as contact, ' = ', number. For example,
                // Contato 'LOJA  ' with Telefone '3333' gives 'LOJA = 3333'.
                sql.Append("   (SELECT Top (1) RTRIM(Contato) + ' = ' + Telefone  FROM ClienteTelefone WHERE CodCliente = Cli.CodCliente AND Tipo = 4) as obs, ");
                sql.Append("   RTRIM(Cli.RG) as rg, ");
                // Phone lookups here match on CodCliente, with the same Tipo numbering as in
                // Fornecedores.
                sql.Append("   (SELECT Top (1) Telefone FROM ClienteTelefone WHERE CodCliente = Cli.CodCliente AND Tipo = 1) as fone, ");
                sql.Append("   (SELECT Top (1) Telefone FROM ClienteTelefone WHERE CodCliente = Cli.CodCliente AND Tipo = 2) as fax, ");
                sql.Append("   (SELECT Top (1) Telefone FROM ClienteTelefone WHERE CodCliente = Cli.CodCliente AND Tipo = 3) as celular, ");
                sql.Append("   RTRIM(C.UF) as uf, ('') as complemento ");
                sql.Append("FROM ");
                sql.Append("   Cliente Cli LEFT JOIN Cidade C ");
                sql.Append("ON ");
                sql.Append("   Cli.CodCidadeRes = C.CodCidade ");
                                
                return sql.ToString();
            }
        }

        public string UnidadesMedida
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                // GROUP BY gives each unit used on invoice items once, as both codigo and
                // descricao. LT and UN are left out. Rows with NULL Unidade are dropped as well,
                // because NOT IN yields unknown for NULL.
                sql.Append("   Unidade as codigo,");
                sql.Append("   Unidade as descricao ");
                sql.Append("FROM ");
                sql.Append("   NotaFiscalItem ");
                sql.Append("WHERE ");
                sql.Append("   Unidade NOT IN ('LT', 'UN') ");
                sql.Append("GROUP BY ");
                sql.Append("   Unidade");

                return sql.ToString();
            }
        }

        public string Produtos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                // The LEFT JOIN to ProdutoCodBarras gives one row per barcode. A product with two
                // barcodes appears twice under the same codigo, and one with none gets
                // codigo_barra NULL.
                sql.Append("   p.CodProduto as codigo, PCB.CodBarras as codigo_barra, ");
                // A T-SQL SUBSTRING starting at 0 with length 3 covers positions 0 to 2, and only
                // 1 and 2 exist. So a four-character 'ABCD' yields 'AB'; any other length yields
                // 0.
                sql.Append("   (CASE WHEN Len(T.Tributacao) = 4 THEN SUBSTRING(T.Tributacao,0,3) ");
                sql.Append("   ELSE 0 END) AS tributacao, ");
                sql.Append("   RTRIM(p.Descricao) as nome,  ");
                // The first matching WHEN wins. The fixed numbers 2 to 14 follow the alphabetical
                // order of the listed names, the same order Grupos numbers from 2. A nature
                // matching no pattern gets grupo NULL.
                sql.Append("   (CASE WHEN PN.Natureza LIKE '%BALAS/BOMBONS%' THEN 2 ");
                sql.Append("   WHEN PN.Natureza LIKE '%BEBIDAS%' THEN 3 ");
                sql.Append("   WHEN PN.Natureza LIKE '%CARTAO TELEFONICO%' THEN 4 ");
                sql.Append("   WHEN PN.Natureza LIKE '%CARVAO%' THEN 5 ");
                sql.Append("   WHEN PN.Natureza LIKE '%CIGARROS%' THEN 6 ");
                sql.Append("   WHEN PN.Natureza LIKE '%DOCES/SOBREMESA%' THEN 7 ");
                sql.Append("   WHEN PN.Natureza LIKE '%GELO%' THEN 8 ");
                sql.Append("   WHEN PN.Natureza LIKE '%OUTROS%' THEN 9 ");
                sql.Append("   WHEN PN.Natureza LIKE '%QUITANDAS%' THEN 10 ");
                sql.Append("   WHEN PN.Natureza LIKE '%SALGADINHOS%' THEN 11 ");
                sql.Append("   WHEN PN.Natureza LIKE '%SALGADOS%' THEN 12 ");
                sql.Append("   WHEN PN.Natureza LIKE '%SORVETES / PICOLES%' THEN 13 ");
                sql.Append("   WHEN PN.Natureza LIKE '%SUCOS/VITAMINAS%' THEN 14 END) AS grupo, ");
                // Only CodUnidade 0, 1, 2 and 5 are mapped; any other value gives unid_med NULL.
                sql.Append("   (CASE WHEN p.CodUnidade = 0 THEN 'UN' ");
                sql.Append("   WHEN p.CodUnidade = 1 THEN 'KG' ");
                sql.Append("   WHEN p.CodUnidade = 2 THEN 'PC' ");
                sql.Append("   WHEN p.CodUnidade = 5 THEN 'LT' END) AS unid_med, ");
                // SUBSTRING from position 2 drops the first character before trimming, so '0060'
                // becomes '060'.
                sql.Append("   p.PrecoCusto as preco_custo, p.PrecoTabela as preco_unit, RTRIM(SUBSTRING(p.CodSituacaoTributaria,2, Len(p.CodSituacaoTributaria))) as cst_tributacao, p.NCM as codigo_ncm, ");
                // The first character, a dot, then the rest: '5102' becomes '5.102'. cfop_fora is
                // built the same way.
                sql.Append("   SUBSTRING(p.CFOPEntradaUF,0,2) + '.' + SUBSTRING(p.CFOPEntradaUF,2,LEN(p.CFOPEntradaUF)) cfop_dentro, ");
                sql.Append("   SUBSTRING(p.CFOPEntradaFora,0,2) + '.' + SUBSTRING(p.CFOPEntradaFora,2,LEN(p.CFOPEntradaFora)) cfop_fora, ");
                // isento and substituicao are 1/0 flags taken from two exact Tributacao values.
                sql.Append("   (CASE WHEN T.Tributacao = 'II' THEN 1 ELSE 0 END) as isento, ");
                sql.Append("   (CASE WHEN T.Tributacao = 'FF' THEN 1 ELSE 0 END) as substituicao ");
                sql.Append("FROM ");
                sql.Append("   Produto p LEFT JOIN ProdutoCodBarras PCB ");
                sql.Append("ON ");
                // The INNER JOINs drop any product with no matching Tributacao or ProdutoNatureza
                // row.
                sql.Append("   p.CodProduto = PCB.CodProduto INNER JOIN Tributacao T ");
                sql.Append("ON ");
                sql.Append("   p.CodTributacao = T.CodTributacao INNER JOIN ProdutoNatureza PN ");
                sql.Append("ON ");
                sql.Append("   p.CodNatureza = PN.CodNatureza ");
                sql.Append("WHERE ");
                sql.Append("   p.CodTanque = 0 AND ");
                // A product is kept only if no other product has the same Descricao, so every copy
                // of a shared description is dropped. The IS NOT NULL filter matters: one NULL in
                // the subquery would make NOT IN unknown for every row and return nothing.
                sql.Append("   p.Descricao NOT IN (SELECT Descricao FROM Produto p1 WHERE p1.CodProduto <> p.CodProduto AND p1.Descricao IS NOT NULL)");
                
                return sql.ToString();
            }
        }
    }
    
    /// <summary>
    /// Each property is a plain SELECT * over one table. Column names and order come straight from
    /// that table, with no renaming, trimming, filtering or ordering.
    /// </summary>
    public class IModel_BeltaDex : IModel
    {
        public string Grupos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   Grupos ");

                return sql.ToString();
            }
        }

        public string SubGrupos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   SubGrupos");

                return sql.ToString();
            }
        }

        public string Funcionarios
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   Funcionários ");
                
                return sql.ToString();
            }
        }

        public string Fornecedores
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   Fornecedores ");
                
                return sql.ToString();
            }
        }

        public string Clientes
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   Clientes ");
                
                return sql.ToString();
            }
        }

        public string UnidadesMedida
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   C003_UnidadesDeMedida ");

                return sql.ToString();
            }
        }

        public string Produtos
        {
            get
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("SELECT ");
                sql.Append("   * ");
                sql.Append("FROM ");
                sql.Append("   Produtos ");
                
                return sql.ToString();
            }
        }
    }
}
