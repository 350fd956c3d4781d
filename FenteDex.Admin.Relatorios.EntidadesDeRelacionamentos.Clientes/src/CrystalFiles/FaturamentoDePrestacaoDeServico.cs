using CrystalDecisions.CrystalReports.Engine;

namespace FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes.CrystalFiles
{
    /// <summary>
    /// The service billing report (its .rpt layout is not in the tree): the tables Faturamento and
    /// Faturamento_Produtos, the parameter id and the subreport of the instalments (Parcelas).
    /// </summary>
    public class FaturamentoDePrestacaoDeServico : ReportDocument
    {
        public FaturamentoDePrestacaoDeServico() => Subreports.Add(new Parcelas());

        public class Parcelas : ReportDocument { }
    }
}
