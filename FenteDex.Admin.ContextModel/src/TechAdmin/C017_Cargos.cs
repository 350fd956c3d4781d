/*
 * Holds one C017_Cargos row: its id, its name, and two collections of related
 * C010_SobreFuncionarios and C038_ContatoResponsavel records, which the constructor starts empty.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Collections.Generic;
    
    public class C017_Cargos
    {
        public C017_Cargos()
        {
            this.C010_SobreFuncionarios = new HashSet<C010_SobreFuncionarios>();
            this.C038_ContatoResponsavels = new HashSet<C038_ContatoResponsavel>();
        }

        public int C017_ID { get; set; }
        public string C017_Nome { get; set; }
    
        public virtual ICollection<C010_SobreFuncionarios> C010_SobreFuncionarios { get; set; }
        public virtual ICollection<C038_ContatoResponsavel> C038_ContatoResponsavels { get; set; }

        /// <summary>
        /// Returns C017_Nome unchanged, so a role whose name is null gives a null string.
        /// </summary>
        public override string ToString()
        {
            return C017_Nome;
        }
    }
}
