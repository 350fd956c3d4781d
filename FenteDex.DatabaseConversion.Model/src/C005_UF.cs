/*
 * State row that DBEntities keys by C005_Sigla rather than C005_ID, so towns point to it through
 * their C002_UF text; the town set starts empty, and the remaining fields are per-state NFCe and
 * NFe flags and limits.
 */
using System.Collections.Generic;

namespace FenteDex.DatabaseConversion.Model
{
    public class C005_UF
    {
        public C005_UF()
        {
            this.C002_Municipios = new HashSet<C002_Municipios>();
        }
    
        public int C005_ID { get; set; }
        public string C005_Sigla { get; set; }
        public string C005_Nome { get; set; }
        public bool C005_IsPermiteNFCe { get; set; }
        public bool C005_IsPermiteNFCeParaPJ { get; set; }
        public bool C005_IsPermiteNFCeContingenciaOffLine { get; set; }
        public bool C005_IsPAFECF { get; set; }
        public decimal C005_NFCe_ValorMaximoSemIDCliente { get; set; }
        public decimal C005_NFCe_ValorMaximoPorNF { get; set; }
        public int C005_NFe_QtdeMaximaCFAssociados { get; set; }
    
        public virtual ICollection<C002_Municipios> C002_Municipios { get; set; }
    }
}
