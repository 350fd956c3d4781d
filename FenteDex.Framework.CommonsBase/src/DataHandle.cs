/*
 * Helpers that reshape LINQ data. CopyToDataTable copies each element of a query into a DataTable
 * with one column per public property. BuildContainsExpression builds an expression-tree predicate
 * that is true when a selected value equals any value in a given list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace FenteDex.Framework.CommonsBase
{
    public class DataHandle
    {
        public static DataTable CopyToDataTable(string Name, IQueryable objectQry) 
        {
            var dt = new DataTable(Name);

            // Columns are built from the first element only, and the loop then breaks. An empty
            // query gives a table with no columns and no rows.
            foreach (var item in objectQry)
            {
                var fields = item.GetType().GetProperties();
                for (int f = 0; f < fields.Length; f++)
                {
                    // DataTable columns cannot take Nullable<T>. For a nullable int property,
                    // PropertyInfo.ToString gives "System.Nullable`1[System.Int32] Name", and
                    // splitting on the brackets and taking index 1 gives "System.Int32".
                    if (fields[f].PropertyType.Name == "Nullable`1")
                        dt.Columns.Add(fields[f].Name, Type.GetType(fields[f].ToString().Split('[', ']')[1]));
                    else
                        dt.Columns.Add(fields[f].Name, fields[f].PropertyType);
                }
                break;
            }

            // The query is enumerated a second time to fill the rows. Values are written by
            // position, so every element must list its properties in the same order as the first,
            // and null values become DBNull.
            IEnumerator RegEnuer = objectQry.GetEnumerator();
            while (RegEnuer.MoveNext())
            {
                var RegObject = RegEnuer.Current;
                var RegFields = RegObject.GetType().GetProperties();
                DataRow RegRow = dt.NewRow();
                for (int f = 0; f < RegFields.Length; f++)
                {
                    var value = RegFields[f].GetValue(RegObject, null);
                    RegRow[f] = value ?? DBNull.Value;
                }
                dt.Rows.Add(RegRow);
            }

            return dt;
        }

        public static Expression<Func<TElement, bool>> BuildContainsExpression<TElement, TValue>(
                                            Expression<Func<TElement, TValue>> valueSelector,
                                            IEnumerable<TValue> values)
        {
            if (null == valueSelector) 
            { 
                throw new ArgumentNullException("valueSelector"); 
            }
            if (null == values) 
            { 
                throw new ArgumentNullException("values");
            }

            // The selector's own parameter is reused so that valueSelector.Body, which refers to
            // it, stays bound in the new lambda.
            var p = valueSelector.Parameters.Single();
            if (!values.Any())
            {
                return e => false;
            }

            // For values {1, 2, 3} this builds ((sel == 1) | (sel == 2)) | (sel == 3) over the
            // selector body.
            var orElse = values.Select(value => Expression.Equal(valueSelector.Body, Expression.Constant(value, typeof(TValue)))).Aggregate((accumulate, equal) => Expression.Or(accumulate, equal));

            return Expression.Lambda<Func<TElement, bool>>(orElse, p);
        }

    }
}
