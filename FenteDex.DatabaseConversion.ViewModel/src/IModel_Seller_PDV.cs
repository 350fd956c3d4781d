/*
 * Builds the queries for a source that keeps product groups in tgProIngrGrupo and units in
 * tgProUnid. Grupos and SubGrupos read the same table, and SubGrupos repeats InGpCod as grupo, so
 * each group is its own subgroup. Employees, suppliers and customers return an empty string
 * instead of a query. Each property builds a new string on every get, and none depends on another.
 */
using System;
using System.Text;

namespace FenteDex.DatabaseConversion.ViewModel
{
    public class IModel_Seller_PDV : IModel
    {
        #region :: Produtos Grupos ::

        public string Grupos
        {
            get
            {
                StringBuilder Sql = new StringBuilder();

                Sql.Append("SELECT ");
                // With no WHERE, GROUP BY or ORDER BY, every row of tgProIngrGrupo is returned as
                // stored, in no set order.
                Sql.Append("   g.InGpCod AS codigo,g.InGpDsc AS nome ");
                Sql.Append("FROM ");
                Sql.Append("   tgProIngrGrupo AS g ");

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
                Sql.Append("   g.InGpCod AS codigo,g.InGpCod AS grupo,g.InGpDsc AS nome ");
                Sql.Append("FROM ");
                Sql.Append("   tgProIngrGrupo AS g ");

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
                return String.Empty;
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
                // Every row of tgProUnid is read, with its sign as the code and its own
                // description kept.
                Sql.Append("   u1.UnidSgl AS codigo,u1.UnidDsc AS descricao ");
                Sql.Append("FROM ");
                Sql.Append("   tgProUnid AS u1 ");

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



                return Sql.ToString();
            }
        }

        #endregion

    }
}
