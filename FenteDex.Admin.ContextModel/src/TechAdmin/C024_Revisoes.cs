/*
 * Plain data for one C024_Revisoes row: IDs pointing at a C021 row and two C003 rows, plus
 * description, date, KM and an optional note. The virtual navigations let Entity Framework load
 * those related rows lazily through proxies.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public partial class C024_Revisoes
    {
        public int C024_ID { get; set; }
        public int C021_ID { get; set; }
        public int C003_ID_Fornecedor { get; set; }
        public int C003_ID_Responsavel { get; set; }
        public string C024_Descricao { get; set; }
        public DateTime C024_Data_Movimento { get; set; }
        public int C024_KM { get; set; }
        public string C024_Observacao { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Fornecedor { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Responsavel { get; set; }
        public virtual C021_Veiculos C021_Veiculos { get; set; }
    }
}
