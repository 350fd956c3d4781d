/*
 * Entity for a C001_Municipios row: CEP, distance, nullable IBGE number, name and S001_Sigla. It
 * references S001_UnidadesFederativas and holds the C002_Enderecos rows that use its C001_ID.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C001_Municipios
    {
        public C001_Municipios()
        {
            C002_Enderecos = new HashSet<C002_Enderecos>();

        }
        public string C001_CEP { get; set; }
        public int C001_Distancia { get; set; }
        public long? C001_IBGE { get; set; }
        public int C001_ID { get; set; }
        public string C001_Nome { get; set; }
        public string S001_Sigla { get; set; }

        public virtual S001_UnidadesFederativas S001_UnidadesFederativas { get; set; }
        public virtual ICollection<C002_Enderecos> C002_Enderecos { get; set; }

        /// <summary>
        /// Returns the name, so string conversion and display of the object show C001_Nome; the
        /// result is null when the name is unset.
        /// </summary>
        public override string ToString()
        {
            return C001_Nome;
        }
    }
}
