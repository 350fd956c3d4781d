using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace FenteDex.DatabaseClear.ViewModel
{
    public static class Functions
    {
        /// <summary>
        /// With IsReturn set, the first column of the last row read is returned as text, or empty
        /// if there are no rows. Otherwise the text is split on each "GO" that stands alone between
        /// blanks, and each non-blank piece runs separately.
        /// </summary>
        public static string ExecuteCommand(SqlConnection tsContext, SqlTransaction tsTransaction, string sql, bool IsReturn = false)
        {
            using (SqlCommand cmd = tsContext.CreateCommand())
            {
                // The timeout is one day, because deletes on large tables can run for a long time.
                cmd.CommandTimeout = 86400;
                cmd.CommandType = CommandType.Text;
                cmd.Transaction = tsTransaction;

                if (IsReturn)
                {
                    cmd.CommandText = sql;
                    // The reader must be closed before the next command on this connection. Here
                    // it is closed when the block below ends.
                    using (SqlDataReader cmdDataReader = cmd.ExecuteReader())
                    {
                        string szResult = string.Empty;
                        while (cmdDataReader.Read())
                        {
                            szResult = cmdDataReader[0].ToString();
                        }

                        return szResult;
                    }
                }
                else
                {
                    foreach (string strCmd in Regex.Split(sql, @"(?<=^|\s)GO(?=\s|$)"))
                    {
                        if (string.IsNullOrWhiteSpace(strCmd)) continue;
                        cmd.CommandText = strCmd;
                        cmd.ExecuteNonQuery();
                    }

                    return string.Empty;
                }
            }
        }
    }
}
