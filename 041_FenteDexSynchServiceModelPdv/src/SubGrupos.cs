namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.Collections.Generic;
    
    public partial class SubGrupos
    {
        /// <summary>
        /// Starts the collection empty so callers can add related products without a null check; EF
        /// lazy loading can replace it because the property is virtual.
        /// </summary>
        public SubGrupos()
        {
            this.Produtos = new HashSet<Produtos>();
        }
    
        public int Código { get; set; }
        public string Descrição { get; set; }
        public Nullable<int> Grupo { get; set; }
    
        public virtual Grupos Grupos { get; set; }
        public virtual ICollection<Produtos> Produtos { get; set; }
    }
}
