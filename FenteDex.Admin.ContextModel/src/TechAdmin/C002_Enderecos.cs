/*
 * Entity for a C002_Enderecos row: text address fields, a DbGeography location, the C001_ID of its
 * C001_Municipios row, and the R001 link rows that reference it by C002_ID.
 */
using System.Collections.Generic;
using System.Data.Entity.Spatial;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C002_Enderecos
    {
        public C002_Enderecos()
        {
            // The collection starts empty so that a new instance can take link rows before it is
            // saved.
            R001_Enderecos_EntidadesDeRelacimentos = new HashSet<R001_Enderecos_EntidadesDeRelacimentos>();
        }
        public int C001_ID { get; set; }
        public string C002_Bairro { get; set; }
        public string C002_CaixaPostal { get; set; }
        public string C002_CEP { get; set; }
        public string C002_Complemento { get; set; }
        public int C002_ID { get; set; }
        public string C002_Logradouro { get; set; }
        public string C002_Numero { get; set; }
        public DbGeography C002_LocalizacaoGeo { get; set; }

        public virtual C001_Municipios C001_Municipios { get; set; }
        public virtual ICollection<R001_Enderecos_EntidadesDeRelacimentos> R001_Enderecos_EntidadesDeRelacimentos { get; set; }
    }
}
