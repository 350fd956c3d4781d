/*
 * Builds the queries for a source with real Grupo, Fornecedor, Cliente, UnidadesSPED and Produtos
 * tables, so codes are read, not numbered. Group codes are cast to int, and products carry the
 * same Grupo code, which links them to the group rows. The product query maps ICMS situation
 * descriptions to CST numbers and reformats four-digit CFOPs with a dot. Employees return an empty
 * string, and each property builds a fresh string on every get.
 */
using System;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_Seller : IModel
    {
        #region :: Produtos Grupos ::

        public string Grupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // GROUP BY folds duplicate (Codigo, Nome) pairs into one row. A code stored with
                // two different names still yields two rows.
                Sql.Append("   CAST(Codigo as int) as codigo,Nome as nome ");
                Sql.Append("FROM ");
                Sql.Append("   Grupo ");
                Sql.Append("GROUP BY ");
                Sql.Append("   Codigo, Nome ");
                Sql.Append("ORDER BY ");
                Sql.Append("   Codigo ASC ");

                return Sql.ToString();
            }
        }

        #endregion

        #region :: Produtos SubGrupos ::

        public string SubGrupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // grupo repeats the cast code, so each group is its own subgroup.
                Sql.Append("   CAST(Codigo as int) as codigo,CAST(Codigo as int) as grupo, Nome as nome ");
                Sql.Append("FROM ");
                Sql.Append("   Grupo ");
                Sql.Append("GROUP BY ");
                Sql.Append("   Codigo, Nome ");
                Sql.Append("ORDER BY ");
                Sql.Append("   Codigo ASC ");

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
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // cpf takes CPF when it is not null and CNPJ otherwise. Nome fantasia and RG are
                // empty strings.
                Sql.Append("   p.Codigo as codigo, p.Bairro as bairro, p.CEP as cep, p.Cidade as cidade, (CASE WHEN (p.CPF IS NOT NULL) THEN p.CPF ELSE p.CNPJ END) as cpf, ");
                Sql.Append("   p.DataInclusao as data_cad, p.Contato as contato, p.Email as email, p.InscricaoEstadual as inscr_est, p.Endereco_Complemento as complemento, ");
                Sql.Append("   p.Endereco as logradouro, p.Endereco_Numero as numero, p.Nome as nome, ('') as nome_reduzido, p.Obs as obs, ('') as rg, p.Telefone1 as fone, ");
                Sql.Append("   p.Fax as fax, p.Telefone2 as celular, p.Estado as uf ");
                Sql.Append("FROM ");
                Sql.Append("   Fornecedor p");

                return Sql.ToString();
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
                Sql.Append("   p.Codigo as codigo, p.Bairro as bairro, p.CEP as cep, p.Cidade as cidade, p.CNPJ_CPF as cpf, p.Data_do_Cadastro as data_cad, ");
                // bloqueado is 0 only when Ativo is 1. An Ativo of 0 or null gives 1. Birth date
                // and email are empty strings.
                Sql.Append("   ('') as data_nasc, p.Contato as contato, ('') as email, p.IE as inscr_est, (CASE WHEN (p.Ativo=1) THEN 0 ELSE 1 END) as bloqueado, ");
                Sql.Append("   p.Endereco as logradouro, p.Endereco_Numero as numero, p.Nome as nome, p.Nome_Fantasia as  nome_reduzido, ");
                Sql.Append("   p.Observacao as obs, p.RG as rg, p.Telefone1 as fone, p.Fax as fax, p.Telefone2 as celular, p.Estado as uf, p.Endereco_Complemento as complemento ");
                Sql.Append("FROM ");
                Sql.Append("   Cliente p");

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
                // One row per distinct (Sigla, Descricao) pair, so a sign listed with two
                // descriptions appears twice.
                Sql.Append("   Sigla as codigo,Descricao as descricao ");
                Sql.Append("FROM ");
                Sql.Append("   UnidadesSPED ");
                Sql.Append("GROUP BY ");
                Sql.Append("   Sigla,Descricao");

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
                // The product code is reused as the barcode, and p.Grupo is passed through
                // unchanged to match the codigo from Grupos.
                Sql.Append("   p.Codigo as codigo, p.Codigo as codigo_barra, p.Tributacao as tributacao, p.Descricao as nome, p.Grupo AS grupo, p.Unidade as unid_med, ");
                // The table code is selected as cst_codigo; cst_tributacao comes from the
                // mapped description.
                Sql.Append("   p.Preco as preco_custo, p.Preco as preco_unit, I.Cod_Situacao_Tributaria_ICMS as cst_codigo, ");
                // The CST is chosen by exact match on the description text. Any description not
                // listed, or spelled differently, falls to 60. The literal 00 is the integer 0.
                Sql.Append("   (CASE ");
                Sql.Append("   WHEN I.Descricao_CST_ICMS ='Tributada integralmente' THEN 00 ");
                Sql.Append("   WHEN I.Descricao_CST_ICMS ='Tributada e com cobrança do ICMS por substituição tributária' THEN 10 ");
                Sql.Append("   WHEN I.Descricao_CST_ICMS ='Não Tributada' THEN 41 ");
                Sql.Append("   WHEN I.Descricao_CST_ICMS ='ICMS cobrado anteriormente por substituição tributária' THEN 60  ");
                Sql.Append("   WHEN I.Descricao_CST_ICMS ='Com redução de base de cálculo' THEN 70 ELSE 60 END) as cst_tributacao, ");
                Sql.Append("   p.Cod_NCM as codigo_ncm, ");
                // The four-character text gets a dot after its first digit, so 5102 becomes '5' +
                // '.' + '102' = '5.102'. cfop_dentro comes from CFOP_Entrada and cfop_fora from
                // CFOP_Saida, and a null CFOP gives a null result.
                Sql.Append("   SUBSTRING(CAST(p.CFOP_Entrada as NVARCHAR(4)),1,1) + '.' + SUBSTRING(CAST(p.CFOP_Entrada as NVARCHAR(4)),2,4) as cfop_dentro,  ");
                Sql.Append("   SUBSTRING(CAST(p.CFOP_Saida as NVARCHAR(4)),1,1) + '.' + SUBSTRING(CAST(p.CFOP_Saida as NVARCHAR(4)),2,4) as cfop_fora, ");
                // Every product gets isento 0 and substituicao 1, whatever its CST.
                Sql.Append("   0 AS isento, 1 AS substituicao ");
                Sql.Append("FROM ");
                // The inner join drops products whose Cod_Situacao_Tributaria_ICMS has no row in
                // Situacao_Tributaria_ICMS.
                Sql.Append("   Produtos p INNER JOIN Situacao_Tributaria_ICMS I ");
                Sql.Append("ON ");
                Sql.Append("   p.Cod_Situacao_Tributaria_ICMS = I.Cod_Situacao_Tributaria_ICMS ");

                return Sql.ToString();
            }
        }

        #endregion

    }
}
