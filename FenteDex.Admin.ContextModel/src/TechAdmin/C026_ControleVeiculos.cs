/*
 * Plain data for one C026_ControleVeiculos row, with virtual navigations to the C021 row and to
 * the two C003 rows chosen by C003_ID_Condutor and C003_ID_Responsavel.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C026_ControleVeiculos
    {
        public int C026_ID { get; set; }
        public int C021_ID { get; set; }
        public int C003_ID_Condutor { get; set; }
        public int C003_ID_Responsavel { get; set; }
        public DateTime C026_Data_Saida { get; set; }
        public int C026_KM_Saida { get; set; }
        /// <summary>
        /// These nullable types match the optional columns: null means no value has been stored
        /// yet, so code reading them must check HasValue before use.
        /// </summary>
        public DateTime? C026_Data_Chegada { get; set; }
        public int? C026_KM_Chegada { get; set; }
        public string C026_QuantidadeCombustivel { get; set; }
        public string C026_Itinerario { get; set; }
        public string C026_TipoUso { get; set; }
        public bool C026_Vistoriado { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Condutor { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Responsavel { get; set; }
        public virtual C021_Veiculos C021_Veiculos { get; set; }
    }
}
