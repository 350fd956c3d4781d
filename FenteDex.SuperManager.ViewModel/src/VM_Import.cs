/*
 * Backs an import screen that finds fuelings listed in a text log but not yet stored in the
 * database. The user picks a .log or .txt file and confirms through a Messenger prompt. A
 * background task then parses the file's first line through Gerencia's controller and keeps the
 * record if GetDataSupplie accepts it and it is absent from both the pending collection and the
 * Movimentações_em_Vendas___Automação table. It then deletes that line from the file and repeats.
 * Bound properties change only on the UI thread via DispatcherHelper, and saving inserts the whole
 * pending collection in one SaveChanges call after a second confirmation.
 */
namespace FenteDex.SuperManager.ViewModel
{
    #region Using Directives

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Threading;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Entity;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Windows.Input;
    using FenteDex.SuperManager.Automacao;
    using FenteDex.SuperManager.Communication;
    using FenteDex.SuperManager.ContextModel;
    using FenteDex.Framework.Infra.Extensions;

    #endregion

    #region Public Class AbastecimentosNaoCapturados
    /// <summary>
    /// Plain property bag for one fueling record, with its raw record text kept in
    /// StringAbastecimento.
    /// </summary>
    public class AbastecimentosNaoCapturados
    {
        public bool bIsAdiciona { get; set; }
        public string Numero_Registro { get; set; }
        public string Codigo_Automation { get; set; }
        public string Codigo_Bico { get; set; }
        public string Identifid { get; set; }
        public string IdentifidCliente { get; set; }
        public DateTime Data_Movimento { get; set; }
        public DateTime Hora_Movimento { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal Valor { get; set; }
        public double Quantidade { get; set; }
        public double Encerrante_Atual { get; set; }
        public double Encerrante_Anterior { get; set; }
        public string StringAbastecimento { get; set; }
    }
    #endregion

    #region Public Class objDictionary
    /// <summary>
    /// Uma classe para armazenar dados genéricos a serem usados como chave / valor
    /// </summary>
    public class objDictionary
    {
        /// <summary>
        /// The Automation list fills only ID and Name; TableName and ColumnName are left at their
        /// defaults there.
        /// </summary>
        public int    ID        { get; set; }
        public string Name      { get; set; }
        public string TableName { get; set; }
        public string ColumnName { get; set; }
    }
    #endregion

    #region Public Class VM_Import
    public class VM_Import : VM_Base
    {
        #region region Private Members
        private Task taskValidaArquivo;
        private RelayCommand<object> commandSelFileName;
        private RelayCommand commandValidaRegistros;
        #endregion

        #region Public Properties
        public string FileName { get; set; }
        #endregion

        #region Log abastecimentos não capturados
        /// <summary>
        /// Pending records found in the log that were not yet in the database; _save inserts them
        /// and CanSave depends on its count.
        /// </summary>
        private ObservableCollection<Movimentações_em_Vendas___Automação> _abastecimentosNaoCapturado;
        public ObservableCollection<Movimentações_em_Vendas___Automação> abastecimentosNaoCapturados
        {
            get
            {
                // Created on first read, so callers never see null unless null is assigned through
                // the setter.
                if (_abastecimentosNaoCapturado == null)
                    _abastecimentosNaoCapturado = new ObservableCollection<Movimentações_em_Vendas___Automação>();
                return _abastecimentosNaoCapturado;
            }
            set { _abastecimentosNaoCapturado = value; }
        }
        /// <summary>
        /// These are plain auto-properties, so every change is followed by an explicit
        /// OnPropertyChanged call on the UI thread.
        /// </summary>
        public bool IsImportando { get; set; }
        public string RegistroAtual { get; set; }
        public string RegistroTotal { get; set; }
        /// <summary>
        /// True as soon as a file path has been chosen, even before the file is read.
        /// </summary>
        public bool CanValidar
        {
            get
            {
                return !string.IsNullOrEmpty(FileName);
            }
        }
        #endregion

        #region Troca de Automação
        public int ChoiceAutomation { get; set; }
        /// <summary>
        /// Builds a new collection on every read, one entry per enum_Automacao_SmModelo value, with
        /// ID as the enum's integer and Name from GetStringValue.
        /// </summary>
        public ObservableCollection<objDictionary> Automation
        {
            get
            {
                var objDict = new ObservableCollection<objDictionary>();
                foreach (enum_Automacao_SmModelo vEnum in Enum.GetValues(typeof(enum_Automacao_SmModelo)))
                    objDict.Add(new objDictionary() { ID = (int)vEnum, Name = vEnum.GetStringValue() });
                return objDict;
            }
        }
        #endregion

        #region Public Commands

        public ICommand SelectFileName
        {
            get
            {
                if (commandSelFileName == null)
                {
                    // The command parameter is ignored; only the file dialog is opened.
                    commandSelFileName = new RelayCommand<object>(param =>
                    {
                        _SelectFileStorePath();
                    });
                }
                return commandSelFileName;
            }
        }

        public ICommand ValidaRegistros
        {
            get
            {
                if (commandValidaRegistros == null)
                {
                    commandValidaRegistros = new RelayCommand(() =>
                    {
                        Messenger.Default.Send(new NotificationMessageAction<string>(
                            "Confirma a validação do(s) abastecimento(s) atraves do log informado?",
                            SendMessageCallback), "Validacao_Log");

                        // CallbackReceived is read right after Send, so it only reflects this
                        // prompt's answer if the receiver invokes SendMessageCallback during Send.
                        if (CallbackReceived == "OK")
                        {
                            // The log is processed on a separate task so the UI stays responsive;
                            // results come back through DispatcherHelper.
                            taskValidaArquivo = new Task(() =>
                            {
                                _ValidaArquivoLog();
                            });
                            taskValidaArquivo.Start();
                        }
                    });
                }
                return commandValidaRegistros;
            }
        }

        #endregion

        #region Private Methods
        private void _SelectFileStorePath()
        {
            // FileName changes only when the dialog closes with OK; cancelling keeps the previous
            // path.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Arquivos log|*.log|Arquivo texto|*.txt";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileName = openFileDialog.FileName;
                // FileName is an auto-property, so the binding is told of the new path explicitly.
                OnPropertyChanged("FileName");
            }
        }
        
        /// <summary>
        /// Realiza a validação das informações inseridas no Log 'fechado' do SM400
        /// </summary>
        private void _ValidaArquivoLog()
        {
            try
            {
                int iCount = 0;
                if (FileName != null)
                {
                    using (Model model = new Model())
                    {
                        // The controller is created for the chosen file and reads from it;
                        // CtrlServices supplies the controller and table passed to GetDataSupplie.
                        Gerencia Controller = new Gerencia(FileName);
                        var CtrlServices = new ServiceControllerAut();
                        DispatcherHelper.CheckBeginInvokeOnUI(() => 
                        {
                            IsImportando = true;
                            OnPropertyChanged("IsImportando");
                            // The total shown is the file's raw line count, blank lines included.
                            RegistroTotal = CountAbastecimentoLog(FileName).ToString();
                            OnPropertyChanged("RegistroTotal");
                        });
                        // Limpa os registros do cache do Controlador
                        Controller.ControllerAut.Initialize(0);
                        // Valida se existem registros na primeira linha
                        while (CountAbastecimentoLog(FileName) > 0)
                        {
                            // Progress is the number of lines consumed so far, counted by iCount.
                            DispatcherHelper.CheckBeginInvokeOnUI(() => 
                            {
                                RegistroAtual = iCount.ToString();
                                OnPropertyChanged("RegistroAtual");
                            });
                            // Cria o objeto da Movimentações_em_Vendas___Automação
                            Controller.ControllerAut.ObjectData = new Movimentações_em_Vendas___Automação();
                            // Lê o registro da primeira linha
                            Controller.ControllerAut.ReadFueling();
                            // Lê os bicos para validar se o abastecimento consta no arquivo
                            if (Controller.ControllerAut.GetDataSupplie(model, CtrlServices.AutomacaoCtrl.FirstOrDefault().Controlador, CtrlServices.AutomacaoCtrl.FirstOrDefault().Tabela))
                            {
                                // objMov is the same instance as ObjectData, so setting Venda to
                                // false and ECF to 0 below also applies to the record added to the
                                // collection.
                                var objMov = Controller.ControllerAut.ObjectData;
                                Controller.ControllerAut.ObjectData.Venda = false;
                                Controller.ControllerAut.ObjectData.ECF = 0;
                                // Verifica se o Abastecimento ja esta adicionado na ObservableCollection
                                if (!abastecimentosNaoCapturados.Any(a => a.StringAbastecimento == objMov.StringAbastecimento))
                                {
                                    // Verifica se o Abastecimento ja esta adicionado no SuperManager
                                    if (!model.Movimentações_em_Vendas___Automação.Any(a => a.StringAbastecimento == objMov.StringAbastecimento))
                                    {
                                        DispatcherHelper.CheckBeginInvokeOnUI(() => 
                                        {
                                            abastecimentosNaoCapturados.Add(objMov);
                                            OnPropertyChanged("abastecimentosNaoCapturados");
                                        });
                                    }
                                    else
                                        Console.Write("Duplicado");
                                }
                                else
                                    Console.Write("Duplicado");
                            }
                            else
                                Console.Write("Nao validado");
                            // Remove o primeiro registro do log
                            RemoveAbastecimentoLog(FileName);
                            // Each pass removes exactly one line, so a file of 3 lines takes 3
                            // passes and the loop ends when CountAbastecimentoLog returns 0.
                            iCount++;
                        }
                    }
                }
                // Also reached when FileName is null, so the busy flag is always cleared on normal
                // exit.
                DispatcherHelper.CheckBeginInvokeOnUI(() => 
                {
                    IsImportando = false;
                    OnPropertyChanged("IsImportando");
                });
            }
            catch (Exception Ex)
            {
                // An exception ends the run early; lines already removed stay removed and records
                // already added stay pending. If AutomacaoCtrl is empty, FirstOrDefault returns
                // null and the resulting exception arrives here too.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    Messenger.Default.Send(new NotificationMessage(Ex.FullMessage()), "Error_Handling");
                    IsImportando = false;
                    OnPropertyChanged("IsImportando");
                });
            }
        }

        /// <summary>
        /// Deletes the first line by rewriting the file: every other line is buffered, the file is
        /// deleted, and the buffer is written back. For "A", "B", "C" the file becomes "B" and "C",
        /// each followed by Environment.NewLine. An empty file is rewritten empty.
        /// </summary>
        private void RemoveAbastecimentoLog(string file)
        {
            var stringBuilder = new System.Text.StringBuilder();
            int rowIndex = 0;
            using (StreamReader reader = File.OpenText(file))
            {
                while (!reader.EndOfStream)
                {
                    // Only the first line is read and discarded; every later line is kept in
                    // order.
                    if (rowIndex == 0)
                    {
                        reader.ReadLine();
                    }
                    else
                    {
                        stringBuilder.AppendLine(reader.ReadLine());
                    }
                    rowIndex++;
                }
            }
            File.Delete(file);
            using (var sw = File.CreateText(file))
            {
                sw.Write(stringBuilder);
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty path; otherwise it reads the whole file on each call and
        /// counts all its lines.
        /// </summary>
        private long CountAbastecimentoLog(string file)
        {
            long iCount = 0;
            if (!string.IsNullOrEmpty(file))
            {
                var lines = File.ReadAllLines(file);
                iCount = lines.Count();
            }
            return iCount;
        }
        #endregion

        #region Base Methods
        /// <summary>
        /// Inserts every pending record after the user confirms through the "Inserção_Save" prompt,
        /// then clears the list and announces completion.
        /// </summary>
        protected override void _save()
        {
            Messenger.Default.Send(new NotificationMessageAction<string>(
                            "Confirma a inserção do(s) abastecimento(s) informado(s)?",
                            SendMessageCallback), "Inserção_Save");

            if (CallbackReceived == "OK")
            {
                // The wait cursor is shown only while the records are inserted and saved.
                Cursor = System.Windows.Input.Cursors.Wait;
                OnPropertyChanged("Cursor");
                OnPropertyChanged("abastecimentosNaoCapturados");
                // All pending records go into one SaveChanges call; if it throws, the method stops
                // before Clear, so the list is kept.
                dbContext.Movimentações_em_Vendas___Automação.AddRange(abastecimentosNaoCapturados);
                dbContext.SaveChanges();
                // Clearing empties the pending list, which makes CanSave false until a new
                // validation adds records.
                abastecimentosNaoCapturados.Clear();
                // Envia mensagem para redirecionamento
                Cursor = System.Windows.Input.Cursors.Arrow;
                OnPropertyChanged("Cursor");
                // A new Messenger instance is sent as the message under the "Inserção_Concluida"
                // token.
                Messenger.Default.Send(new Messenger(), "Inserção_Concluida");
            }
        }

        /// <summary>
        /// Saving is allowed only while at least one pending record exists.
        /// </summary>
        protected override bool CanSave
        {
            get
            {
                if (abastecimentosNaoCapturados.Count > 0)
                    return true;
                return false;
            }
        }

        #endregion
    }
    #endregion
}
