/*
 * Builds a PDF for one billing record by loading three queries from the TechAdmin database
 * context, binding them to a Crystal Reports document and exporting it to a disk file. The
 * constructor creates the report object, and ReportGeneratePDF fills, exports and then disposes it
 * in its finally block whether or not the export succeeds. Exceptions are handed to ErrorManager
 * to be shown and are not rethrown.
 */
#region

using System;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin.Library.ErrorManager;
using FenteDex.Admin.Relatorios.Base;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes.CrystalFiles;

#endregion

namespace FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes
{
    public class FaturamentoDePrestacaoDeServico: IBase
    {
        /// <summary>
        /// Report document that ReportGeneratePDF binds, exports and disposes.
        /// </summary>
        private readonly CrystalFiles.FaturamentoDePrestacaoDeServico _report;

        public FaturamentoDePrestacaoDeServico()
        {
            _report = new CrystalFiles.FaturamentoDePrestacaoDeServico();
        }

        /// <summary>
        /// IDReport is matched against T018_ID in all three queries, and nameFile is the path of
        /// the PDF written to disk; on failure the caller gets no exception back.
        /// </summary>
        public void ReportGeneratePDF(int IDReport, string nameFile)
        {
            try
            {
                using (var db = new DBModel_TechAdmin())
                {
                    // The projection is a deferred query, run only when the report reads it. City
                    // and state both come from the client's first address whose
                    // R001_IsEnderecoCobranca is false. The employee name is renamed to
                    // funcionario because its member name would otherwise be C003_Nome, which the
                    // client's name already uses.
                    var all = db.T018_Faturamento.AsNoTracking().Where(a => a.T018_ID == IDReport)
                        .Select(a => new
                        {
                            a.T018_ID,
                            a.T018_DataVisita,
                            a.T018_NumeroOS,
                            a.T018_NumeroRelatorio,
                            a.T018_ValorTotalEquipamentos,
                            a.T018_ValorAdicionalMaoObra,
                            a.T018_ValorAdicionalOutras,
                            a.T018_ValorDesconto,
                            a.T018_ValorTotal,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_CNPJ_CPF,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_RazaoSocial,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_Nome,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_EMail,
                            a.C003_EntidadesDeRelacionamentos_Cliente
                                                     .R001_Enderecos_EntidadesDeRelacimentos
                                                     .FirstOrDefault(b => b.R001_IsEnderecoCobranca == false)
                                                     .C002_Enderecos.C001_Municipios.C001_Nome,
                            a.C003_EntidadesDeRelacionamentos_Cliente
                                                     .R001_Enderecos_EntidadesDeRelacimentos
                                                     .FirstOrDefault(b => b.R001_IsEnderecoCobranca == false)
                                                     .C002_Enderecos.C001_Municipios.S001_Sigla,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_Telefone1,
                            a.C003_EntidadesDeRelacionamentos_Cliente.C003_Telefone2,
                            funcionario = a.C003_EntidadesDeRelacionamentos_Funcionario.C003_Nome,
                            a.C003_EntidadesDeRelacionamentos_Cliente.R003_SobreResponsaveis_EntidadesDeRelacionamentos
                                               .C005_SobreResponsaveis.C005_Nome
                        });

                    // Product lines of the billing, passed through without projection.
                    var FaturamentoProduto =
                        db.T019_Faturamento_Produtos.AsNoTracking().Where(a => a.T018_ID == IDReport);

                    // Installment titles of the billing, reduced to due date and document value,
                    // which feed the subreport.
                    var parcelas = db.T003_Titulos.AsNoTracking().Where(a => a.T018_ID == IDReport)
                        .Select(a => new {a.T003_Data_Vencimento, a.T003_ValorDocumento});

                    // The subreport at index 0 and the table names used below must exist in the
                    // report definition, or these lookups fail.
                    _report.Subreports[0].Database.Tables["Parcelas"].SetDataSource(parcelas);
                    // Passes the billing id to the report's "id" parameter.
                    _report.SetParameterValue("id", IDReport);
                    _report.Database.Tables["Faturamento"].SetDataSource(all);
                    _report.Database.Tables["Faturamento_Produtos"].SetDataSource(FaturamentoProduto);
                    // Output goes to a file as a PDF, at the path given in nameFile.
                    _report.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    _report.ExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                    _report.ExportOptions.DestinationOptions = new DiskFileDestinationOptions
                                                               {
                                                                   DiskFileName = nameFile
                                                               };
                    // Export runs inside the using block because the data sources are deferred
                    // queries that still need the open db context.
                    _report.Export();
                }
            }
            catch (Exception ex)
            {
                // The error manager is disposed right after the error is shown.
                using (var errorManager = new ErrorManager(ex))
                {
                    errorManager.ShowError();
                }
            }
            finally
            {
                // Runs after both success and failure.
                _report.Dispose();
            }
        }
    }
}
