/*
 * Lazily reads a semicolon-separated UTF-8 file into city records, one per line. The file is
 * opened only when enumeration begins and is closed when it ends or the enumerator is disposed.
 */
using System.Collections.Generic;
using System.IO;
using   System.Text;

namespace SoldaRio.Framework
{
    public class CitiesFromIbge
    {
        public short Id { get; set; }
        public string Name { get; set; }
        public int Code { get; set; }
        public short StateCode { get; set; }

        public static IEnumerable<CitiesFromIbge> Import(string path)
        {
            // A missing file gives an empty sequence, not an exception.
            if (!File.Exists(path)) yield break;

            using (StreamReader reader = new StreamReader(path, Encoding.UTF8))
            {
                while (!reader.EndOfStream)
                {
                    // Each line needs at least ten fields, with numbers in columns 0, 1 and 8, or
                    // indexing or Parse throws. For example, "7;2;…;1234567;Name" gives Id 7,
                    // StateCode 2, Code 1234567 and Name "Name".
                    var value = reader.ReadLine()?.Split(';');
                    yield return new CitiesFromIbge
                    {
                        Id = short.Parse(value[0]),
                        StateCode = short.Parse(value[1]),
                        Name = value[9],
                        Code = int.Parse(value[8])
                    };
                }
            }
        }
    }
}
