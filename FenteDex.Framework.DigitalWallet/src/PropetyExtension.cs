/*
 * Maps an object's properties onto the pieces of an HTTP request, guided by the
 * ParametersAttribute on each property of the request type T. FormatParameters builds the URI by
 * filling path placeholders and appending query pairs, and it adds header values to a dictionary.
 * FormatPropertysFromBodyRaw then clears every non-body property, so only body data is left to
 * serialize. Both read values through GetPropertyPrm, which turns a value into text and returns
 * null for a missing, null or empty value, as judged by IsNullableProperty. PropetyExtension is
 * the name, value and kind record passed between them.
 */
using Newtonsoft.Json;
using FenteDex.Framework.InfraStandard.Commons.Attributes;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using System.Reflection;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Propetyextension class
    /// </summary>
    public class PropetyExtension
    {
        /// <summary>
        /// Gets or sets the value of name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the value of value
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the value of idatt
        /// </summary>
        public int IdAtt { get; set; }
    }
    public static class property
    {
        /// <summary>
        /// Formats the parameters using the specified value, object, headers, and isdatetimeincludems
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="objeto">The objeto</param>
        /// <param name="headers">The headers</param>
        /// <param name="IsDateTimeIncludeMs">The isdatetimeincludems</param>
        /// <returns>A string</returns>
        public static string FormatParameters<T>(this string value, object objeto, Dictionary<string, string> headers, bool IsDateTimeIncludeMs = false)
        {
            // The request type's parameter text from GetAtr_Parameters is appended before any
            // substitution, so path placeholders may sit in either the base value or that text.
            string uri =
                value +
                typeof(T).GetAtr_Parameters();

            // Only readable properties are visited; a null objeto makes every pass do nothing, and
            // the base URI is returned.
            foreach (var pi in typeof(T).GetProperties()
                                        .Where(a => a.GetMethod != null))
            {
                if (objeto != default)
                {
                    // Precondition: each readable property of T carries ParametersAttribute,
                    // because attrb is used without a null check.
                    ParametersAttribute attrb = pi.GetCustomAttribute<ParametersAttribute>();
                    if (new enum_DW_Parameters[] { enum_DW_Parameters.path, enum_DW_Parameters.query }.Contains(attrb.parameter))
                    {
                        // Path and query names get underscores turned into dots, since IsReplace
                        // defaults to true; a null or empty value skips the property and leaves
                        // its placeholder unfilled.
                        var objDp = GetPropertyPrm<T>(objeto, pi.Name, IsDateTimeIncludeMs);
                        if (objDp == null)
                        {
                            continue;
                        }
                        else if (string.IsNullOrEmpty(objDp?.Value))
                        {
                            continue;
                        }
                        switch (attrb.parameter)
                        {
                            case enum_DW_Parameters.tls:
                                continue;
                            case enum_DW_Parameters.body:
                                continue;
                            case enum_DW_Parameters.path:
                                {
                                    // Placeholders match the lower-cased name. For example, a
                                    // property Conta_Id becomes the name "Conta.Id" and replaces
                                    // "{conta.id}" in the URI.
                                    uri = uri.Replace("{" + objDp.Name.ToLower() + "}", objDp.Value);
                                    break;
                                }
                            case enum_DW_Parameters.query:
                                {
                                    // The first query pair opens with ? and later ones with &, as
                                    // in ?a=1 then &b=2; a ? already present in the base text
                                    // counts as the first.
                                    bool isExistQuery = uri.Contains("?");
                                    uri += (isExistQuery ? "&" : "?") + $"{objDp.Name}={objDp.Value}";
                                    break;
                                }
                        }
                    }
                    else if (attrb.parameter == enum_DW_Parameters.header)
                    {
                        // Header names keep their underscores, because IsReplace is false.
                        var objDp = GetPropertyPrm<T>(objeto, pi.Name, IsDateTimeIncludeMs, false);
                        if (objDp != null)
                        {
                            if (!string.IsNullOrEmpty(objDp?.Value))
                            {
                                if (headers == null)
                                {
                                    headers = new Dictionary<string, string>();
                                }
                                // Dictionary.Add throws if a header with the same name is already
                                // present.
                                headers.Add(objDp.Name, objDp.Value);
                            }
                        }
                    }
                }
            }
            return uri;
        }
        /// <summary>
        /// Obtains the property prm
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="name">The name</param>
        /// <param name="IsDateTimeIncludeMs">The isdatetimeincludems</param>
        /// <returns>A PropetyExtension</returns>
        public static PropetyExtension GetPropertyPrm<T>(this object value, string name, bool IsDateTimeIncludeMs = false, bool IsReplace = true)
        {
            PropetyExtension objRetorno = null;
            // GetProperty returns null for an unknown name, which IsNullableProperty treats as
            // empty, so the method then returns null.
            PropertyInfo propertyInfo = typeof(T).GetProperty(name);

            // A null value, or one whose ToString is empty, yields null instead of a record.
            if (!propertyInfo.IsNullableProperty(value))
            {
                ParametersAttribute attrb = propertyInfo.GetCustomAttribute<ParametersAttribute>();
                // A property without ParametersAttribute also yields null; IdAtt below stores the
                // attribute's parameter kind as its integer value.
                if (attrb != null)
                {
                    objRetorno = new PropetyExtension
                    {
                        Name = IsReplace ? propertyInfo.Name.Replace("_", ".") : propertyInfo.Name,
                        IdAtt = (int)attrb.parameter,
                        Value = string.Empty
                    };
                    object _data = propertyInfo.GetValue(value);
                    if (_data != null)
                    {
                        if (propertyInfo.PropertyType == typeof(DateTime) || propertyInfo.PropertyType == typeof(DateTime?))
                        {
                            // Dates go through ToString and DateTime.Parse in the current culture
                            // and are then written as year-month-day with a T separator. The .ff
                            // variant adds two fraction digits, and the trailing Z is written as a
                            // literal letter.
                            DateTime format = DateTime.Parse(_data.ToString());
                            objRetorno.Value = (IsDateTimeIncludeMs ? format.ToString("yyyy-MM-ddTHH:mm:ss.ffZ") : format.ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        }
                        else if (propertyInfo.PropertyType == typeof(decimal) || propertyInfo.PropertyType == typeof(decimal?))
                        {
                            // Decimal, double, bool and every other type all use plain ToString,
                            // so numbers follow the current culture and a bool gives True or
                            // False.
                            objRetorno.Value = _data.ToString();
                        }
                        else if (propertyInfo.PropertyType == typeof(double) || propertyInfo.PropertyType == typeof(double?))
                        {
                            objRetorno.Value = _data.ToString();
                        }
                        else if (propertyInfo.PropertyType == typeof(bool) || propertyInfo.PropertyType == typeof(bool?))
                        {
                            objRetorno.Value = _data.ToString();
                        }
                        else
                        {
                            objRetorno.Value = _data.ToString();
                        }
                    }
                }
            }
            return objRetorno;
        }
        /// <summary>
        /// Is nullable property using the specified property info
        /// </summary>
        /// <param name="propertyInfo">The propertyinfo</param>
        /// <param name="obj">The obj</param>
        /// <returns>The is nullable property</returns>
        public static bool IsNullableProperty(this PropertyInfo propertyInfo,
                           object obj)
        {
            // A missing property counts as empty.
            if (propertyInfo == default)
                return true;

            object value = propertyInfo.GetValue(obj, null);

            if (value == default)
                return true;

            // Null, and any value whose text is empty such as an empty string, count as empty; a
            // zero number does not, since its text is "0".
            if (string.IsNullOrEmpty(value.ToString()))
                return true;

            return false;
        }
        /// <summary>
        /// Determine whether the following is nullable enum
        /// </summary>
        /// <param name="t">The </param>
        /// <returns>The is nullable enum</returns>
        public static bool IsNullableEnum(this Type t)
        {
            // True only for a Nullable of an enum: int? and a plain enum both give false.
            Type u = Nullable.GetUnderlyingType(t);
            return u != default && u.IsEnum;
        }
        /// <summary>
        /// Formats the propertys from body raw using the specified objeto
        /// </summary>
        /// <param name="objeto">The objeto</param>
        /// <param name="IsDateTimeIncludeMs">The isdatetimeincludems</param>
        /// <returns>The object</returns>
        public static object FormatPropertysFromBodyRaw<T>(this object objeto, bool IsDateTimeIncludeMs = false)
        {
            try
            {
                // A string body is passed through untouched.
                if (objeto.GetType() == typeof(string))
                {
                    return objeto;
                }
                bool isValid = true;
                foreach (var pi in typeof(T).GetProperties()
                                            .Where(a => a.GetMethod != null))
                {

                    // Non-body properties that hold a value are cleared on the passed object
                    // itself, so FormatParameters must read the same object before this runs.
                    if (typeof(T).GetProperty(pi.Name).GetCustomAttribute<ParametersAttribute>().parameter != enum_DW_Parameters.body &&
                        GetPropertyPrm<T>(objeto, pi.Name) != null)
                    {
                        pi?.SetValue(objeto, null);
                    }
                    // isValid stays true only while every property seen so far reads as null, and
                    // the first property still holding a value clears it.
                    if (isValid)
                    {
                        if (pi?.GetValue(objeto) != default)
                        {
                            isValid = false;
                        }
                    }
                }
                // When nothing is left, null is returned, and RestHelper then sends no body at
                // all.
                return isValid ? default : objeto;
            }
            catch
            {
                // Any reflection failure, such as a property lacking ParametersAttribute, returns
                // the object as it stands, possibly already partly cleared.
                return objeto;
            }
        }
    }
}
