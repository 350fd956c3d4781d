// Stand-in for the SqlBulkCopy extension methods of Z.BulkOperations (not served by any registry):
// BulkInsert and BulkMerge of a DataTable, with the table's PrimaryKey columns as the merge key.
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace System.Data.SqlClient
{
    public static class SqlBulkCopyExtensions
    {
        public static void BulkInsert(this SqlBulkCopy bulkCopy, DataTable table) => bulkCopy.WriteToServer(table);

        /// <summary>Updates the rows whose key already exists in the destination table and inserts the others.</summary>
        public static void BulkMerge(this SqlBulkCopy bulkCopy, DataTable table)
        {
            var keys = table.PrimaryKey;
            if (keys.Length == 0) throw new InvalidOperationException("BulkMerge needs the PrimaryKey of the DataTable.");
            var connection = (SqlConnection)typeof(SqlBulkCopy).GetField("_connection", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bulkCopy);
            var target = "[" + bulkCopy.DestinationTableName.Trim('[', ']') + "]";
            var others = table.Columns.Cast<DataColumn>().Where(c => !keys.Contains(c)).ToList();
            string Eq(DataColumn c) => $"[{c.ColumnName}] = @p{c.Ordinal}";
            var where = string.Join(" AND ", keys.Select(Eq));
            var update = others.Count == 0 ? null : $"UPDATE {target} SET {string.Join(", ", others.Select(Eq))} WHERE {where}";
            var all = table.Columns.Cast<DataColumn>().ToList();
            var insert = $"SET IDENTITY_INSERT {target} ON; INSERT INTO {target} ({string.Join(", ", all.Select(c => $"[{c.ColumnName}]"))}) " +
                         $"VALUES ({string.Join(", ", all.Select(c => "@p" + c.Ordinal))}); SET IDENTITY_INSERT {target} OFF";
            var exists = $"SELECT COUNT(*) FROM {target} WHERE {where}";
            foreach (DataRow row in table.Rows)
            {
                SqlCommand Command(string sql)
                {
                    var cmd = new SqlCommand(sql, connection);
                    foreach (var c in all) cmd.Parameters.AddWithValue("@p" + c.Ordinal, row[c] ?? DBNull.Value);
                    return cmd;
                }
                using (var check = Command(exists))
                    if ((int)check.ExecuteScalar() > 0)
                    {
                        if (update != null) using (var cmd = Command(update)) cmd.ExecuteNonQuery();
                        continue;
                    }
                using (var cmd = Command(insert)) cmd.ExecuteNonQuery();
            }
        }
    }
}
