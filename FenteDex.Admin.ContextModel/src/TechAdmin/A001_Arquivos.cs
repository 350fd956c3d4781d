/*
 * Entity for an A001_Arquivos row: its bytes, generated key, hash text and name. It also holds
 * navigation collections to the two link types that point at it through A001_ID, and
 * A001Configuration maps it to its table.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using FenteDex.Admin.ContextModel.TechAdmin;

// ReSharper disable once CheckNamespace
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class A001_Arquivos
    {
        public A001_Arquivos()
        {
            R002_C025_A001 = new HashSet<R002_C025_A001>();
        }
        public byte[] A001_Arquivo { get; set; }
        public int A001_ID { get; set; }
        public string A001_MD5 { get; set; }
        public string A001_Nome { get; set; }

        public virtual ICollection<R002_C025_A001> R002_C025_A001 { get; set; }
        public virtual ICollection<R010_C021_A001> R010_C021_A001 { get; set; }
    }
}
