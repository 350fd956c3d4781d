/*
 * Holds one record tied to a vehicle through C021_ID and to two C003 rows through
 * C003_ID_Responsavel and C003_ID_Condutor. Besides those keys it carries a date, a text field,
 * thirty-three yes/no checklist flags and a free-text observations field.
 */
using System;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class C023_Vistorias
    {
        public int C023_ID { get; set; }
        public int C021_ID { get; set; }
        public int C003_ID_Responsavel { get; set; }
        public int C003_ID_Condutor { get; set; }
        public DateTime C023_Data_Movimento { get; set; }
        public string C023_Realizado { get; set; }
        /// <summary>
        /// Each flag is a non-nullable bool, so an unanswered item cannot be told apart from false
        /// and defaults to false on a new instance.
        /// </summary>
        public bool C023_Documentos { get; set; }
        public bool C023_CintoSeguraca { get; set; }
        public bool C023_Buzina { get; set; }
        public bool C023_Velocimetro { get; set; }
        public bool C023_Som { get; set; }
        public bool C023_PainelGeral { get; set; }
        public bool C023_Bancos { get; set; }
        public bool C023_ParaSol { get; set; }
        public bool C023_Extintor { get; set; }
        /// <summary>
        /// Some names contain accented letters such as ã and ç, which C# accepts in identifiers. By
        /// convention the derived column names keep those letters unless a mapping renames them.
        /// </summary>
        public bool C023_FreioMão { get; set; }
        public bool C023_ComandoDuplo { get; set; }
        public bool C023_EspelhoRetroviso { get; set; }
        public bool C023_Higiene { get; set; }
        public bool C023_TrilhoBanco { get; set; }
        public bool C023_ParaChoque { get; set; }
        public bool C023_PiscaAlerta { get; set; }
        public bool C023_LuzBaixa { get; set; }
        public bool C023_LuzMedia { get; set; }
        public bool C023_LuzAlta { get; set; }
        public bool C023_LuzFreio { get; set; }
        public bool C023_LuzRe { get; set; }
        public bool C023_LuzPlaca { get; set; }
        public bool C023_LimpadoresParabrisa { get; set; }
        public bool C023_TrincasParabrisa { get; set; }
        public bool C023_Placas { get; set; }
        public bool C023_Pneus { get; set; }
        public bool C023_Estepe { get; set; }
        public bool C023_ChaveRoda { get; set; }
        public bool C023_Triangulo { get; set; }
        public bool C023_Macaco { get; set; }
        public bool C023_PinturaLataria { get; set; }
        public bool C023_AmassadosArranhados { get; set; }
        public bool C023_SilenciadorRuidosMotor { get; set; }
        public string C023_Observações { get; set; }

        /// <summary>
        /// These navigations point at the same C003 type twice, so each one has to be matched to
        /// its own key column rather than inferred.
        /// </summary>
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Condutor { get; set; }
        public virtual C003_EntidadesDeRelacionamentos C003_EntidadesDeRelacionamentos_Responsavel { get; set; }
        public virtual C021_Veiculos C021_Veiculos { get; set; }
    }
}
