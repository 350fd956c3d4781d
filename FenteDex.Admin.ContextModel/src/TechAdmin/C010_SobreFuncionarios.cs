/*
 * Holds one C010 row: its C003_ID key, an optional C017_ID with its C017_Cargos navigation, a
 * date, a decimal value and the linked C003 entity.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin
{
    using System;

    public class C010_SobreFuncionarios
    {
        public int C003_ID { get; set; }

        public Nullable<int> C017_ID { get; set; }

        public System.DateTime C010_DataNascimento { get; set; }

        public decimal C010_Valor { get; set; }

        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos { get; set; }

        public virtual C017_Cargos C017_Cargos { get; set; }
    }
}
