/*
 * Holds one C012_PlanosDeContas row along with its two collections of related
 * C003_EntidadesDeRelacionamentos and T003_Titulos records.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System.Collections.Generic;
    
    public class C012_PlanosDeContas
    {
        /// <summary>
        /// Both collections start as empty HashSets so a new instance can accept Add calls before
        /// anything is loaded. Because they are virtual, Entity Framework proxies can fill them
        /// lazily when lazy loading is enabled.
        /// </summary>
        public C012_PlanosDeContas()
        {
            this.C003_EntidadesDeRelacionamentos = new HashSet<C003_EntidadesDeRelacionamentos>();
            this.T003_Titulos = new HashSet<T003_Titulos>();
        }

        public string C012_Descricao { get; set; }
        public int C012_ID { get; set; }
        public bool C012_IsBasico { get; set; }
        public bool C012_IsDesativado { get; set; }
        public string C012_PC { get; set; }

        public virtual ICollection<C003_EntidadesDeRelacionamentos> C003_EntidadesDeRelacionamentos { get; set; }
        public virtual ICollection<T003_Titulos> T003_Titulos { get; set; }
    }
}
