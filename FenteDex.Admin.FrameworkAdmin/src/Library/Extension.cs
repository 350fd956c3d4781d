namespace FenteDex.Admin.FrameworkAdmin.Library
{
    using System;
    using System.ComponentModel;
    using System.Data;

    /// <summary>
    /// Joined from the older framework (017 Library.Extension), where the report screens found it.
    /// </summary>
    public static class Extension
    {
        /// <summary>
        /// Public class to convert any IList to Datatable
        /// </summary>
        public static DataTable ConvertToDataTable<T>(this System.Collections.Generic.IList<T> data)
        {
            var properties = TypeDescriptor.GetProperties(typeof(T));
            var table = new DataTable();
            foreach (PropertyDescriptor prop in properties)
            {
                // DataTable columns cannot have Nullable<T> types, so the underlying type is used
                // and null values are stored as DBNull.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (var item in data)
            {
                var row = table.NewRow();
                foreach (PropertyDescriptor prop in properties)
                {
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(row);
            }

            return table;
        }
    }
}
