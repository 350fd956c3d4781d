/*
 * Row keyed by its int Código in DBEntities; employees point to it through their nullable Cargo
 * field, so the link is optional, and the Funcionários set starts empty.
 */
using System;
using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{

    public class Cargos
    {
        public Cargos()
        {
            this.Funcionários = new HashSet<Funcionários>();
        }

        public int Código { get; set; }
        public string Descrição { get; set; }
        public Nullable<bool> Vendedor { get; set; }
        public bool IsCobrador { get; set; }
    
        public virtual ICollection<Funcionários> Funcionários { get; set; }
    }
}
