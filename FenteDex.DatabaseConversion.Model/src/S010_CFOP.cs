using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    /// <summary>
    /// Fiscal operation code (CFOP) row; S010_ID is the code as text, for example "5.102".
    /// </summary>
    public class S010_CFOP
    {
        public S010_CFOP()
        {
            this.R001_ProdutosComercializados_CFOP = new HashSet<R001_ProdutosComercializados_CFOP>();
        }

        public string S010_ID { get; set; }

        public virtual ICollection<R001_ProdutosComercializados_CFOP> R001_ProdutosComercializados_CFOP { get; set; }
    }
}
