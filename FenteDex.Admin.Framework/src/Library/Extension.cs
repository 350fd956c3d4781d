namespace FenteDex.Admin.Framework.Library
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Xml;

    public static class Extension
    {
        /// <summary>
        /// Códigos para remover namespaces do xml
        /// </summary>
        public static string RemoveAllNamespaces(this string xml)
        {
            if (xml.Contains("<?xml"))
            {
                // The declaration is removed before LoadXml, so the rewritten string has no
                // encoding declaration.
                xml = xml.Substring(xml.IndexOf("?>", StringComparison.Ordinal) + 2);
            }

            var xmlDocumentWithoutNs = new XmlDocument();
            xmlDocumentWithoutNs.LoadXml(xml);

            // The optional prefix group matches only one word character, so a prefix such as
            // xmlns:ns2 is not matched.
            var pattern = @"\s+xmlns\s*(:\w)?\s*=\s*\""(?<url>[^\""]*)\""";
            var target = xmlDocumentWithoutNs.OuterXml;

            // assinatura Xmal pode mudar se namespaces for alterado
            foreach (var m in Regex.Matches(target, pattern))
            {
                // Namespaces from w3.org and xmldsig are kept, because removing them would break
                // XML signatures.
                if (m.ToString().Contains("w3.org") || m.ToString().Contains("xmldsig") || ((Match)m).Groups[1].Success)
                {
                    continue;
                }

                target = target.Replace(m.ToString(), string.Empty);
            }

            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(target);
            return xmlDocument.OuterXml;
        }

        public static void RemoveNamespace(this XmlDocument document, string @namespace)
        {
            // Removes both the prefix on element names and the prefix's xmlns declaration by
            // rewriting InnerXml.
            document.InnerXml = Regex.Replace(document.InnerXml, @"((?<=\</|\<)" + @namespace + @":|xmlns:" + @namespace + "=\"[^\"]+\")", "");
        }

        /// <summary>
        /// Adiciona a coluna de check box seleção dos módulos a instalar
        /// </summary>
        public static DataTable InsertSelectColumn(this DataTable table)
        {
            // The column is non-null with default false, so rows that already exist read as
            // unselected.
            using (var column = new DataColumn("IsSelecionado", typeof(bool)))
            {
                column.DefaultValue = false;
                column.AllowDBNull = false;
                table.Columns.Add(column);
            }

            return table;
        }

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

        public static DataTable CopyToDataTable(this IQueryable objectQry)
        {
            // Columns come from the first item's runtime type, and values are assigned by
            // position, so every item must have the same property order. The query is enumerated
            // twice, once for the columns and once for the rows.
            var dt = new DataTable(); //This is the unique datatable that will be returned

            //First it is neccessary to find one row in the objectQry enumerator to get the different columns to add to Datatable
            foreach (var obj in objectQry)
            {
                //Iterate each column in the obj
                var objInfo = obj.GetType().GetProperties();
                for (var i = 0; i < objInfo.Length; i++)
                {
                    if (objInfo[i].PropertyType.Name == "Nullable`1")
                    {
                        // Gets the inner type name from the property's text form, for example
                        // "System.Nullable`1[System.Int32] X" gives System.Int32.
                        dt.Columns.Add(objInfo[i].Name, Nullable.GetUnderlyingType(objInfo[i].PropertyType));
                    }
                    else
                    {
                        dt.Columns.Add(objInfo[i].Name, objInfo[i].PropertyType);
                    }
                }

                break; //it is neccessary break the foreach structure just after assigning the Datatable Columns
            }

            var enumer = objectQry.GetEnumerator(); //get the enumerator

            while (enumer.MoveNext()) //Iterate the rows in enumeration
            {
                var objInfov = enumer.Current.GetType().GetProperties();
                var dr = dt.NewRow();

                for (var i = 0; i < objInfov.Length; i++) //Iterate the columns
                {
                    var value = objInfov[i].GetValue(enumer.Current, null);
                    dr[i] = value ?? DBNull.Value; //assign the value of the property of the enumeration
                }

                dt.Rows.Add(dr); //Add the filled row to the datatable
            }


            return dt;
        }
    }
}
