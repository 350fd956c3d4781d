/*
 * Entity for a C022 row as mapped by C022Configuration. It holds the vehicle key and two separate
 * C003 keys, each paired with its own navigation, plus a date, codes, KM and decimal amounts.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C022_Abastecimentos
    {
        public int C003_ID_Funcionario { get; set; }
        public int C003_ID_Posto { get; set; }
        public int C021_ID { get; set; }
        public string C022_Combustivel { get; set; }
        public DateTime C022_Data_Movimento { get; set; }
        public int C022_ID { get; set; }
        public int C022_KM { get; set; }
        public decimal C022_Quantidade { get; set; }
        public string C022_Tipo_Abastecimento { get; set; }
        public decimal C022_Valor_Total { get; set; }
        public decimal C022_Valor_Unitario { get; set; }
        /// <summary>
        /// Each of these two navigations to the C003 type pairs with one of the two C003 key
        /// columns above.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Funcionario { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Posto { get; set; }
        public virtual C021_Veiculos C021_Veiculos { get; set; }
    }
}
