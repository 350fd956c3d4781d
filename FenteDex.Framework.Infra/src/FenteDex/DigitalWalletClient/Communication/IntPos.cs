/*
 * Exchanges key = value text files with another program through two subfolders, Req and Resp,
 * under a base path, and maps each line to a property of IntPos_File by reflection. ReadFile takes
 * each line's seven-character header, turns it into a name prefix and converts the value to the
 * matching property's type. Write walks the same properties in the same order and writes each one
 * with its DescriptionAttribute text as the key. Read stores the parsed object in ObjIntPos, and
 * Write serializes whatever ObjIntPos holds. Each Write first tries to delete every .001 and .STS
 * file in both folders, so the new file is normally the only one left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Enums.Intpos;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.DigitalWalletClient.Communication
{
    public class IntPos
    {
        #region Constants
        /// <summary>
        /// The Req and Resp folder names, plus the two file names used in each folder, IntPos.001
        /// and IntPos.STS.
        /// </summary>
        const string CONST_Tx = "Req",
                     CONST_Rx = "Resp",
                     CONST_IntPos_001 = "IntPos.001",
                     CONST_IntPos_Sts = "IntPos.STS";
        #endregion

        #region Fields

        #endregion

        #region Properties
        /// <summary>
        /// Read replaces this with the parsed file, or with null when the file is absent. Write
        /// serializes it, and if it is null Write only clears the folders.
        /// </summary>
        public IntPos_File ObjIntPos { get; set; }
        /// <summary>
        /// These four paths are built from FolderRx or FolderTx, so reading any of them runs that
        /// folder getter and its CreatePath call.
        /// </summary>
        public string FileRx_001 { get { return Path.Combine(FolderRx, CONST_IntPos_001); } }
        public string FileRx_Sts { get { return Path.Combine(FolderRx, CONST_IntPos_Sts); } }
        public string FileTx_001 { get { return Path.Combine(FolderTx, CONST_IntPos_001); } }
        public string FileTx_Sts { get { return Path.Combine(FolderTx, CONST_IntPos_Sts); } }
        /// <summary>
        /// Each read combines the base path with "Resp" and passes it to Utility_Folder.CreatePath
        /// before returning it, so a path lookup has a side effect on disk.
        /// </summary>
        public string FolderRx
        {
            get
            {
                var sDir = Path.Combine(_sPathPadrao, CONST_Rx);
                Framework.InfraStandard.Commons.Utility_Folder.CreatePath(sDir);
                return sDir;
            }
        }
        public string FolderTx
        {
            get
            {
                var sDir = Path.Combine(_sPathPadrao, CONST_Tx);

                Framework.InfraStandard.Commons.Utility_Folder.CreatePath(sDir);

                return sDir;
            }
        }
        /// <summary>
        /// Only enum_intpos_path.Req selects the Req folder. Every other value selects the Resp
        /// folder.
        /// </summary>
        private string File001(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath)
        {
            return (ePath == enum_intpos_path.Req) ? FileTx_001 : FileRx_001;
        }
        private string FileSts(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath)
        {
            return (ePath == enum_intpos_path.Req) ? FileTx_Sts : FileRx_Sts;
        }
        #endregion
        private string _sPathPadrao;
        #region Constructor
        /// <summary>
        /// Reading FolderRx and FolderTx here runs both getters once at construction and prints
        /// both paths to the console with no separator between them.
        /// </summary>
        public IntPos(string sPathPadrao)
        {
            _sPathPadrao = sPathPadrao;
            Console.Write(FolderRx);
            Console.Write(FolderTx);
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reports a file as locked when it cannot be opened with FileShare.None. If read-write
        /// access is refused, it tries again read-only, and any other failure also counts as
        /// locked. A missing file counts as unlocked. The finally block closes the test stream, so
        /// the check never keeps the file open itself.
        /// </summary>
        private bool IsFileLocked(string FileName)
        {
            FileStream objFileStream = null;
            try
            {
                if (File.Exists(FileName))
                    objFileStream = File.Open(FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (UnauthorizedAccessException)
            {
                try
                {
                    objFileStream = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch (Exception)
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                if (objFileStream != null)
                    objFileStream.Close();
            }
            return false;
        }
        /// <summary>
        /// Returns null when the file does not exist. Otherwise it builds a new IntPos_File and
        /// fills one property per line. Lines with no matching writable property are skipped.
        /// </summary>
        private IntPos_File ReadFile(string sFile)
        {
            if (File.Exists(sFile))
            {
                // Spins with no delay until IsFileLocked reports the file free.
                while (IsFileLocked(sFile)) { }
                var lines = File.ReadLines(sFile);
                var INTPOS = Activator.CreateInstance(typeof(IntPos_File));
                // Sorts by the PropertyAttributes flag value. When several property names share a
                // prefix, this order decides which one FirstOrDefault picks, and Write uses the
                // same order for its lines.
                IEnumerable<PropertyInfo> results = INTPOS.GetType().GetProperties().OrderBy(a => a.Attributes);
                foreach (string line in lines)
                {
                    // A line shorter than seven characters makes Substring throw. For a line such
                    // as `012-034 = "AB"`, the header is "012-034" and the prefix looked up is
                    // "_012_034_".
                    string header = line.Substring(0, 7);
                    // The value is everything after the first '=', with double quotes removed and
                    // the ends trimmed, so `012-034 = "AB"` gives AB. A line with no '=' gives
                    // IndexOf -1, so the whole line becomes the value.
                    string value = line.Substring(line.IndexOf("=") + 1).Replace("\"", "").Trim();
                    string trailer = "_" + header.Replace("-", "_") + "_";

                    var prop = results.FirstOrDefault(a => a.Name.StartsWith(trailer));
                    // If no property starts with the full prefix, only the first three header
                    // characters are tried. For example, "012-001" and "012-002" both fall back to
                    // "_012_", which lets a list property collect one item per numbered line.
                    if (prop == null)
                    {
                        //essa condição eh necessaria para evitar o problema de leitura de HD-xxx, para problemas futuros. 
                        trailer = "_" + header.Substring(0, 3) + "_";
                        prop = results.FirstOrDefault(a => a.Name.StartsWith(trailer));
                    }

                    // A header that matches no property, or only a read-only one, is ignored
                    // without error.
                    if (prop != null && prop.CanWrite)
                    {
                        // Caso a propriedade não seja uma lista de string, remove os espaços iniciais
                        if (!new Type[] { typeof(List<string>) }.Contains(prop.PropertyType)) value = value.TrimStart();

                        // Generic types here are either Nullable<T> or List<T>. Nullables are
                        // tested first, and for bool the numeric and non-numeric cases are
                        // separate branches.
                        if (prop.PropertyType.IsGenericType)
                        {
                            if (prop.IsNullableProperty())
                            {
                                if (value == null)
                                {
                                    prop.SetValue(INTPOS, null);
                                }
                                else if (prop.PropertyType == typeof(int?))
                                {
                                    // An empty or blank value leaves an int? null. Anything else
                                    // goes through int.Parse, which throws on non-digits.
                                    prop.SetValue(INTPOS, string.IsNullOrEmpty(value.Trim()) ? null : (object)int.Parse(value.Trim()));
                                }
                                else if (prop.PropertyType == typeof(decimal?))
                                {
                                    // An empty value leaves a decimal? null. Otherwise
                                    // Read_Convert applies its implied-cents rule.
                                    prop.SetValue(INTPOS, string.IsNullOrEmpty(value) ? null : (object)Read_Convert<decimal>(value));
                                }
                                else if (prop.PropertyType == typeof(double?))
                                {
                                    prop.SetValue(INTPOS, Read_Convert<double>(value));
                                }
                                else if ((prop.PropertyType == typeof(bool?)) && (value.IsNumeric()))
                                {
                                    // A numeric text is true only when it is exactly "1", so "0"
                                    // and "2" both give false.
                                    prop.SetValue(INTPOS, (value == "1"));
                                }
                                else if ((prop.PropertyType == typeof(bool?)) && (!value.IsNumeric()))
                                {
                                    // A non-numeric text is true only when it is exactly "S". Any
                                    // other letter gives false.
                                    prop.SetValue(INTPOS, (value == "S"));
                                }
                                else if (prop.PropertyType == typeof(DateTime?))
                                {
                                    // Reads an eight-digit DDMMYYYY text. Inserting '/' at 4 and
                                    // then at 2 turns "DDMMYYYY" into "DDMM/YYYY" and then
                                    // "DD/MM/YYYY". The result is parsed in the current culture.
                                    prop.SetValue(INTPOS, Convert.ToDateTime(value.Insert(4, "/").Insert(2, "/")));
                                }
                                else
                                {
                                    prop.SetValue(INTPOS, value.Trim());
                                }
                            }
                            else if (prop.PropertyType == typeof(List<string>))
                            {
                                // Each matching line appends one item, so repeated headers build
                                // the list in file order.
                                Read_AddGenericType<string>(ref INTPOS, prop, value);
                            }
                            else if (prop.PropertyType == typeof(List<int>))
                            {
                                // int.Parse uses the current culture and throws on empty or
                                // non-numeric text.
                                Read_AddGenericType<int>(ref INTPOS, prop, int.Parse(value.Trim()));
                            }
                            else if (prop.PropertyType == typeof(List<decimal>))
                            {
                                Read_AddGenericType<decimal>(ref INTPOS, prop, Read_Convert<decimal>(value));
                            }
                            else if (prop.PropertyType == typeof(List<double>))
                            {
                                Read_AddGenericType<double>(ref INTPOS, prop, Read_Convert<double>(value));
                            }
                            else if ((prop.PropertyType == typeof(List<bool>)) && (value.IsNumeric()))
                            {
                                Read_AddGenericType<bool>(ref INTPOS, prop, (value == "1"));
                            }
                            else if ((prop.PropertyType == typeof(List<bool>)) && (!value.IsNumeric()))
                            {
                                Read_AddGenericType<bool>(ref INTPOS, prop, (value == "S"));
                            }
                            else if (prop.PropertyType == typeof(List<DateTime>))
                            {
                                Read_AddGenericType<DateTime>(ref INTPOS, prop, Convert.ToDateTime(value.Insert(4, "/").Insert(2, "/")));
                            }
                        }
                        else
                        if (prop.PropertyType == typeof(enum_intpos_path))
                        {
                            // Enum values are matched against their description text, the same
                            // text Write emits through GetDescription.
                            prop.SetValue(INTPOS, value.GetValueFromDescription<enum_intpos_path>());
                        }
                        else if (prop.PropertyType == typeof(enum_intpos_types))
                        {
                            prop.SetValue(INTPOS, value.GetValueFromDescription<enum_intpos_types>());
                        }
                        else
                        if (prop.PropertyType == typeof(string))
                        {
                            prop.SetValue(INTPOS, value);
                        }
                        else
                        if (prop.PropertyType == typeof(int))
                        {
                            // A non-nullable int has no empty case, so a blank value makes
                            // int.Parse throw.
                            prop.SetValue(INTPOS, int.Parse(value.Trim()));
                        }
                        else
                        if (prop.PropertyType == typeof(decimal))
                        {
                            prop.SetValue(INTPOS, Read_Convert<decimal>(value));
                        }
                        else
                        if (prop.PropertyType == typeof(double))
                        {
                            prop.SetValue(INTPOS, Read_Convert<double>(value));
                        }
                        else
                        if ((prop.PropertyType == typeof(bool)) && (value.IsNumeric()))
                        {
                            prop.SetValue(INTPOS, (value == "1"));
                        }
                        else if ((prop.PropertyType == typeof(bool)) && (!value.IsNumeric()))
                        {
                            prop.SetValue(INTPOS, (value == "S"));
                        }
                        else
                        if (prop.PropertyType == typeof(DateTime))
                        {
                            prop.SetValue(INTPOS, Convert.ToDateTime(value.Insert(4, "/").Insert(2, "/")));
                        }
                        else
                        {
                            prop.SetValue(INTPOS, value.Trim());
                        }

                    }
                }
                return (IntPos_File)INTPOS;
            }
            return null;
        }

        /// <summary>
        /// A whole number with no separator is taken to hold two implied decimal places. "12345"
        /// becomes "123,45". Either ',' or '.' is read as the decimal separator, whatever the
        /// current culture.
        /// </summary>
        private T Read_Convert<T>(string value)
        {
            // Two or more digits with no separator get a comma before the last two: "45" becomes
            // "0,45" in effect (0.45), but a single digit such as "5" stays 5. Types other than
            // decimal and double skip this step.
            if ((value.Length > 1) && (!value.Contains(",")) && (!value.Contains(".")) && (new[] { typeof(decimal), typeof(double) }.Contains(typeof(T))))
                value = value.Insert(value.Length - 2, ",");

            // Commas become dots and parsing uses the invariant culture, so "123,45" and "123.45"
            // both give 123.45.
            return (T)Convert.ChangeType(value.Replace(",", "."), typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the list currently on the property, creates one if it is null, appends the
        /// converted value and sets the list back, so each call adds exactly one item.
        /// </summary>
        private void Read_AddGenericType<T>(ref object objeto, PropertyInfo property, object value)
        {
            var lista = property.GetValue(objeto) as IList<T>;
            if (lista == null)
                lista = new List<T>();

            lista.Add((T)Convert.ChangeType(value, typeof(T)));

            property.SetValue(objeto, lista);
        }
        /// <summary>
        /// Writes one line per list item and writes nothing for an empty list. The "XXX" in the
        /// description becomes a 1-based three-digit index, so a key "012-XXX" with two items gives
        /// "012-001" and "012-002", which ReadFile gathers back through its three-character
        /// fallback.
        /// </summary>
        private void Write_GenericType<T>(PropertyInfo property, object value, StringBuilder sbrFile)
        {
            var description = property.GetCustomAttribute<DescriptionAttribute>() as DescriptionAttribute;
            var list = (List<T>)value;
            var index = 0;

            foreach (T item in list)
            {
                index++;
                // Decimal and double items are formatted with at least two decimals in the current
                // culture. Other items use ToString.
                sbrFile.AppendLine(string.Format("{0} = {1}", description.Description.Replace("XXX", index.ToString("000")), item is double || item is decimal ? string.Format("{0:0.00##}", item) : item.ToString()));
            }
        }

        /// <summary>
        /// Waits until the file is free and then deletes it. File.Delete does nothing for a file
        /// that does not exist.
        /// </summary>
        public void Delete(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath, bool IsSts = false)
        {
            var sFile = (IsSts ? FileSts(ePath) : File001(ePath));
            while (IsFileLocked(sFile)) { }
            File.Delete(sFile);
        }
        /// <summary>
        /// Deletes only files whose extension, in upper case, is .STS or .001, so any other file
        /// stays. A failure to delete one file is ignored and the loop goes on.
        /// </summary>
        public void DeleteAll(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath)
        {
            var folder = new DirectoryInfo(ePath == enum_intpos_path.Req ? FolderTx : FolderRx);
            foreach (var file in folder.GetFiles())
            {
                try
                {
                    if (new[] { ".STS", ".001" }.Contains(file.Extension.ToUpper()))
                        file.Delete();
                }
                catch (Exception)
                {
                }

            }

        }
        /// <summary>
        /// Reads any given path and replaces ObjIntPos, with null if the file is missing.
        /// </summary>
        public void Read(string sFile)
        {
            ObjIntPos = ReadFile(sFile);
        }
        /// <summary>
        /// Reads only the .001 file of the chosen folder, never the .STS file.
        /// </summary>
        public void Read(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath)
        {
            ObjIntPos = ReadFile(File001(ePath));
        }
        /// <summary>
        /// Clears both folders before anything else, even when ObjIntPos is null. The target file
        /// is then the .STS or .001 file of the folder chosen by ePath.
        /// </summary>
        public void Write(FenteDex.Framework.Infra.Enums.Intpos.enum_intpos_path ePath, bool IsSts = false)
        {
            // Limpa os diretórios que tem os arquivos de Intpos, com e sem extensão
            DeleteAll(enum_intpos_path.Req);
            DeleteAll(enum_intpos_path.Resp);

            if (ObjIntPos != null)
            {
                // Uses the same ordering as ReadFile, which fixes the order of lines in the file.
                IEnumerable<PropertyInfo> results = Activator.CreateInstance(typeof(IntPos_File)).GetType().GetProperties().OrderBy(a => a.Attributes);

                var sbrFile = new StringBuilder();

                foreach (PropertyInfo prop in results)
                {
                    object value = prop.GetValue(ObjIntPos);

                    // Null nullables and null lists are skipped, so no line is written for them.
                    if (prop.PropertyType.IsGenericType)
                    {
                        // The key comes from the property's DescriptionAttribute. A property
                        // without one leaves description null.
                        var description = typeof(IntPos_File).GetProperty(prop.Name).GetCustomAttribute<DescriptionAttribute>() as DescriptionAttribute;
                        var newValue = prop.GetValue(ObjIntPos);

                        if (newValue == null)
                        {
                            Console.Write("nada faz!");
                        }
                        else if (prop.IsNullableProperty())
                        {
                            // Writes "1" or "0", which ReadFile reads back as a numeric boolean.
                            if (prop.PropertyType == typeof(bool?))
                            {
                                // Nullable booleans go out as "1" or "0", which ReadFile reads
                                // back as numeric booleans.
                                sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, bool.Parse(prop.GetValue(ObjIntPos).ToString()) ? "1" : "0"));
                            }
                            else
                            if (prop.PropertyType == typeof(decimal?))
                            {
                                // Decimal values are written in the current culture with at least
                                // two decimals, so a whole amount keeps its separator and
                                // Read_Convert does not take its last two digits as cents.
                                sbrFile.AppendLine(string.Format("{0} = {1:0.00##}", description.Description, prop.GetValue(ObjIntPos)));
                            }
                            else if (prop.PropertyType == typeof(double?))
                            {
                                // Written with plain ToString in the current culture, with no
                                // fixed number of decimals.
                                sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, (prop.GetValue(ObjIntPos).ToString())));
                            }
                            else
                            {
                                sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, (prop.GetValue(ObjIntPos).ToString()).RemoveIlegalChars()));
                            }
                        }
                        else if (prop.PropertyType == typeof(List<string>))
                        {
                            Write_GenericType<string>(prop, newValue, sbrFile);
                        }
                        else if (prop.PropertyType == typeof(List<int>))
                        {
                            Write_GenericType<int>(prop, newValue, sbrFile);
                        }
                        else if (prop.PropertyType == typeof(List<decimal>))
                        {
                            Write_GenericType<decimal>(prop, newValue, sbrFile);
                        }
                        else if (prop.PropertyType == typeof(List<double>))
                        {
                            Write_GenericType<double>(prop, newValue, sbrFile);
                        }
                        else if (prop.PropertyType == typeof(List<bool>))
                        {
                            Write_GenericType<bool>(prop, newValue, sbrFile);
                        }
                        else if (prop.PropertyType == typeof(List<DateTime>))
                        {
                            Write_GenericType<DateTime>(prop, newValue, sbrFile);
                        }
                    }
                    else if (!string.IsNullOrEmpty(value?.ToString()))
                    {
                        var description = typeof(IntPos_File).GetProperty(prop.Name).GetCustomAttribute<DescriptionAttribute>() as DescriptionAttribute;

                        if (prop.PropertyType == typeof(enum_intpos_types))
                        {
                            // Enums are written as their description text, which ReadFile turns
                            // back into the value with GetValueFromDescription.
                            sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, ((enum_intpos_types)Enum.Parse(typeof(enum_intpos_types), value.ToString())).GetDescription()));
                        }
                        else if (prop.PropertyType == typeof(enum_intpos_path))
                        {
                            sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, ((enum_intpos_path)Enum.Parse(typeof(enum_intpos_path), value.ToString())).GetDescription()));
                        }
                        else if (prop.PropertyType == typeof(bool))
                        {
                            // A plain bool is written as "1" or "0", like the nullable branch.
                            sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, bool.Parse(prop.GetValue(ObjIntPos).ToString()) ? "1" : "0"));
                        }
                        else
                        {
                            // Every other type, including int, decimal and DateTime, is written as
                            // its current-culture ToString, passed through RemoveIlegalChars.
                            sbrFile.AppendLine(string.Format("{0} = {1}", description.Description, prop.GetValue(ObjIntPos).ToString().RemoveIlegalChars()));
                        }
                    }


                }
                // WriteAllText replaces any existing file at the target path. This runs only when
                // ObjIntPos is not null.
                File.WriteAllText(IsSts ? FileSts(ePath) : File001(ePath), sbrFile.ToString());
            }
        }
        #endregion

        #region Implementations

        #endregion

    }

}
