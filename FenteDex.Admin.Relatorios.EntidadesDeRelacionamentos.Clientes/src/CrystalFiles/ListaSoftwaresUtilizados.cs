using CrystalDecisions.CrystalReports.Engine;

namespace FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes.CrystalFiles
{
    /// <summary>
    /// The report "clients x software they use" (its .rpt layout is not in the tree), over the view
    /// vw_rpt_ClientesSoftwaresUtilizados.
    /// </summary>
    public class ListaSoftwaresUtilizados : ReportDocument { }
}
