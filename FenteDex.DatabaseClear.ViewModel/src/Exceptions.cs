/*
 * Finds, from a failed delete, the table whose foreign key blocks it, and returns its bracketed
 * name or an empty string; ClearTable then clears that table first.
 */
using System;
using System.Data.SqlClient;

namespace FenteDex.DatabaseClear.ViewModel
{
    public static class Exceptions
    {
        public static string FullTable(this SqlException value, SqlConnection conn, SqlTransaction trans, string table)
        {
            // Only this message form is parsed, and only "table dbo." is removed, so a table in
            // another schema keeps its schema prefix inside the brackets.
            if (value.Number == 547 &&
                    value.Message.StartsWith("The DELETE statement conflicted with the REFERENCE constraint"))
            {
                string strErro = value.Message;                                 //The DELETE statement conflicted with the REFERENCE constraint \"FK_CARD_ALTERNATE_CARD\". The conflict occurred in database \"Db\", table \"dbo.CARDS\", column 'Cd_Customer'.
                string sNameTable = strErro.Substring(strErro.IndexOf("table "))        //table \"dbo.CARDS\", column 'Cd_Customer'.
                                                .Replace("\"", string.Empty)            //table dbo.CARDS, column 'Cd_Customer'.
                                                .Replace("table dbo.", string.Empty);   //CARDS, column 'Cd_Customer'.

                sNameTable = "[" + sNameTable.Substring(0, sNameTable.IndexOf(",")) + "]";

                return sNameTable;
            }
            else if (value.Number == 9002)
                throw new Exception(value.Message);

            // For any other error the delete is tried again directly; a new conflict is parsed by
            // recursion, and success or other errors give an empty string.
            try
            {
                Functions.ExecuteCommand(conn, trans, $"DELETE FROM {table}", false);
            }
            catch (SqlException nex)
            {
                if (nex.Number == 9002 || (nex.Number == 547 &&
                        nex.Message.StartsWith("The DELETE statement conflicted with the REFERENCE constraint")))
                    return FullTable(nex, conn, trans, table);
            }

            return string.Empty;
        }
    }
}
