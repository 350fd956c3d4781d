/*
 * Drives a step-by-step view model that gathers NF-e, NFC-e and CF-e documents as InconsistentData
 * entries and then inserts the selected ones through a per-model service. The documents come from
 * one of three sources: an XML folder, the stored return records for a date range, or typed access
 * keys that are queued for download. Each search command clears the fault lists and starts a
 * BackgroundWorker; its DoWork fills the shared TempFaults and OrphanProducts collections, and its
 * RunWorkerCompleted picks the next visible step from what they hold. CorrectFaults runs another
 * worker that inserts every selected fault, one transaction each, and gathers failures in
 * NfeFaultsError. The step flags and message properties are plain auto-properties, so each
 * assignment is followed by an explicit OnPropertyChanged, and progress text from workers goes
 * through DispatcherHelper.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using System.Collections.ObjectModel;
using FenteDex.Framework.CommonsBase;
using System.IO;
using System.Xml.Linq;
using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.Model;

namespace FenteDex.Services.ViewModel.DFe
{
    public sealed class VmXmlImport : BaseController, IDataErrorInfo
    {
        /// <summary>
        /// Backing fields for the lazily built commands; each getter below creates its RelayCommand
        /// on first access and then returns that same instance.
        /// </summary>
        RelayCommand _commandBackToStart;
        RelayCommand _commandCorrectFaults;
        RelayCommand _commandValidateFiles;
        RelayCommand _commandValidatePeriod;
        RelayCommand _commandValidateChaveAcesso;
        RelayCommand<object> _commandAddChaveAcesso;
        RelayCommand<object> _commandRemChaveAcesso;

        /// <summary>
        /// Both dates start at the current moment, so Error is empty and the date-gated commands
        /// are enabled from the start; the wizard opens on the first step.
        /// </summary>
        public VmXmlImport()
        {
            ChavesAcesso = new ObservableCollection<string>();
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            ShowFirstStep = true;
        }

        /// <summary>
        /// Starts the folder scan. Like the period and access-key searches, it is enabled only
        /// while both dates pass validation, even though the folder scan does not read the dates.
        /// </summary>
        public ICommand ValidateFiles => _commandValidateFiles ?? (_commandValidateFiles = new RelayCommand(
                 () =>
                 {
                     // Fresh collections are created before the worker starts, so the worker adds
                     // to an empty TempFaults; NfeFaults is raised so any list bound to it empties
                     // at once.
                     TempFaults = new();
                     NfeFaults = new();
                     OnPropertyChanged(nameof(NfeFaults));

                     // DoWork runs on a thread-pool thread, and RunWorkerCompleted is raised back
                     // on the starting thread's synchronization context. An exception thrown
                     // inside DoWork is delivered as e.Error instead of crashing the process.
                     var bw = new BackgroundWorker();
                     bw.DoWork += bwValidateFiles_DoWork;
                     bw.RunWorkerCompleted += bwValidateFiles_RunWorkerCompleted;
                     bw.RunWorkerAsync();
                 },
                 () => string.IsNullOrEmpty(Error)));

        /// <summary>
        /// Starts the search over stored return records between StartDate and EndDate; the reset
        /// and worker set-up follow the same pattern as ValidateFiles.
        /// </summary>
        public ICommand ValidatePeriod => _commandValidatePeriod ?? (_commandValidatePeriod = new RelayCommand(
                 () =>
                 {
                     TempFaults = new();
                     NfeFaults = new();
                     OnPropertyChanged(nameof(NfeFaults));

                     var bw = new BackgroundWorker();
                     bw.DoWork += bwValidatePeriod_DoWork;
                     bw.RunWorkerCompleted += bwValidatePeriod_RunWorkerCompleted;
                     bw.RunWorkerAsync();
                 },
                 () => string.IsNullOrEmpty(Error)));

        /// <summary>
        /// Starts the access-key search, which queues a download request for each key in
        /// ChavesAcesso and then processes the queued requests.
        /// </summary>
        public ICommand ValidateChaveAcesso => _commandValidateChaveAcesso ?? (_commandValidateChaveAcesso = new RelayCommand(
                 () =>
                 {
                     TempFaults = new();
                     NfeFaults = new();
                     OnPropertyChanged(nameof(NfeFaults));

                     var bw = new BackgroundWorker();
                     bw.DoWork += bwValidateChaveAcesso_DoWork;
                     bw.RunWorkerCompleted += bwValidateChaveAcesso_RunWorkerCompleted;
                     bw.RunWorkerAsync();
                 },
                 () => string.IsNullOrEmpty(Error)));

        /// <summary>
        /// Resets the wizard to its first step. It drops the fault lists and hides every other
        /// step, but leaves OrphanProducts and the typed access keys as they are.
        /// </summary>
        public ICommand BackToStart => _commandBackToStart ?? (_commandBackToStart = new RelayCommand(
                 () =>
                 {
                     NfeFaultsError = new();
                     TempFaults = new();
                     // DispatcherHelper.Initialize records the dispatcher of the calling thread,
                     // which is the UI thread for a command. CheckBeginInvokeOnUI and UIDispatcher
                     // in the workers marshal to that dispatcher.
                     DispatcherHelper.Initialize();
                     TempFaults.Clear();

                     OnPropertyChanged(nameof(NfeFaults));

                     ShowFirstStep = true;
                     OnPropertyChanged(nameof(ShowFirstStep));

                     ShowResumeStep = false;
                     OnPropertyChanged(nameof(ShowResumeStep));

                     ShowFinalStep = false;
                     OnPropertyChanged(nameof(ShowFinalStep));

                     ShowProductsStep = false;
                     OnPropertyChanged(nameof(ShowProductsStep));
                 }));

        /// <summary>
        /// Has no CanExecute predicate and does not reset TempFaults, because the correction works
        /// on the faults that the last search left selected.
        /// </summary>
        public ICommand CorrectFaults => _commandCorrectFaults ?? (_commandCorrectFaults = new RelayCommand(
                 () =>
                 {
                     var bw = new BackgroundWorker();
                     bw.DoWork += bwCorrectFaults_DoWork;
                     bw.RunWorkerCompleted += bwCorrectFaults_RunWorkerCompleted;
                     bw.RunWorkerAsync();
                 }));

        /// <summary>
        /// Adds the typed key only when CanValidateAddChaveAcesso holds, which means exactly 44
        /// characters; the command parameter is ignored.
        /// </summary>
        public ICommand AddChaveAcesso =>
            _commandAddChaveAcesso ?? (_commandAddChaveAcesso = new RelayCommand<object>(
                param => _AddChaveAcesso(),
                param => CanValidateAddChaveAcesso));

        public ICommand RemChaveAcesso =>
            _commandRemChaveAcesso ?? (_commandRemChaveAcesso = new RelayCommand<object>(
                param => _RemChaveAcesso(),
                param => CanValidateRemChaveAcesso));

        /// <summary>
        /// Working list shared by every search and by the correction. The AddXml_* methods add or
        /// merge entries, the period search hands it to the service, and _correctFaults removes
        /// each entry once it has been processed.
        /// </summary>
        public ObservableCollection<InconsistentData> TempFaults { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string? XmlSourceFolder { get; set; }
        /// <summary>
        /// Destination for source files whose fault was committed. It is built under
        /// XmlSourceFolder and CreatePath is called on every read, so it needs XmlSourceFolder to
        /// be set.
        /// </summary>
        private string PathXmlsImported
        {
            get
            {
                // Path.Combine throws ArgumentNullException when XmlSourceFolder is null.
                var path = Path.Combine(XmlSourceFolder, "ASSISTENTE XML (IMPORTADO)");
                Utility_Folder.CreatePath(path);
                return path;
            }
        }

        #region ObservableCollection

        /// <summary>
        /// List shown as the result grid. It is reassigned to TempFaults only by the period search,
        /// when faults exist but none of them is selected.
        /// </summary>
        public ObservableCollection<InconsistentData> NfeFaults { get; set; }
        /// <summary>
        /// Faults whose correction threw, each with its CorrectionError text. _correctFaults
        /// rebuilds it, and its count decides which final message is shown.
        /// </summary>
        public ObservableCollection<InconsistentData> NfeFaultsError { get; set; }
        /// <summary>
        /// Products read from the scanned documents, with no duplicate pair of product code and
        /// trimmed description. IdTS holds the code of a product whose description starts with that
        /// name, or empty when no product matches.
        /// </summary>
        public ObservableCollection<OrphanProduct> OrphanProducts { get; set; }
        public ObservableCollection<Produtos> TsProducts { get; set; }
        public ObservableCollection<string> ChavesAcesso { get; set; }
        #endregion

        #region String
        public string ChaveAcessoSelecionada { get; set; }
        public string ChaveAcessoDigitada { get; set; }
        #endregion

        #region Validações

        /// <summary>
        /// IDataErrorInfo column validation: only the two dates are validated, and any other column
        /// yields null, meaning no error.
        /// </summary>
        public string this[string columnName] => columnName switch
        {
            nameof(StartDate) => ValidateStartDate(),
            nameof(EndDate) => ValidateEndDate(),
            _ => default
        };
        /// <summary>
        /// The start-date message wins when both dates fail; for example, with the start after the
        /// end, this returns the start-date text, not the end-date text.
        /// </summary>
        public string Error => ValidateStartDate() ?? ValidateEndDate();
        #endregion

        #region Controle de exibição
        /// <summary>
        /// Visibility flags for the wizard pages; the handlers set them in groups and raise a
        /// notification for each one separately.
        /// </summary>
        public bool ShowFirstStep { get; set; }
        public bool ShowProductsStep { get; set; }
        public bool ShowResumeStep { get; set; }
        public bool ShowFinalStep { get; set; }
        #endregion

        #region Controle de exibição da mensagem.
        /// <summary>
        /// Progress state that the workers set through the dispatcher and that the completion
        /// handlers reset to idle.
        /// </summary>
        public bool IsBusy { get; set; }
        public string Information { get; set; }
        public string FinalMessage { get; set; }
        /// <summary>
        /// Number of selected faults at the start of a correction, used only by the completion
        /// messages.
        /// </summary>
        private int iCountTotal { get; set; }

        #endregion

        #region BackgroundWorker
        /// <summary>
        /// Completion of the folder scan. A thrown error goes to the final page with the full
        /// message, and any orphan or selected fault loads the product catalogue for matching.
        /// Otherwise the final page reports that nothing was found.
        /// </summary>
        private void bwValidateFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                ShowFirstStep = false;
                OnPropertyChanged(nameof(ShowFirstStep));

                ShowProductsStep = false;
                OnPropertyChanged(nameof(ShowProductsStep));

                ShowFinalStep = true;
                OnPropertyChanged(nameof(ShowFinalStep));

                FinalMessage = $"Ocorreu um erro na verificação!\n{e.Error.FullMessage()}";
                OnPropertyChanged(nameof(FinalMessage));
            }
            else if (OrphanProducts.Count > 0 || TempFaults.Any(f => f.IsSelected))
            {
                // The product step itself was already made visible by the DoWork handler, so this
                // branch only supplies the catalogue, sorted by description.
                var context = GetContextModel();
                TsProducts = new(context.Produtos.OrderBy(p => p.Descrição));
                OnPropertyChanged(nameof(TsProducts));
            }
            else
            {
                ShowFirstStep = false;
                OnPropertyChanged(nameof(ShowFirstStep));

                ShowResumeStep = false;
                OnPropertyChanged(nameof(ShowResumeStep));

                ShowFinalStep = true;
                OnPropertyChanged(nameof(ShowFinalStep));

                FinalMessage = "Nenhuma falha foi encontrada!\n" +
                                "Se achar necessário execute a verificação novamente!";
                OnPropertyChanged(nameof(FinalMessage));
            }

            Information = string.Empty;
            OnPropertyChanged(nameof(Information));

            IsBusy = false;
            OnPropertyChanged(nameof(IsBusy));
        }
        /// <summary>
        /// Switches pages before the scan starts. These assignments and notifications run on the
        /// worker thread, not through the dispatcher.
        /// </summary>
        private void bwValidateFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            ShowFirstStep = false;
            OnPropertyChanged(nameof(ShowFirstStep));

            ShowProductsStep = true;
            OnPropertyChanged(nameof(ShowProductsStep));

            _validateFiles();
        }

        /// <summary>
        /// Completion of the access-key search. Unlike the folder scan, it does not read e.Error;
        /// it only looks at the collections.
        /// </summary>
        private void bwValidateChaveAcesso_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (OrphanProducts.Count > 0 || TempFaults.Any(f => f.IsSelected))
            {
                var context = GetContextModel();
                TsProducts = new(context.Produtos.OrderBy(p => p.Descrição));
                OnPropertyChanged(nameof(TsProducts));
            }
            else
            {
                ShowFirstStep = false;
                OnPropertyChanged(nameof(ShowFirstStep));

                ShowResumeStep = false;
                OnPropertyChanged(nameof(ShowResumeStep));

                ShowFinalStep = true;
                OnPropertyChanged(nameof(ShowFinalStep));

                FinalMessage = "Nenhuma falha foi encontrada!\n" +
                                "Se achar necessário execute a verificação novamente!";
                OnPropertyChanged(nameof(FinalMessage));
            }

            Information = string.Empty;
            OnPropertyChanged(nameof(Information));

            IsBusy = false;
            OnPropertyChanged(nameof(IsBusy));
        }
        /// <summary>
        /// Shows the resume step while the keys are queued, downloaded and parsed.
        /// </summary>
        private void bwValidateChaveAcesso_DoWork(object sender, DoWorkEventArgs e)
        {
            ShowFirstStep = false;
            OnPropertyChanged(nameof(ShowFirstStep));

            ShowResumeStep = true;
            OnPropertyChanged(nameof(ShowResumeStep));

            _validateChaveAcesso();
        }

        /// <summary>
        /// Completion of the period search, which has three outcomes: with orphans or selected
        /// faults it moves to the product step; with faults but none selected it shows them in
        /// NfeFaults; with no faults at all it goes to the final page.
        /// </summary>
        private void bwValidatePeriod_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (OrphanProducts.Count > 0 || TempFaults.Any(f => f.IsSelected))
            {
                OnPropertyChanged(nameof(OrphanProducts));

                ShowResumeStep = false;
                OnPropertyChanged(nameof(ShowResumeStep));

                var context = GetContextModel();
                TsProducts = new(context.Produtos.OrderBy(p => p.Descrição));
                OnPropertyChanged(nameof(TsProducts));

                ShowProductsStep = true;
                OnPropertyChanged(nameof(ShowProductsStep));
            }
            else if (TempFaults.Count > 0)
            {
                // NfeFaults becomes the same instance as TempFaults, not a copy, so later changes
                // to TempFaults appear in the bound list.
                NfeFaults = TempFaults;
                OnPropertyChanged(nameof(NfeFaults));
            }
            else
            {
                ShowFirstStep = false;
                OnPropertyChanged(nameof(ShowFirstStep));

                ShowResumeStep = false;
                OnPropertyChanged(nameof(ShowResumeStep));

                ShowFinalStep = true;
                OnPropertyChanged(nameof(ShowFinalStep));

                FinalMessage = "Nenhuma falha foi encontrada!\n" +
                                "Se achar necessário execute a verificação novamente!";
                OnPropertyChanged(nameof(FinalMessage));
            }

            Information = string.Empty;
            OnPropertyChanged(nameof(Information));

            IsBusy = false;
            OnPropertyChanged(nameof(IsBusy));
        }
        private void bwValidatePeriod_DoWork(object sender, DoWorkEventArgs e)
        {
            ShowFirstStep = false;
            OnPropertyChanged(nameof(ShowFirstStep));

            ShowResumeStep = true;
            OnPropertyChanged(nameof(ShowResumeStep));

            _validatePeriod();
        }

        /// <summary>
        /// Completion of the correction. It returns to idle, hides the intermediate steps and
        /// always ends on the final page, with a message chosen from e.Error and the failure count.
        /// </summary>
        private void bwCorrectFaults_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Information = string.Empty;
            OnPropertyChanged(nameof(Information));

            IsBusy = false;
            OnPropertyChanged(nameof(IsBusy));
            OnPropertyChanged(nameof(NfeFaults));

            ShowResumeStep = false;
            OnPropertyChanged(nameof(ShowResumeStep));

            ShowProductsStep = false;
            OnPropertyChanged(nameof(ShowProductsStep));

            if (e.Error != null)
            {
                FinalMessage = $"Ocorreu um erro durante as correções!\n{e.Error.FullMessage()}\n" +
                               $"Execute a verificação novamente!";
            }
            else if (NfeFaultsError.Count > 0)
            {
                // The second figure is the number of successes. For example, 10 selected faults
                // with 3 entries in NfeFaultsError give 10 and 7, and the error line reports 3.
                FinalMessage = $"Um total {iCountTotal} de {iCountTotal - NfeFaultsError.Count()} foram corrigidos!!!\n" +
                               $"Ocorreram {NfeFaultsError.Count()} erros!\n" +
                               $"Execute a verificação novamente!";
            }
            else
            {
                FinalMessage = $"Todas às {iCountTotal} falhas foram corrigidas!\n" +
                              $"Se achar necessário execute a verificação novamente!";
            }

            OnPropertyChanged(nameof(FinalMessage));
            ShowFinalStep = true;
            OnPropertyChanged(nameof(ShowFinalStep));
        }
        private void bwCorrectFaults_DoWork(object sender, DoWorkEventArgs e)
        {
            _correctFaults();
        }
        #endregion

        #region Validações
        /// <summary>
        /// Valid only when a start date is present and, if an end date exists, not after it; equal
        /// dates pass.
        /// </summary>
        private string ValidateStartDate()
        {
            if (!StartDate.HasValue)
            { return "A data inicial não pode ser vazia."; }

            if (EndDate.HasValue)
            {
                if (StartDate.Value > EndDate.Value)
                { return "A data inicial não pode ser maior que a data final."; }
            }

            return null;
        }

        /// <summary>
        /// Mirrors ValidateStartDate for the end date, so a bad order is reported on both fields,
        /// each with its own wording.
        /// </summary>
        private string ValidateEndDate()
        {
            if (!EndDate.HasValue)
            { return "A data final não pode ser vazia."; }

            if (StartDate.HasValue)
            {
                if (StartDate.Value > EndDate.Value)
                { return "A data final não pode ser menor que a data inicial."; }
            }

            return null;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Loads every return record with an access key whose timestamp falls in the chosen days,
        /// and lets the service for each record's model validate it into TempFaults.
        /// </summary>
        private void _validatePeriod()
        {
            // This single context is shared by the query and by every service call in the loop,
            // and it is disposed when the method returns.
            using var context = GetContextModel();
            OrphanProducts = new();

            var iRecordPostion = 0;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = true;
                    OnPropertyChanged(nameof(IsBusy));

                    Information = "Buscando os registros...";
                    OnPropertyChanged(nameof(Information));
                });

            // .Value assumes both dates are set; the commands that start this worker are enabled
            // only when Error is empty, which guarantees that.
            var startDate = StartDate.Value.Date;
            // Stretches the end to the last second of its day: an end value at 10:15 on some day
            // becomes 23:59:59 of that same day, so records from the whole final day are included.
            var endDate = EndDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            var t009 = context.T009_Nfe_Retornos.Where(e => e.T009_DataHora_Retorno >= startDate &&
                                                            e.T009_DataHora_Retorno <= endDate &&
                                                            e.T009_ChaveAcesso != null)
                                                .ToList();

            // With no records, TempFaults stays empty and the completion handler shows the "no
            // faults" page.
            if (!t009.Any()) { return; }

            // Set directly from the worker thread, unlike the other progress updates.
            Information = $"{t009.Count()} registros encontrados...";
            OnPropertyChanged(nameof(Information));

            foreach (T009_Nfe_Retornos ret in t009)
            {
                try
                {
                    // The position counter is incremented inside the dispatched action, so the
                    // shown number starts at 0 and advances only when the UI runs each queued
                    // update.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                    {
                                        Information = $"Processando registro {iRecordPostion++} de {t009.Count()}...\n" +
                                            $"Falhas encontradas: {TempFaults.Where(f => f.IsSelected).ToList().Count()} !";
                                        OnPropertyChanged(nameof(Information));
                                    });
                    // Any exception, including the InvalidOperationException for an unknown model,
                    // is swallowed by the empty catch, so one bad record does not stop the rest.
                    GetService(ret.T009_Modelo, context).AssistenteXml_ValidateMovimento(context, ret, TempFaults);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Deserializes every .xml file at the top level of XmlSourceFolder into TempFaults and
        /// OrphanProducts; subfolders are not searched.
        /// </summary>
        private void _validateFiles()
        {
            int iCountImported = 0;
            int iCountNonImported = 0;
            OrphanProducts = new();

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = true;
                    OnPropertyChanged(nameof(IsBusy));

                    Information = "Lendo conteúdo da pasta...";
                    OnPropertyChanged(nameof(Information));
                });

            // This exception reaches bwValidateFiles_RunWorkerCompleted as e.Error and is shown on
            // the final page.
            if (!Directory.Exists(XmlSourceFolder))
                throw new DirectoryNotFoundException("O caminho informado não existe: " + XmlSourceFolder + "!");

            foreach (var file in Directory.GetFiles(XmlSourceFolder))
            {
                var fileInfo = new FileInfo(file);

                // string.Equals here is ordinal and case-sensitive, so a file ending in ".XML"
                // counts as non-imported and is skipped.
                if (fileInfo.Extension.Equals(".xml"))
                {
                    // A malformed file makes XElement.Load throw outside AddXml's try block, which
                    // ends the whole scan and reports it as e.Error.
                    var xEle = XElement.Load(fileInfo.FullName);
                    // The bare file name is stored as LocalFile, and _correctFaults later uses it
                    // to move the file into PathXmlsImported.
                    AddXml(xEle, fileInfo.Name);

                    iCountImported++;
                }
                else
                {
                    iCountNonImported++;
                }
            }

            OnPropertyChanged(nameof(OrphanProducts));
        }

        /// <summary>
        /// Queues a download request for each typed key, then downloads and parses every queued
        /// download request into TempFaults.
        /// </summary>
        private void _validateChaveAcesso()
        {
            int iCountImported = 0;
            int iCountNonImported = 0;
            OrphanProducts = new();

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = true;
                    OnPropertyChanged(nameof(IsBusy));

                    Information = "Lendo chaves de acesso...";
                    OnPropertyChanged(nameof(Information));
                });

            using var context = GetContextModel();

            foreach (var chAcesso in ChavesAcesso)
            {
                // Takes the eight characters starting at index 35 of the 44-character key as the
                // request id; int.Parse throws on non-digits, which stops the worker.
                var ch_IdNf = int.Parse(chAcesso.Substring(35, 8));
                // A request is added only when none exists with the same id for this machine and
                // OS user, so repeating the search does not duplicate queued rows.
                if (!context.T008_Nfe_Solicitacoes.Any(a => a.T008_IDNF == ch_IdNf &&
                                                            a.T008_Estacao == Environment.MachineName &&
                                                            a.T008_UsuarioSO == Environment.UserName))
                {
                    context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes()
                    {
                        T008_IDNF = ch_IdNf,
                        T008_DataHora = DateTime.Now,
                        T008_NumeroTentativas = 0,
                        T008_Modelo = chAcesso.Substring(20, 2),
                        T008_ChaveAcesso = chAcesso,
                        T008_Estacao = Environment.MachineName,
                        T008_UsuarioSO = Environment.UserName,
                        T008_Tipo = (int)enumT008_Solicitacao.NFE_Nfce_Download
                    });
                }
            }
            // One save for all the new requests, so the query below sees them.
            context.SaveChanges();

            // Selects every download-type request, whatever station or user queued it, not only
            // the ones added above.
            var T008 = context.T008_Nfe_Solicitacoes.Where(a => a.T008_Tipo == (int)enumT008_Solicitacao.NFE_Nfce_Download).ToList();
            foreach (var t008 in T008)
            {
                try
                {
                    // The service is expected to fill T008_XML; the parse below reads it.
                    GetService(t008.T008_Modelo, context).Download(context, t008);

                    // AddXml gets no file name, so these faults have an empty LocalFile and the
                    // correction never tries to move a file for them.
                    var xEle = XElement.Parse(t008.T008_XML);
                    AddXml(xEle);

                    // The request is removed and saved only after a successful download and parse.
                    // A failed request stays queued and will be retried by the next search.
                    base.t008_Remove(context, t008);
                    context.SaveChanges();

                    iCountImported++;
                }
                catch (Exception)
                {
                    // Failures are only counted; the request row and its error are left as they
                    // were.
                    iCountNonImported++;
                }
            }

            OnPropertyChanged(nameof(OrphanProducts));
        }

        /// <summary>
        /// Inserts every selected fault, in batches of at most 200, each fault in its own context
        /// and ReadCommitted transaction. Failures are recorded in NfeFaultsError, and every
        /// processed fault is taken out of TempFaults.
        /// </summary>
        private void _correctFaults()
        {
            var iRecordPostion = 0;
            NfeFaultsError = new();

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = true;
                    OnPropertyChanged(nameof(IsBusy));

                    Information = "Iniciando as correções...";
                    OnPropertyChanged(nameof(Information));
                });

            // Unselected faults are never processed; they stay in TempFaults.
            var lstf = TempFaults.Where(f => f.IsSelected).ToList();

            // Fixed at the start, so the progress and final messages count against the initial
            // selection even though the list is recomputed per batch.
            iCountTotal = lstf.Count();

            // After each batch of up to 200, the selected list is rebuilt from TempFaults.
            // Processed items were removed in the finally block, so the loop ends once no selected
            // faults remain.
            do
            {
                foreach (InconsistentData item in lstf.Take(200))
                {
                    // A fresh context per fault keeps a failed insert from leaving tracked changes
                    // that would leak into the next fault's save.
                    using var context = GetContextModel();
                    using var transaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted);
                    try
                    {
                        iRecordPostion++;
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                    {
                                        Information = $"Corrigindo falha {iRecordPostion} de {iCountTotal}...!";
                                        OnPropertyChanged(nameof(Information));
                                    });

                        // Looks up an existing movement by number, model and series; when found,
                        // its code replaces item.Id, and that id is used below to choose the
                        // return record.
                        var notaFiscalMov = context.NotasFiscais_Movimentos.FirstOrDefault(m =>
                            m.Numero_Nota_Fiscal.Equals(item.Numero) &&
                            m.Modelo_Notas_Fiscais.Modelo.Equals(item.Modelo) &&
                            m.Modelo_Notas_Fiscais.Serie.Equals(item.Serie));

                        if (notaFiscalMov != null)
                            item.Id = notaFiscalMov.Codigo;

                        T009_Nfe_Retornos tRet = null;
                        var lstT009 = context.T009_Nfe_Retornos.Where(e => e.T009_ChaveAcesso.Equals(item.AccessKey)).ToList();
                        // A key with exactly one return record uses it directly. With none or
                        // several, the record whose IDNF equals item.Id is taken, and tRet stays
                        // null when none matches.
                        if (lstT009.Count() == 1)
                        {
                            tRet = lstT009.FirstOrDefault();
                        }
                        else
                        {
                            tRet = lstT009.FirstOrDefault(e => e.T009_IDNF == item.Id);
                        }

                        // The service gets both shared collections, so it can use the product
                        // matching in OrphanProducts while it inserts.
                        GetService(item.Modelo, context).AssistenteXml_InsertXml(context, tRet, item, OrphanProducts, TempFaults);

                        // The commit comes before the file move, so a move failure is caught below
                        // after the data is already committed, and the item is still listed in
                        // NfeFaultsError.
                        transaction.Commit();

                        // Only faults read from the folder scan have a LocalFile; the source file
                        // moves into the imported subfolder under the same name.
                        if (!string.IsNullOrEmpty(item.LocalFile))
                        {
                            var oldFile = Path.Combine(XmlSourceFolder, item.LocalFile);
                            var newFile = Path.Combine(PathXmlsImported, item.LocalFile);
                            File.Move(oldFile, newFile);
                        }
                    }
                    catch (InvalidDataException idex)
                    {
                        // A rollback can itself throw, for example on a broken connection; that is
                        // ignored so the original error is still recorded on the item.
                        try { transaction.Rollback(); } catch { }
                        item.CorrectionError = idex.FullMessage();
                        NfeFaultsError.Add(item);
                    }
                    catch (Exception ex)
                    {
                        try { transaction.Rollback(); } catch { }
                        item.CorrectionError = ex.FullMessage();
                        NfeFaultsError.Add(item);
                    }
                    finally
                    {
                        // Invoke is synchronous, so the removal has finished before the batch ends
                        // and the recomputed selection no longer holds this item. Removing on the
                        // UI thread keeps the bound collection on its owning dispatcher.
                        DispatcherHelper.UIDispatcher.Invoke(() => TempFaults.Remove(item));
                    }
                }

                // The list is rebuilt from TempFaults rather than by skipping 200, because
                // processed items are gone from it.
                lstf = TempFaults.Where(f => f.IsSelected).ToList();
                if (!lstf.Any()) { break; }
            } while (lstf.Any());
        }

        /// <summary>
        /// Clears the input after adding; raising ChavesAcesso is extra, since ObservableCollection
        /// already notifies on Add.
        /// </summary>
        private void _AddChaveAcesso()
        {
            ChavesAcesso.Add(ChaveAcessoDigitada);

            ChaveAcessoDigitada = string.Empty;

            OnPropertyChanged(nameof(ChavesAcesso));
            OnPropertyChanged(nameof(ChaveAcessoDigitada));
        }
        /// <summary>
        /// Removes the first entry equal to the selected key; a duplicate typed twice needs two
        /// removals.
        /// </summary>
        private void _RemChaveAcesso()
        {
            ChavesAcesso.Remove(ChaveAcessoSelecionada);
            OnPropertyChanged(nameof(ChavesAcesso));
        }

        /// <summary>
        /// Tries the known root types in a fixed order and sends the element to the first reader
        /// that matches; any exception in a reader is written to the console and the document is
        /// skipped.
        /// </summary>
        void AddXml(XElement xEle, string FileName = "")
        {

            try
            {
                // A non-null result means UnSerializer accepted the text as that type without
                // throwing; the order of these checks decides which type a document is read as.
                if (GetTypeOf<NFeProc_Root>(xEle.ToString()) != null)
                {
                    AddXml_ProtNFe(xEle, FileName);
                }
                else if (GetTypeOf<procEventoNFe>(xEle.ToString()) != null)
                {
                    AddXml_EventoNFe(xEle, FileName);
                }
                else if (GetTypeOf<Sat_Root>(xEle.ToString()) != null)
                {
                    AddXml_SatRoot(xEle, FileName);
                }
                else if (GetTypeOf<Sat_Root_Envio>(xEle.ToString()) != null)
                {
                    AddXml_SatEnvio(xEle, FileName);
                }
                else if (GetTypeOf<Sat_Root_Cancelamento>(xEle.ToString()) != null)
                {
                    AddXml_SatEvento(xEle, FileName);
                }
            } catch(Exception e) {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Returns the boxed result of the type test when deserialization succeeds, and null when
        /// it throws, so callers can use the null check as a match test.
        /// </summary>
        private dynamic GetTypeOf<T>(string value)
        {
            try
            {
                return XmlHandler.UnSerializer(value, typeof(T)) is T;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a new service per call, bound to the given context. NF-e and NFC-e share one
        /// implementation pinned to version 4.00, CF-e uses the SAT service, and any other model
        /// throws.
        /// </summary>
        private FenteDex.Services.Dfe.Communication.IService GetService(string modelo, ContextModel dbContext)
        {
            if (new[] { Documento.NFe.GetAtt_Modelo(), Documento.NFCe.GetAtt_Modelo() }.Contains(modelo))
            {
                return new FenteDex.Services.Dfe.Communication.INfe_Nfce(dbContext, modelo == Documento.NFe.GetAtt_Modelo() ? Documento.NFe : Documento.NFCe, FenteDex.Services.Dfe.Communication.INfe_Nfce.Version.v4_00);
            }

            if (modelo == Documento.CFe.GetAtt_Modelo())
            {
                return new FenteDex.Services.Dfe.Communication.ISat(dbContext);
            }

            throw new InvalidOperationException("Documento com modelo não implementado!");
        }
        /// <summary>
        /// Turns a processed NF-e or NFC-e into a fault, first recording its products as orphans,
        /// and merges it with an existing fault for the same document.
        /// </summary>
        private void AddXml_ProtNFe(XElement xEle, string FileName = "")
        {
            var nfeProc_Root = XmlHandler.UnSerializer(xEle.ToString(), typeof(NFeProc_Root)) as NFeProc_Root;
            if (nfeProc_Root is not null)
            {
                SearchForOrphansProducts_NFeNFCe(nfeProc_Root);

                // All seven FailedOnStep flags start true. Id comes from cNF, and the key is Id
                // with the "NFe" prefix removed. dEmi is used when present, else dhEmi. Model "65"
                // is labelled NFC-e and every other model NF-e.
                var fault = new InconsistentData()
                {
                    Id = int.Parse(nfeProc_Root.NFe.Dados.Identificacao.cNF),
                    Numero = int.Parse(nfeProc_Root.NFe.Dados.Identificacao.nNF),
                    Modelo = nfeProc_Root.NFe.Dados.Identificacao.mod,
                    Serie = nfeProc_Root.NFe.Dados.Identificacao.serie,
                    AccessKey = nfeProc_Root.NFe.Dados.Id.Replace("NFe", string.Empty),
                    Date = DateTime.Parse(nfeProc_Root.NFe.Dados.Identificacao.dEmi ?? nfeProc_Root.NFe.Dados.Identificacao.dhEmi),
                    Type = nfeProc_Root.NFe.Dados.Identificacao.mod.Equals("65") ? "NFC-e" : "NF-e",
                    LocalFile = FileName,
                    IsSelected = true,
                    Xml = xEle.ToString(),
                    NFeProc = nfeProc_Root,

                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };

                // Identity is the tuple Id, model, number and series. A second file for the same
                // document only replaces NFeProc, so the first file's LocalFile and Xml stay on
                // the entry.
                var fMemory = TempFaults.FirstOrDefault(e => e.Id.Equals(fault.Id) &&
                                                             e.Modelo.Equals(fault.Modelo) &&
                                                             e.Numero.Equals(fault.Numero) &&
                                                             e.Serie.Equals(fault.Serie));

                if (fMemory == null)
                    TempFaults.Add(fault);
                else
                    fMemory.NFeProc = nfeProc_Root;
            }
        }
        /// <summary>
        /// Reads an NF-e event file; since it carries only the access key, every identifying field
        /// is cut from that key.
        /// </summary>
        private void AddXml_EventoNFe(XElement xEle, string FileName = "")
        {
            var nfeProc_Evento = XmlHandler.UnSerializer(xEle.ToString(), typeof(procEventoNFe)) as procEventoNFe;

            if (nfeProc_Evento is not null)
            {
                // Positions in the 44-character key: model at index 20 (2 chars), series at 22
                // (3), number at 25 (9), id at 35 (8). This is the same id slice that
                // _validateChaveAcesso uses.
                var fault = new InconsistentData()
                {
                    Id = int.Parse(nfeProc_Evento.RetornoEvento.infEvento.chNFe.Substring(35, 8)),
                    Numero = int.Parse(nfeProc_Evento.RetornoEvento.infEvento.chNFe.Substring(25, 9)),
                    Modelo = nfeProc_Evento.RetornoEvento.infEvento.chNFe.Substring(20, 2),
                    Serie = nfeProc_Evento.RetornoEvento.infEvento.chNFe.Substring(22, 3),
                    AccessKey = nfeProc_Evento.RetornoEvento.infEvento.chNFe,
                    Date = DateTime.Parse(nfeProc_Evento.RetornoEvento.infEvento.dhRegEvento),
                    Type = nfeProc_Evento.RetornoEvento.infEvento.chNFe.Substring(20, 2).Equals("65") ? "NFC-e" : "NF-e",
                    LocalFile = FileName,
                    IsSelected = true,
                    Xml = xEle.ToString(),
                    NFeProcEv = nfeProc_Evento,

                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };

                // When the document is already listed, for example after its processed NF-e file,
                // only the event is attached to the existing entry.
                var fMemory = TempFaults.FirstOrDefault(e => e.Id.Equals(fault.Id) &&
                                                             e.Modelo.Equals(fault.Modelo) &&
                                                             e.Numero.Equals(fault.Numero) &&
                                                             e.Serie.Equals(fault.Serie));
                if (fMemory == null)
                    TempFaults.Add(fault);
                else
                    fMemory.NFeProcEv = nfeProc_Evento;
            }
        }

        /// <summary>
        /// Records each product line of the document once, keyed by product code and trimmed name.
        /// A new context is opened per document to look up a matching catalogue product.
        /// </summary>
        private void SearchForOrphansProducts_NFeNFCe(NFeProc_Root nfeProc)
        {
            using var context = GetContextModel();

            foreach (NFe_H prod in nfeProc.NFe.Dados.ProdutosServicos)
            {
                // The name is cut to 60 characters by RemoveCharsDFe before it is compared with
                // catalogue descriptions and stored.
                string nameProduct = prod.Produto.xProd.RemoveCharsDFe(60);
                // Takes the first catalogue product whose description starts with the name; with
                // several candidates, the one chosen depends on the database's row order.
                string idTs = context.Produtos.FirstOrDefault(p => p.Descrição.StartsWith(nameProduct)) is Produtos produto ? produto.Codigo : string.Empty;

                // A product already listed, even from another document, is not added again, so one
                // OrphanProduct can stand for many documents.
                if (!OrphanProducts.Any(p => p.Id.Equals(prod.Produto.cProd) && p.Description.Equals(nameProduct)))
                {
                    OrphanProducts.Add(new OrphanProduct
                    {
                        Description = nameProduct,
                        Id = prod.Produto.cProd,
                        IdTS = idTs
                    });
                }

                // The progress update is queued for every product line, including lines that added
                // nothing.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Information = $"Obtendo a lista de produtos...Produto(s) encontrado(s): {OrphanProducts.Count()}";
                    OnPropertyChanged(nameof(Information));
                });
            }
        }

        /// <summary>
        /// Reads a SAT root file that may carry both the sale and its cancellation, and merges the
        /// missing halves into an existing fault.
        /// </summary>
        private void AddXml_SatRoot(XElement xEle, string FileName = "")
        {
            var satRoot = XmlHandler.UnSerializer(xEle.ToString(), typeof(Sat_Root)) as Sat_Root;
            if (satRoot is not null)
            {
                SearchForOrphansProducts_Sat(satRoot);

                // The compact date and time are punctuated before parsing, inserting at the later
                // index first so the earlier index stays valid: yyyyMMdd becomes yyyyMM/dd then
                // yyyy/MM/dd, and HHmmss becomes HHmm:ss then HH:mm:ss.
                var fault = new InconsistentData()
                {
                    Id = int.Parse(satRoot.CFe.Sat.Identificacao.CodigoNf),
                    Numero = int.Parse(satRoot.CFe.Sat.Identificacao.NumeroCFe),
                    Modelo = satRoot.CFe.Sat.Identificacao.Modelo,
                    Serie = satRoot.CFe.Sat.Identificacao.NumeroSerieSAT,
                    AccessKey = satRoot.CFe.Sat.Id.Replace("CFe", string.Empty),
                    Date = DateTime.Parse(satRoot.CFe.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")
                        + " " + satRoot.CFe.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":")),
                    Type = "CF-e",
                    LocalFile = FileName,
                    IsSelected = true,
                    Xml = xEle.ToString(),
                    CFeRoot = satRoot,

                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };

                var fMemory = TempFaults.FirstOrDefault(e => e.Id.Equals(fault.Id) &&
                                                             e.Modelo.Equals(fault.Modelo) &&
                                                             e.Numero.Equals(fault.Numero) &&
                                                             e.Serie.Equals(fault.Serie));

                if (fMemory == null)
                    TempFaults.Add(fault);
                else
                {
                    // A part is filled in only when the stored entry lacks it, so parts that are
                    // already present are never overwritten.
                    if (fMemory.CFeRoot.CFe == null && satRoot.CFe != null)
                        fMemory.CFeRoot.CFe = satRoot.CFe;
                    if (fMemory.CFeRoot.CFeCanc == null && satRoot.CFeCanc != null)
                        fMemory.CFeRoot.CFeCanc = satRoot.CFeCanc;
                }

            }
        }
        /// <summary>
        /// Reads a bare SAT sale and wraps it in a Sat_Root with no cancellation, so it flows
        /// through the same product search and fault shape as a full root.
        /// </summary>
        private void AddXml_SatEnvio(XElement xEle, string FileName = "")
        {
            var sat_Envio = XmlHandler.UnSerializer(xEle.ToString(), typeof(Sat_Root_Envio)) as Sat_Root_Envio;
            // Xml below is serialized from this wrapper, not taken from the file's own text.
            var satRoot = new Sat_Root() { CFe = sat_Envio, CFeCanc = null };
            if (satRoot is not null)
            {
                SearchForOrphansProducts_Sat(satRoot);

                var fault = new InconsistentData()
                {
                    Id = int.Parse(satRoot.CFe.Sat.Identificacao.CodigoNf),
                    Numero = int.Parse(satRoot.CFe.Sat.Identificacao.NumeroCFe),
                    Modelo = satRoot.CFe.Sat.Identificacao.Modelo,
                    Serie = satRoot.CFe.Sat.Identificacao.NumeroSerieSAT,
                    AccessKey = satRoot.CFe.Sat.Id.Replace("CFe", string.Empty),
                    Date = DateTime.Parse(satRoot.CFe.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")
                        + " " + satRoot.CFe.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":")),
                    Type = "CF-e",
                    LocalFile = FileName,
                    IsSelected = true,
                    Xml = FenteDex.Framework.InfraStandard.Commons.XmlHandler.DoSerializer(satRoot, string.Empty),
                    CFeRoot = satRoot,
                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };

                var fMemory = TempFaults.FirstOrDefault(e => e.Id.Equals(fault.Id) &&
                                                             e.Modelo.Equals(fault.Modelo) &&
                                                             e.Numero.Equals(fault.Numero) &&
                                                             e.Serie.Equals(fault.Serie));

                // For an existing entry, the sale part is replaced by this one whenever it was
                // read.
                if (fMemory == null)
                    TempFaults.Add(fault);
                else
                {
                    if (sat_Envio is not null)
                        fMemory.CFeRoot.CFe = sat_Envio;
                }
            }
        }
        /// <summary>
        /// Reads a bare SAT cancellation, wrapped as a Sat_Root with no sale part; identity fields
        /// are read from the cancellation's own identification block.
        /// </summary>
        private void AddXml_SatEvento(XElement xEle, string FileName = "")
        {
            var sat_Cancelamento = XmlHandler.UnSerializer(xEle.ToString(), typeof(Sat_Root_Cancelamento)) as Sat_Root_Cancelamento;
            var satRoot = new Sat_Root() { CFe = null, CFeCanc = sat_Cancelamento };
            if (satRoot is not null)
            {
                // With CFe null this returns at once, so a cancellation alone adds no orphan
                // products.
                SearchForOrphansProducts_Sat(satRoot);

                var fault = new InconsistentData()
                {
                    Id = int.Parse(satRoot.CFeCanc.Sat.Identificacao.CodigoNf),
                    Numero = int.Parse(satRoot.CFeCanc.Sat.Identificacao.NumeroCFe),
                    Modelo = satRoot.CFeCanc.Sat.Identificacao.Modelo,
                    Serie = satRoot.CFeCanc.Sat.Identificacao.NumeroSerieSAT,
                    AccessKey = satRoot.CFeCanc.Sat.Id.Replace("CFe", string.Empty),
                    Date = DateTime.Parse(satRoot.CFeCanc.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")
                        + " " + satRoot.CFeCanc.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":")),
                    Type = "CF-e",
                    LocalFile = FileName,
                    IsSelected = true,
                    Xml = FenteDex.Framework.InfraStandard.Commons.XmlHandler.DoSerializer(satRoot, string.Empty),
                    CFeRoot = satRoot,
                    FailedOnStep00 = true,
                    FailedOnStep01 = true,
                    FailedOnStep02 = true,
                    FailedOnStep03 = true,
                    FailedOnStep04 = true,
                    FailedOnStep05 = true,
                    FailedOnStep06 = true
                };

                var fMemory = TempFaults.FirstOrDefault(e => e.Id.Equals(fault.Id) &&
                                                             e.Modelo.Equals(fault.Modelo) &&
                                                             e.Numero.Equals(fault.Numero) &&
                                                             e.Serie.Equals(fault.Serie));

                if (fMemory == null)
                    TempFaults.Add(fault);
                else
                {
                    if (sat_Cancelamento is not null)
                        fMemory.CFeRoot.CFeCanc = sat_Cancelamento;
                }
            }
        }
        /// <summary>
        /// The SAT counterpart of the NF-e product search, with the same trimming, matching and
        /// de-duplication rules.
        /// </summary>
        private void SearchForOrphansProducts_Sat(Sat_Root satRoot)
        {
            // A cancellation-only wrapper has no product lines to scan.
            if (satRoot.CFe is null) { return; }

            using var context = GetContextModel();

            foreach (Sat_H prod in satRoot.CFe.Sat.Produtos)
            {
                string nameProduct = prod.Produto.xProd.RemoveCharsDFe(60);
                string idTs = context.Produtos.FirstOrDefault(p => p.Descrição.StartsWith(nameProduct)) is Produtos produto ? produto.Codigo : string.Empty;

                if (!OrphanProducts.Any(p => p.Id.Equals(prod.Produto.cProd) && p.Description.Equals(nameProduct)))
                {
                    OrphanProducts.Add(new OrphanProduct
                    {
                        Description = nameProduct,
                        Id = prod.Produto.cProd,
                        IdTS = idTs
                    });
                }

                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Information = $"Obtendo a lista de produtos...Produto(s) encontrado(s): {OrphanProducts.Count()}";
                    OnPropertyChanged(nameof(Information));
                });
            }
        }
        #endregion

        #region Bool
        /// <summary>
        /// The add command is enabled only for a non-empty key of exactly 44 characters; content is
        /// not checked, so non-digits pass here and later fail in int.Parse.
        /// </summary>
        bool CanValidateAddChaveAcesso
        {
            get
            {
                if (string.IsNullOrEmpty(ChaveAcessoDigitada))
                    return false;

                if (ChaveAcessoDigitada.Length != 44)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// The remove command is enabled only while a key is selected in the list.
        /// </summary>
        bool CanValidateRemChaveAcesso
        {
            get
            {
                if (string.IsNullOrEmpty(ChaveAcessoSelecionada))
                    return false;

                return true;
            }
        }
        #endregion
    }
}
