/*
 * Builds and queues customer notifications for receivable titles, and manages the folder tree
 * where boleto, invoice and NFS-e files are written. A title's default customer and address are
 * resolved first. The email body, the SMS text and a subject line are then filled from templates
 * chosen by an EnumNatureza value. Attached PDFs are merged by matching a name fragment in each
 * file path, and the result goes into one T016 record handed to the notifier. Folder paths come
 * from a saved setting plus numbered subfolders. Get_Path creates them on first use unless told
 * not to.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Relatorios.EntidadesDeRelacionamentos.Clientes;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

#endregion

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public static class TitulosAdmin
    {
        #region Enums

        /// <summary>
        /// Picks the wording of the email and SMS, and the attachments, for a notification.
        /// Set_CreateNotification may turn Mensagem into FaturamentoGerado or Implantacao,
        /// depending on the title's chart-of-accounts code.
        /// </summary>
        public enum EnumNatureza
        {
            Mensagem = 1,
            Implantacao = 2,
            FaturamentoAssinatura = 3,
            FaturamentoGerado = 4,
            MensagemGerenciador = 5,
            Renegociacao_Prorrogacao = 6,
            Renegociacao_Bloqueio = 7,
            Renegociacao_Parcelamento = 8,
            AvisoBloqueio = 9,
            // Name used by the notifier service (019) for the same notice.
            EMAIL_AVISO_BLOQUEIO = AvisoBloqueio,
            AvisoVencimento = 10
        };

        /// <summary>
        /// The numeric value of each member is part of the folder name Get_Path builds, for example
        /// "1 - remessa". Renumbering a member renames its folder on disk.
        /// </summary>
        public enum EnumPath
        {
            remessa = 1,
            processados = 2,
            baixados = 3,
            registros = 4,
            boleto = 5,
            nfse = 6,
            fatura = 7
        };

        #endregion

        #region Constantes

        #region Variaveis

        //  Html
        private const string ModelEmail = @"<table><tr><td colspan=""2"">{MensagemNatureza}<br><br>{MensagemFraude}<br><br>{Mensagem}<br><br>{MensagemTxRenovacao}{CasoPgto}<br><br></td></tr></table>";

        //  Sms
        private const string ModelSms = "Fatura Competência ({dtVecto}) com R$ {valor} foi {MensagemNatureza}! Verificar email(s):\n {email}";

        /// <summary>
        /// Serves both as the invoice folder suffix and as the fragment Get_PdfBinary looks for in
        /// attachment paths. Because it is a mutable static, a change at run time affects both
        /// places together.
        /// </summary>
        public static string CONST_NameFaturamento = "Faturamento";

        #endregion

        #region Literais

        /// <summary>
        /// When a title is a contract renewal, this label replaces the MM/yyyy month in the email,
        /// the SMS and the subject. The renewal paragraph also uses it, in upper case.
        /// </summary>
        private const string ModelTxRepasseCusto = "Taxa de Repasse de Custo";

        /// <summary>
        /// Inserted in place of {CasoPgto} only for MensagemGerenciador, AvisoBloqueio and
        /// AvisoVencimento. Every other nature replaces the placeholder with an empty string.
        /// </summary>
        private const string ModelCasoPgto = @"<font size=""4""><b>Prezado PARCEIRO, este e-mail é um lembrete e o envio dele é AUTOMÁTICO, caso o boleto já tenha sido pago, por favor desconsidere este lembrete.</b></font>";

        #endregion

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// A link flagged R014_IsClientePadrao wins; otherwise the first link is used. A null title
        /// returns null, while a title with no links throws. Callers in this class read the
        /// result's fields without checking it.
        /// </summary>
        public static C003_EntidadesDeRelacionamentos Get_ClientePadrao(this T003_Titulos t003)
        {
            if (t003 == null)
                return null;

            else if (t003.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.R014_IsClientePadrao) != null)
                return t003.R014_TitulosXClienteXSoftware.FirstOrDefault(a => a.R014_IsClientePadrao).C003_EntidadesDeRelacionamentos;
            else if (t003.R014_TitulosXClienteXSoftware.FirstOrDefault() != null)
                return t003.R014_TitulosXClienteXSoftware.FirstOrDefault().C003_EntidadesDeRelacionamentos;

            else
                throw new InvalidOperationException("Nao encontrado cliente!!");
        }

        /// <summary>
        /// Link order matters. The first link not marked as a billing address is tried, then the
        /// first link of any kind, and both must already have their address loaded. If only the
        /// first link's C002_ID is known and positive, the address is read from a new, short-lived
        /// context. With no links at all the method throws.
        /// </summary>
        public static C002_Enderecos Get_EnderecoPadrao(this C003_EntidadesDeRelacionamentos c003)
        {
            C002_Enderecos endereco;

            if (c003.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca)?.C002_Enderecos != null)
            {
                endereco = c003.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault(a => !a.R001_IsEnderecoCobranca).C002_Enderecos;
            }
            else if (c003.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault()?.C002_Enderecos != null)
            {
                endereco = c003.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault().C002_Enderecos;
            }
            else if (c003.R001_Enderecos_EntidadesDeRelacimentos.FirstOrDefault()?.C002_ID > 0)
            {
                // Runs only when the navigation property was not loaded. The query repeats the
                // same FirstOrDefault used in the test above, so it targets the same link.
                using (var model = new DBModel_TechAdmin())
                    endereco = model.C002_Enderecos
                        .FirstOrDefault(a => a.C002_ID == c003.R001_Enderecos_EntidadesDeRelacimentos
                                                                .FirstOrDefault().C002_ID);
            }
            else
                throw new InvalidOperationException("Nao encontrado endereço!!");

            return endereco;
        }

        /// <summary>
        /// Despite its name, this returns nothing. It assembles a plain-text summary of the title
        /// and shows it through InformationManager.ShowError. Its sections are history, chart of
        /// accounts, NFS-e, renegotiated instalments, then either the invoice breakdown or the
        /// software totals, then the linked customers.
        /// </summary>
        public static void Get_Information(T003_Titulos t003, string sCaption = "")
        {
            StringBuilder strCore = new StringBuilder();

            if (!String.IsNullOrEmpty(sCaption))
            {
                strCore.AppendLine(sCaption);
                strCore.AppendLine();
            }

            strCore.AppendLine(String.Format("Titulo ID: {0}", t003.T003_ID));
            strCore.AppendLine();

            if (!String.IsNullOrEmpty(t003.T003_HistoricoDeLancamento))
            {
                strCore.AppendLine("Historico Lançamento:");
                strCore.AppendLine(String.Format("   => Data Movimento: {0:dd/MM/yyyy}", t003.T003_DataHora_Movimento));
                strCore.AppendLine("   => " + t003.T003_HistoricoDeLancamento);
                strCore.AppendLine();
            }

            if (!String.IsNullOrEmpty(t003.T003_HistoricoDeBaixa))
            {
                strCore.AppendLine("Historico Baixa:");
                strCore.AppendLine("   => " + t003.T003_HistoricoDeBaixa);
                strCore.AppendLine();
            }

            strCore.AppendLine("Plano de Conta:");
            strCore.AppendLine("   => " + t003.C012_PlanosDeContas.C012_PC + " - " + t003.C012_PlanosDeContas.C012_Descricao);

            // Several R015 rows can point to the same NFS-e, so grouping by the note prints each
            // note only once.
            if (t003.R015_T003xT017.Any())
            {
                strCore.AppendLine();
                strCore.AppendLine("NFSe Relacionada(s):");

                foreach (var g in t003.R015_T003xT017.GroupBy(a => a.T017_NotaFiscalServicoEletronica))
                    strCore.AppendLine(
                          "   => Dt. Envio: " + g.Key.T017_DataEnvio.Value.ToString("dd/MM/yyyy HH:mm") + " " +
                        String.Format("Nº: {0} ", g.Key.T017_NumeroNF) +
                        "Serie: " + g.Key.T017_Serie
                    );
            }

            // The title itself is added to its T003_Titulos1 list before sorting. For example,
            // children due on the 10th and 20th, with this title due on the 15th, print as
            // instalments 1, 2 and 3 in that date order.
            if (t003.T003_IsRenegociacao)
            {
                strCore.AppendLine();
                strCore.AppendLine("Boletos Renegociados:");
                var lstParc = t003.T003_Titulos1.Select(s => new Parcelas() { Vencimento = s.T003_DataVectoBoleto, Valor = s.T003_ValorDocumento }).ToList();

                lstParc.Add(new Parcelas() { Vencimento = t003.T003_DataVectoBoleto, Valor = t003.T003_ValorDocumento });

                int nro = 0;
                foreach (var p in lstParc.OrderBy(a => a.Vencimento))
                {
                    nro++;
                    strCore.AppendLine(String.Format("  {0}ª Parcela => Data: {1:dd/MM/yyyy} R$: {2}", nro, p.Vencimento, Math.Round(p.Valor, 2)));
                }
            }

            // A linked invoice replaces the software section below. Its instalments come from the
            // invoice's own title list, ordered by boleto due date.
            if (t003.T018_Faturamento != null)
            {
                strCore.AppendLine();
                strCore.AppendLine("Boletos Faturados:");
                strCore.AppendLine(String.Format("Data Lançamento Fatura: {0:dd/MM/yyyy}", t003.T018_Faturamento.T018_DataMovimento));
                strCore.AppendLine(String.Format("Data Visita: {0:dd/MM/yyyy}", t003.T018_Faturamento.T018_DataVisita));
                strCore.AppendLine("Funcionário: " + t003.T018_Faturamento.C003_EntidadesDeRelacionamentos_Funcionario.C003_Nome);
                strCore.AppendLine("Ordem Serviço: " + t003.T018_Faturamento.T018_NumeroOS);
                strCore.AppendLine("Nº Relatorio: " + t003.T018_Faturamento.T018_NumeroRelatorio);

                var id = 0;
                foreach (var a in t003.T018_Faturamento.T003_Titulos.OrderBy(a => a.T003_DataVectoBoleto))
                {
                    id++;
                    strCore.AppendLine(String.Format("  {0}ª Parcela => Data: {1:dd/MM/yyyy} R$: {2}", id, a.T003_DataVectoBoleto, Math.Round(a.T003_ValorDocumento, 2)));
                }

                strCore.AppendLine();
                strCore.AppendLine("Faturamento (Equipamentos/Mão de Obra):");

                // Prints one block per product: unit value times quantity as a subtotal, then
                // discount, then the stored total. For example, 2.5 units at 40 print a subtotal
                // of 100.
                if (t003.T018_Faturamento.T019_Faturamento_Produtos.Any())
                {
                    strCore.AppendLine("* Equipamentos:");
                    strCore.AppendLine("------------------------------------------------------------");

                    foreach (var p in t003.T018_Faturamento.T019_Faturamento_Produtos)
                    {
                        strCore.AppendLine(String.Format("   [{0}] ({1} x {2}{3})", p.T019_Descricao, Math.Round(p.T019_Valor, 2), Math.Round(p.T019_Qtde, 3), p.T019_Unidade));
                        strCore.AppendLine(String.Format("   R$ Sub. : {0}", Math.Round(p.T019_Qtde * p.T019_Valor, 2)));
                        strCore.AppendLine(String.Format("   R$ Desc.: {0}", Math.Round(p.T019_ValorDesconto, 2)));
                        strCore.AppendLine(String.Format("   R$ Total: {0}", Math.Round(p.T019_ValorTotal, 2)));
                        strCore.AppendLine("------------------------------------------------------------");
                    }
                }

                // Each invoice total line is printed only when its value is positive, so zero
                // amounts do not appear.
                if (t003.T018_Faturamento.T018_ValorTotalEquipamentos > 0)
                    strCore.AppendLine(String.Format("      Valor Equipamentos => {0}", Math.Round(t003.T018_Faturamento.T018_ValorTotalEquipamentos, 2)));

                if (t003.T018_Faturamento.T018_ValorAdicionalMaoObra > 0)
                    strCore.AppendLine(String.Format("             Mão de Obra => {0}", Math.Round(t003.T018_Faturamento.T018_ValorAdicionalMaoObra, 2)));

                if (t003.T018_Faturamento.T018_ValorAdicionalOutras > 0)
                    strCore.AppendLine(String.Format("              Adicionais => {0}", Math.Round(t003.T018_Faturamento.T018_ValorAdicionalOutras, 2)));

                if (t003.T018_Faturamento.T018_ValorDesconto > 0)
                    strCore.AppendLine(String.Format("    Desconto Mão de Obra => {0}", Math.Round(t003.T018_Faturamento.T018_ValorDesconto, 2)));

                if (t003.T018_Faturamento.T018_ValorTotal > 0)
                    strCore.AppendLine(String.Format("             Valor Total => {0}", Math.Round(t003.T018_Faturamento.T018_ValorTotal, 2)));
            }
            else
            {
                strCore.AppendLine();
                strCore.AppendLine("Softwares Relacionado(s):");

                // Several R014 rows for the same software are summed into one line. Two rows of 50
                // and 30 print a single line with R$ 80.
                var lstValor = from rel in t003.R014_TitulosXClienteXSoftware
                               group rel by rel.C006_SoftwaresComercializados into g
                               select new
                               {
                                   C006 = g.Key,
                                   ValorTotal = g.Sum(a => a.R014_Valor)
                               };

                foreach (var l in lstValor)
                    strCore.AppendLine(String.Format("   => {0} R$: {1} ", l.C006.C006_Descricao, Math.Round(l.ValorTotal, 2)));
            }

            // Customers are grouped so each entity appears once, however many software links it
            // has on the title.
            if (t003.R014_TitulosXClienteXSoftware.Any())
            {
                strCore.AppendLine();
                strCore.AppendLine("Clientes Relacionado(s):");

                foreach (var g in t003.R014_TitulosXClienteXSoftware.GroupBy(a => a.C003_EntidadesDeRelacionamentos))
                    strCore.AppendLine("   => " + g.Key.C003_CNPJ_CPF + " - [ " + g.Key.C003_Nome + " ] " + g.Key.C003_RazaoSocial);
            }

            // The text is shown in the framework's information window, and disposal of that window
            // happens when the using block ends.
            using (var frm = new FrameworkAdmin.Library.ErrorManager.InformationManager(strCore.ToString()))
                frm.ShowError();
        }

        /// <summary>
        /// The base folder comes from the Pasta_Boletos setting. When IsInitialize is true,
        /// InitializePaths runs first; it may re-root and save the setting, and it creates every
        /// subfolder. The result is "&lt;number&gt; - &lt;name&gt;": processados gives "2 -
        /// processados", while boleto, nfse and fatura take their names from constants. A value
        /// outside the enum falls to "Outros".
        /// </summary>
        public static string Get_Path(EnumPath path, bool IsInitialize = true)
        {
            string pastaInicial = FenteDex.Admin.Transacoes.Properties.Settings.Default.Pasta_Boletos;

            // InitializePaths itself calls this method with false, which keeps the two from
            // recursing into each other.
            if (IsInitialize)
                pastaInicial = InitializePaths();

            var localPath = String.Empty;

            switch (path)
            {
                //  Remessa
                case EnumPath.remessa:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, path));
                    break;

                //  Processados
                case EnumPath.processados:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, path));
                    break;

                //  Baixados
                case EnumPath.baixados:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, path));
                    break;

                //  Registros
                case EnumPath.registros:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, path));
                    break;

                //  Boleto
                case EnumPath.boleto:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, BoletoAdmin.CONST_Boleto));
                    break;

                //  NFSe
                case EnumPath.nfse:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, NFSAdmin.CONST_NameNFSe));
                    break;

                //  Faturamento
                case EnumPath.fatura:
                    localPath = Path.Combine(pastaInicial, String.Format("{0} - {1}", (int)path, CONST_NameFaturamento));
                    break;

                // Reached only by an int cast to EnumPath that matches no member. This folder is
                // not among those InitializePaths creates.
                default:
                    localPath = Path.Combine(pastaInicial, "Outros");
                    break;
            }

            return localPath;
        }

        /// <summary>
        /// Permissions are granted only when the folder is created here, so folders that already
        /// exist keep their access rules.
        /// </summary>
        public static void Set_CreatePath(string path, bool isClearPath = false)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                SetPermissionsPath(path);
            }

            // ClearPath removes files in every subfolder but leaves the folders in place.
            if (isClearPath)
                ClearPath(path);
        }

        /// <summary>
        /// The nature is adjusted, the email and SMS texts are built, and any NFS-e PDF is written
        /// to disk before the record is saved. This order matters because the attachment fields
        /// read files from disk. The anexos list may be null; in that case the NFS-e file is still
        /// written but no attachment is read.
        /// </summary>
        public static void Set_CreateNotification(T003_Titulos t003, C014_Empresa emp, List<string> anexos, EnumNatureza natureza)
        {
            using (DBModel_TechAdmin context = new DBModel_TechAdmin())
            {
                var cliente = Get_ClientePadrao(t003);

                // Only a plain Mensagem on a plan other than the monthly-fee plan is redirected.
                // The services plan becomes FaturamentoGerado and the implantation plan becomes
                // Implantacao. Any other plan keeps Mensagem.
                if (natureza == EnumNatureza.Mensagem && t003.C012_PlanosDeContas.C012_PC != FrameworkAdmin.AdminDefault.C012_Mensalidades.C012_PC)
                {
                    if (t003.C012_PlanosDeContas.C012_PC == FrameworkAdmin.AdminDefault.C012_Servicos.C012_PC)
                        natureza = EnumNatureza.FaturamentoGerado;

                    else if (t003.C012_PlanosDeContas.C012_PC == FrameworkAdmin.AdminDefault.C012_Implantacoes.C012_PC)
                        natureza = EnumNatureza.Implantacao;
                }

                //  Email
                var sTituloEmail = string.Empty;
                // The subject is returned through ref, and the ref argument starts as an empty
                // string that the method overwrites.
                var sBodyEmail = Get_ModelSendEmail(t003, emp, ref sTituloEmail, natureza);

                //  SMS
                var sTituloSms = string.Empty;
                var sBodySms = Get_ModelSendSms(t003, ref sTituloSms, natureza);

                //  NFSe
                if (t003.T018_Faturamento?.T018_ArquivoNFe != null)
                {
                    // The file name combines the customer document, with illegal characters
                    // removed, and a timestamp to the second. Two calls for the same customer in
                    // the same second would write to the same file.
                    var nomeArquivo = String.Format("{0}_{1:ddMMyyHHmmss}", cliente.C003_CNPJ_CPF.RemoveIlegalChars(), DateTime.Now);
                    var local = Path.Combine(Get_Path(EnumPath.nfse), "PDF_NFe_" + nomeArquivo + ".pdf");

                    // The path is added before the bytes are written but before Get_PdfBinary
                    // reads it. It lies under the "6 - <NFS-e name>" folder, so the NFS-e filter
                    // below matches it through its folder name.
                    anexos?.Add(local);
                    File.WriteAllBytes(local, t003.T018_Faturamento.T018_ArquivoNFe);
                }

                // For Mensagem the send date is 15 days before the boleto due date: a boleto due
                // on the 20th is scheduled for the 5th. Other natures, including redirected ones,
                // are dated now. Each attachment field merges only the files whose path contains
                // its fragment, and the block-notice PDF depends on the due day.
                var email = new T016_EmailsTitulos()
                {
                    T003_ID = t003.T003_ID,
                    T016_Date = DateTime.Now,
                    T016_DataEnvio = natureza == EnumNatureza.Mensagem
                        ? t003.T003_DataVectoBoleto.AddDays(-15)
                        : DateTime.Now,

                    T016_EmailDestinatario = cliente.C003_EMail,
                    T016_EmailAssunto = sTituloEmail,
                    T016_EmailCorpo = sBodyEmail,
                    T016_EmailAnexoBoleto = Get_PdfBinary(BoletoAdmin.CONST_Boleto, anexos),
                    T016_EmailAnexoNFSe = Get_PdfBinary(NFSAdmin.CONST_NameNFSe, anexos),
                    T016_EmailAnexoFatura = Get_PdfBinary(CONST_NameFaturamento, anexos),
                    T016_EmailAnexoAvisoBloqueio = GetAvisoDataBloqueio(t003.T003_DataVectoBoleto, natureza),

                    T016_SMSEmitente = sTituloSms,
                    T016_SMSDestinatario = cliente.C003_FAX,
                    T016_SMSCorpo = sBodySms,

                    T016_IsCorpoHtml = true
                };

                // The record is saved through the given context under the receivables sender, so
                // the context must still be open here, inside the using block.
                new FrameworkAdmin.Library.SendEmail().SaveSendMail_Notifier(context, FrameworkAdmin.Library.SendEmail.EmitenteEmail.contasareceber, email);
            }
        }

        /// <summary>
        /// Renders invoice IdFaturamento as a PDF under the invoice folder in a subfolder for
        /// today. It returns a one-item list that callers can pass to Set_CreateNotification as
        /// anexos. The path contains the invoice folder name, so the Faturamento attachment filter
        /// picks the file up.
        /// </summary>
        public static List<string> GeraFaturamentoPDF(T003_Titulos t003, int IdFaturamento)
        {
            var anexos = new List<string>();
            var c003 = Get_ClientePadrao(t003);

            // Only letters are kept from the customer's document for the file name, after special
            // characters are stripped.
            var diretorio = c003.C003_CNPJ_CPF.RemoveSpecialChars().RemoveIlegalCharsOnlyLetters() ?? "";

            // The date folder uses ddMMyyyy, eight digits with no separators, so all invoices
            // generated on one day share a folder. Set_CreatePath creates it on first use.
            var path = Path.Combine(Get_Path(EnumPath.fatura), string.Format("DataGeracao_{0:ddMMyyyy}", DateTime.Now));
            Set_CreatePath(path);

            var localImpressao = Path.Combine(path, string.Format("Fatura_{0}_Id_{1}.pdf", diretorio, IdFaturamento));

            anexos?.Add(localImpressao);

            FaturamentoDePrestacaoDeServico fat = new FaturamentoDePrestacaoDeServico();
            fat.ReportGeneratePDF(IdFaturamento, localImpressao);

            return anexos;
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Matching uses an ordinal, case-sensitive substring test on the full path, so a folder
        /// name can match as well as the file name. Every matching file is read and the bytes are
        /// merged into one PDF. A null or empty list, or no match, returns null.
        /// </summary>
        private static byte[] Get_PdfBinary(string fileNameContains, List<string> anexos)
        {
            if (anexos == null)
                return null;

            if (!anexos.Any())
                return null;

            var lst = new List<byte[]>();

            // Despite the variable's name, this filters for whatever fragment was passed in, such
            // as the boleto, NFS-e or invoice name.
            var lstNFSe = anexos.Where(a => a.Contains(fileNameContains));
            foreach (var path in lstNFSe)
                lst.Add(File.ReadAllBytes(path));

            if (lst.Any())
                return FrameworkAdmin.Library.Files.ConcatenatePdfs(lst);
            else
                return null;
        }

        /// <summary>
        /// Fills ModelEmail and returns the HTML body, and writes the subject into sTitulo.
        /// Customer and company addresses are resolved with Get_EnderecoPadrao, which throws when
        /// an entity has no address link. The subject template carries a {0} slot, and the nature
        /// switch fills it with a status word.
        /// </summary>
        public static string Get_ModelSendEmail(T003_Titulos t003, C014_Empresa emp, ref string sTitulo, EnumNatureza natureza)
        {
            var t003_Cliente = Get_ClientePadrao(t003);

            StringBuilder strSoftware = new StringBuilder();
            string strConsultaFaturamento = string.Empty;

            // Without an invoice, each distinct software is listed as a product. With an invoice,
            // only category lines are added: equipment when its total rounds above zero, and
            // labour when labour plus extras minus discount does.
            if (t003.R014_TitulosXClienteXSoftware.Any())
            {
                if (t003.T018_Faturamento == null)
                {
                    strConsultaFaturamento = "Produto(s)";

                    foreach (var s in t003.R014_TitulosXClienteXSoftware
                        .GroupBy(a => a.C006_SoftwaresComercializados))
                        strSoftware.Append("<br>  => " + s.Key.C006_Descricao);
                }
                else if (t003.T018_Faturamento != null)
                {
                    // For example, labour 100 plus extras 20 minus discount 30 gives 90, which is
                    // positive, so the labour line appears. If the discount is 120 the total is 0
                    // and the line is left out.
                    var tot = t003.T018_Faturamento.T018_ValorAdicionalMaoObra +
                        t003.T018_Faturamento.T018_ValorAdicionalOutras -
                        t003.T018_Faturamento.T018_ValorDesconto;

                    strConsultaFaturamento = "Prestação de Serviço(s)";

                    if (Math.Round(t003.T018_Faturamento.T018_ValorTotalEquipamentos, 2) > 0)
                        strSoftware.Append("<br>  => " + "Equipamentos");

                    if (Math.Round(tot, 2) > 0)
                        strSoftware.Append("<br>  => " + "Mão de Obra e Adicionais");
                }
            }

            // Each related entity is listed once, grouped by entity, in the same format
            // Get_Information uses.
            StringBuilder strEmpresas = new StringBuilder();
            foreach (var g in t003.R014_TitulosXClienteXSoftware
                .GroupBy(a => a.C003_EntidadesDeRelacionamentos))
                strEmpresas.AppendLine("   => " + g.Key.C003_CNPJ_CPF + " - [ " + g.Key.C003_Nome + " ] " + g.Key.C003_RazaoSocial);

            // The competência month comes from T003_Data_Competencia, while the subject further
            // down uses T003_DataVectoBoleto. For a contract renewal both show the repasse label
            // instead of a month.
            string strMensagem =
                  "<u>Dados da ALFA SISTEMAS:</u> " +

               "<br><b>Fantasia:</b> " + emp.C003_EntidadesDeRelacionamentos.C003_Nome +
               " <br><b>Razão Social:</b> " + emp.C003_EntidadesDeRelacionamentos.C003_RazaoSocial +
               " <br><b>CNPJ:</b> " + emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF +

               " <br><br>" +
               "<u>Informações do Titulo:</u> " +

               "<br><b>Fantasia:</b> " + t003_Cliente.C003_Nome +
               " <br><b>Razão Social:</b> " + t003_Cliente.C003_RazaoSocial +
               " <br><b>Competência:</b> " + (!t003.T003_IsRenovacaoContratual ? t003.T003_Data_Competencia.ToString("MM/yyyy") : ModelTxRepasseCusto) +
               String.Format(" <br><b>Data Vencimento (Titulo):</b> {0:dd/MM/yyyy} <br>", t003.T003_Data_Vencimento) +
               "<b>Valor:</b> " + t003.T003_ValorDocumento.FormatValue(2) +

               " <br><b>Cidade:</b> " + Get_EnderecoPadrao(t003_Cliente)?.C001_Municipios.C001_Nome +
               "<br><b>Estado:</b> " + Get_EnderecoPadrao(t003_Cliente)?.C001_Municipios.S001_Sigla +

               "<br>" + String.Format("<b>Empresa(s):</b> {0}<br>", strEmpresas) +
               String.Format("<b>{0}:</b> {1}", strConsultaFaturamento, strSoftware);

            var endereco = Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);

            // "{Mensagem}" with its closing brace does not occur inside "{MensagemNatureza}" or
            // "{MensagemTxRenovacao}", so replacing it first leaves those placeholders for later
            // steps. The renewal paragraph is inserted only when T003_IsRenovacaoContratual is
            // true.
            string strCorpo = ModelEmail
                .Replace("{NomeFantasia}", emp.C003_EntidadesDeRelacionamentos.C003_Nome)
                .Replace("{Email}", emp.C003_EntidadesDeRelacionamentos.C003_EMail)
                .Replace("{Telefones}", emp.C003_EntidadesDeRelacionamentos.C003_Telefone1 + " / " + emp.C003_EntidadesDeRelacionamentos.C003_Telefone2 + " / " + emp.C003_EntidadesDeRelacionamentos.C003_Telefone3 + " / " + emp.C003_EntidadesDeRelacionamentos.C003_FAX)
                .Replace("{Endereco}", endereco.C002_Logradouro + ", Nº" + endereco.C002_Numero + ", Bairro " + endereco.C002_Bairro.Replace(" http://padawan.example:8088/api", string.Empty) + " - " + endereco.C001_Municipios.C001_Nome + " / " + endereco.C001_Municipios.S001_Sigla) 
                .Replace("{Mensagem}", strMensagem)
                .Replace("{MensagemFraude}", "<b>IMPORTANTE</b><br>Favor, assim que for efetuar o pagamento, averiguar os dados do Beneficiário, pois visto que em tempos que estamos passando, o numero de fraudes aumentaram muito. Confira com os dados da empresa (ALFA SISTEMAS).</b>")
                .Replace("{MensagemTxRenovacao}", !t003.T003_IsRenovacaoContratual ? string.Empty : "<b>" + ModelTxRepasseCusto.ToUpper() + "</b><br>Prezado PARCEIRO, conforme em Contrato de Cessão de Uso do Software BELTADEX, Cláusula 3, Parágrafo 3.3 (Preço e condições de pagamento do BeltaDex). Segue a explicação referente a " + ModelTxRepasseCusto.ToUpper() + ": " +
                    "<br>Visto que são realizadas diversas implementações no sistema, tanto no âmbito fiscal como no âmbito de gestão, da disponibilização de várias ferramentas de forma gratuita a todos os clientes, além dos suportes prestados presencialmente no estabelecimento comercial do USUÁRIO, onde não é cobrado hora extra, hora técnica ou km percorrido e na maioria das vezes a mão de obra e isentado, o mesmo pagará a título de " + ModelTxRepasseCusto.ToUpper() + " (ANUAL), o valor de uma mensalidade, no 20º dia do mês de Dezembro, sendo parcial no ano de assinatura do contrato e integral nos anos posteriores." +
                    "<br><br>");

            // The subject keeps a literal {0} that string.Format fills in the switch below. A
            // renewal title reads "Titulo Competência (<label>) ({0})!" before formatting.
            sTitulo = "Titulo Competência (" + (!t003.T003_IsRenovacaoContratual ? t003.T003_DataVectoBoleto.ToString("MM/yyyy") : ModelTxRepasseCusto) + ") ({0})!";

            // Used only to read the blind-copy recipients, which the renegotiation, overdue and
            // invoice texts print as the contact email.
            FrameworkAdmin.Library.SendEmail dados = new FrameworkAdmin.Library.SendEmail();

            // Each case fills {MensagemNatureza} and {CasoPgto} and completes the subject. All ten
            // named natures are handled, and EMAIL_AVISO_BLOQUEIO shares the AvisoBloqueio value.
            switch (natureza)
            {
                case EnumNatureza.Mensagem:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>BOLETO</b> referente a " + (!t003.T003_IsRenovacaoContratual ? "Mensalidade" : ModelTxRepasseCusto) + ".");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "GERADA");
                    break;

                case EnumNatureza.MensagemGerenciador:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>BOLETO</b> referente a " + (!t003.T003_IsRenovacaoContratual ? "Mensalidade" : ModelTxRepasseCusto) + ".");
                    strCorpo = strCorpo.Replace("{CasoPgto}", ModelCasoPgto);
                    sTitulo = string.Format(sTitulo, "REENVIO");
                    break;

                case EnumNatureza.Renegociacao_Prorrogacao:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>BOLETO ATUALIZADO</b> referente a mensalidade que consta em aberto." +
                        "<br>Por favor assim que efetuar o pagamento envie o comprovante via e-mail ou WhatsApp, entre em contato em horário comercial para evitar que o sistema seja bloqueado automaticamente." +
                        "<br><br>Email: " + dados.Destinatarios_CopiaOculta +
                        "<br>Celular/WhatsApp: (00)9 5555-0100");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "RENEGOCIAÇÃO PRORROGAÇÃO");
                    break;

                case EnumNatureza.Renegociacao_Bloqueio:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>BOLETO</b> referente a mensalidade que consta em aberto." +
                        "<br>Por favor assim que efetuar o pagamento envie o comprovante via e-mail ou WhatsApp, entre em contato em horário comercial para evitar que o sistema seja bloqueado automaticamente." +
                        "<br><br>Email: " + dados.Destinatarios_CopiaOculta +
                        "<br>Celular/WhatsApp: (00)9 5555-0100");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "RENEGOCIAÇÃO BLOQUEIO");
                    break;

                case EnumNatureza.Renegociacao_Parcelamento:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo os <b>BOLETOS PARCELADO</b> referente a mensalidade que consta em aberto." +
                        "<br>Por favor assim que efetuar o pagamento envie o comprovante via e-mail ou WhatsApp, entre em contato em horário comercial para evitar que o sistema seja bloqueado automaticamente." +
                        "<br><br>Email: " + dados.Destinatarios_CopiaOculta +
                        "<br>Celular/WhatsApp: (00)9 5555-0100");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "RENEGOCIAÇÃO PARCELAMENTO");
                    break;

                case EnumNatureza.AvisoBloqueio:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>AVISO DE BLOQUEIO</b> referente a mensalidade que consta em aberto." +
                        "<br>Após o vencimento do titulo, você tem 5 dias de carência para quitação, caso não seja feito o sistema é bloqueado imediatamente. Ao abrir a aplicação (BELTADEX/PDV), o sistema te apresenta quantos dias de carência para sua devida expiração de licença." +
                        "<br><b>Leia atentamente e qualquer duvida entre em contato com a ALFA SISTEMAS.</b>");
                    strCorpo = strCorpo.Replace("{CasoPgto}", ModelCasoPgto);
                    sTitulo = string.Format(sTitulo, "AVISO BLOQUEIO");
                    break;

                case EnumNatureza.AvisoVencimento:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>BOLETO VENCIDO</b> referente a mensalidade que consta em aberto." +
                        "<br>Por favor assim que efetuar o pagamento envie o comprovante via e-mail ou WhatsApp, entre em contato em horário comercial para evitar que o sistema seja bloqueado automaticamente." +
                        "<br><br><b>Mesmo que o BOLETO esteja com a data vencida, o JUROS/MULTA e corrigido automaticamente no momento do pagamento." +
                        " Portanto não há necessidade de atualização do mesmo.</b>" +
                        "<br><br>Email: " + dados.Destinatarios_CopiaOculta +
                        "<br>Celular/WhatsApp: (00)9 5555-0100");
                    strCorpo = strCorpo.Replace("{CasoPgto}", ModelCasoPgto);
                    sTitulo = string.Format(sTitulo, "REENVIO DE ATRASO");
                    break;

                case EnumNatureza.FaturamentoAssinatura:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo o <b>FATURAMENTO DE PRESTAÇÃO DE SERVIÇO</b> que consta em aberto." +
                        "<br>Por favor assinar a via, conferindo todos os dados prestados juntamente com a OS (Ordem de Serviço) deixada pelo consultor técnico e envie o via e-mail ou WhatsApp." +
                        "<br><br>Email: " + dados.Destinatarios_CopiaOculta +
                        "<br>Celular/WhatsApp: (00)9 5555-0100");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "FATURAMENTO ASSINATURA");
                    break;

                case EnumNatureza.FaturamentoGerado:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo <b>FATURAMENTO DE PRESTAÇÃO DE SERVIÇO</b> dos boletos.");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "FATURAMENTO GERADO");
                    break;

                case EnumNatureza.Implantacao:
                    strCorpo = strCorpo.Replace("{MensagemNatureza}", "Prezado PARCEIRO, segue em anexo <b>BOLETO DE IMPLANTAÇÃO DO SISTEMA</b>.");
                    strCorpo = strCorpo.Replace("{CasoPgto}", string.Empty);
                    sTitulo = string.Format(sTitulo, "IMPLANTAÇÃO");
                    break;
            }

            return strCorpo;
        }

        /// <summary>
        /// Builds the SMS text and sets the sender name through sTitulo. Due month, value and the
        /// customer's first email are placed into ModelSms, then the nature word is added. The
        /// month becomes the repasse label for renewals.
        /// </summary>
        private static string Get_ModelSendSms(T003_Titulos t003, ref string sTitulo, EnumNatureza natureza)
        {
            var str = new StringBuilder();
            var t003_Cliente = Get_ClientePadrao(t003);

            // Addresses are stored separated by semicolons, and only the first is sent: "a@x;b@y"
            // gives "a@x". AppendLine adds a line break after it. An empty first entry leaves
            // {email} blank.
            string[] emails = t003_Cliente.C003_EMail.Split(';');
            if (!string.IsNullOrEmpty(emails[0]))
                str.AppendLine(emails[0]);

            sTitulo = "BELTADEX";

            // {MensagemNatureza} stays in the text until the switch below replaces it. Each of the
            // ten named natures has its own word.
            string s = ModelSms
                .Replace("{dtVecto}", !t003.T003_IsRenovacaoContratual ? t003.T003_DataVectoBoleto.ToString("MM/yyyy") : ModelTxRepasseCusto)
                .Replace("{valor}", t003.T003_ValorDocumento.FormatValue(2))
                .Replace("{email}", str.ToString());

            switch (natureza)
            {
                case EnumNatureza.Mensagem:
                    s = s.Replace("{MensagemNatureza}", "GERADA");
                    break;

                case EnumNatureza.MensagemGerenciador:
                    s = s.Replace("{MensagemNatureza}", "REENVIO");
                    break;

                case EnumNatureza.AvisoVencimento:
                    s = s.Replace("{MensagemNatureza}", "REENVIO DE ATRASO");
                    break;

                case EnumNatureza.Renegociacao_Prorrogacao:
                    s = s.Replace("{MensagemNatureza}", "RENEGOCIAÇÃO BOLETO");
                    break;

                case EnumNatureza.Renegociacao_Bloqueio:
                    s = s.Replace("{MensagemNatureza}", "RENEGOCIAÇÃO BLOQUEIO");
                    break;

                case EnumNatureza.Renegociacao_Parcelamento:
                    s = s.Replace("{MensagemNatureza}", "RENEGOCIAÇÃO PARCELAMENTO");
                    break;

                case EnumNatureza.AvisoBloqueio:
                    s = s.Replace("{MensagemNatureza}", "AVISO BLOQUEIO");
                    break;

                case EnumNatureza.FaturamentoAssinatura:
                    s = s.Replace("{MensagemNatureza}", "FATURAMENTO ASSINATURA");
                    break;

                case EnumNatureza.FaturamentoGerado:
                    s = s.Replace("{MensagemNatureza}", "FATURAMENTO GERADO");
                    break;

                case EnumNatureza.Implantacao:
                    s = s.Replace("{MensagemNatureza}", "IMPLANTAÇÃO");
                    break;
            }

            return s;
        }

        /// <summary>
        /// If the configured folder does not exist, it is rooted on the first existing drive from C
        /// to G, created, and saved back to the setting, so later runs find it. Every EnumPath
        /// subfolder is then created each time this runs.
        /// </summary>
        private static string InitializePaths()
        {
            var pastaInicial = FenteDex.Admin.Transacoes.Properties.Settings.Default.Pasta_Boletos;

            if (!Directory.Exists(pastaInicial))
            {
                // These are fixed drive letters checked in order; the first that exists wins and
                // the loop stops.
                var lstDriver = new string[] { @"C:\", @"D:\", @"E:\", @"F:\", @"G:\" };
                foreach (var d in lstDriver)
                {
                    var driver = Path.GetPathRoot(d);
                    if (Directory.Exists(driver))
                    {
                        // Path.Combine returns the second path unchanged when it is already
                        // rooted. An absolute setting therefore keeps its own drive, and only a
                        // relative one is placed under the drive found here.
                        pastaInicial = Path.Combine(driver, pastaInicial);
                        TitulosAdmin.Set_CreatePath(pastaInicial);

                        // Saving before the loop below matters: Get_Path(…, false) re-reads this
                        // setting to build each subfolder.
                        FenteDex.Admin.Transacoes.Properties.Settings.Default.Pasta_Boletos = pastaInicial;
                        FenteDex.Admin.Transacoes.Properties.Settings.Default.Save();
                        break;
                    }
                }
            }

            // false stops Get_Path from calling back into this method. Set_CreatePath skips
            // folders that already exist.
            foreach (var path in Enum.GetValues(typeof(EnumPath)))
                Set_CreatePath(Get_Path((EnumPath)path, false));

            return pastaInicial;
        }

        /// <summary>
        /// Adds an allow rule for the well-known World SID (Everyone). The rule covers read, write,
        /// append, delete, execute and attribute rights, and it is inherited by subfolders and
        /// files. Because it is called only when a folder is first created, an existing folder
        /// never gets the rule from here.
        /// </summary>
        private static void SetPermissionsPath(string path)
        {
            // Folder ACLs exist only on Windows; elsewhere the folder keeps its mode bits.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            // Cria o objeto DirectorySecurity

            System.Security.AccessControl.DirectorySecurity DirectorySecurity_Pasta = System.IO.Directory.GetAccessControl(path);

            // Criamos a regra criando um objeto FileSystemAccessRule

            var Regra = new System.Security.AccessControl.FileSystemAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null), System.Security.AccessControl.FileSystemRights.ReadData | System.Security.AccessControl.FileSystemRights.WriteData | System.Security.AccessControl.FileSystemRights.AppendData | System.Security.AccessControl.FileSystemRights.ReadExtendedAttributes | System.Security.AccessControl.FileSystemRights.WriteExtendedAttributes | System.Security.AccessControl.FileSystemRights.ExecuteFile | System.Security.AccessControl.FileSystemRights.ReadAttributes | System.Security.AccessControl.FileSystemRights.WriteAttributes | System.Security.AccessControl.FileSystemRights.Delete | System.Security.AccessControl.FileSystemRights.ReadPermissions | System.Security.AccessControl.FileSystemRights.Synchronize, System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit, System.Security.AccessControl.PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow);

            // Adiciona a regra

            DirectorySecurity_Pasta.AddAccessRule(Regra);

            // Enviamos a nossa nova configuração de acesso para o diretório

            System.IO.Directory.SetAccessControl(path, DirectorySecurity_Pasta);
        }

        /// <summary>
        /// Only files are deleted, at any depth. Subfolders stay, so the tree that Get_Path expects
        /// remains in place.
        /// </summary>
        private static void ClearPath(string caminho)
        {
            foreach (string sArquivo in Directory.GetFiles(caminho, "*.*", SearchOption.AllDirectories))
                File.Delete(sArquivo);
        }

        /// <summary>
        /// Returns a bytes attachment only for AvisoBloqueio whose due day is 1, 5, 10, 15 or 20,
        /// choosing the embedded PDF for that day. A title due on the 12th, or any other nature,
        /// gets null and so no block-notice attachment.
        /// </summary>
        private static byte[] GetAvisoDataBloqueio(DateTime dataVencimento, EnumNatureza natureza)
        {
            if (natureza == EnumNatureza.AvisoBloqueio)
                switch (dataVencimento.Day)
                {
                    case 1:
                        return GetEmbeddedResource("DIA 01.pdf");
                    case 5:
                        return GetEmbeddedResource("DIA 05.pdf");
                    case 10:
                        return GetEmbeddedResource("DIA 10.pdf");
                    case 15:
                        return GetEmbeddedResource("DIA 15.pdf");
                    case 20:
                        return GetEmbeddedResource("DIA 20.pdf");
                }

            return null;
        }

        private static byte[] GetEmbeddedResource(string name)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Manifest names carry a namespace prefix, so the match is by suffix. Single throws
            // when no resource or more than one resource ends with the given name.
            var resourceFile = assembly.GetManifestResourceNames().Single(str => str.EndsWith(name));

            // The stream is copied into memory so the bytes stay usable after both streams are
            // disposed.
            using (Stream stream = assembly.GetManifestResourceStream(resourceFile))
            using (var memStream = new MemoryStream())
            {
                stream.CopyTo(memStream);
                return memStream.ToArray();
            }
        }

        #endregion
    }
}
