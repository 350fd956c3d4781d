/*
 * Replays a fueling log file chosen by the user to find fuelings not yet stored, then inserts the
 * ones it finds. _SelectFileStorePath sets FileName. ValidaRegistros asks for confirmation and
 * runs _ValidaArquivoLog on a background task. That task reads one record per pass through a
 * Manager built on the file, removes the file's first line after each pass and queues new records
 * into abastecimentosNaoCapturados on the UI thread. _save then inserts every queued record with
 * one SaveChanges and empties the list. IsImportando, RegistroAtual and RegistroTotal report
 * progress to the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.SuperManager.Communication;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.Infra.Extensions;
using static FenteDex.Framework.InfraStandard.Commons.Extensions.enumerators;

namespace FenteDex.Services.ViewModel.SuperManager
{
  public class VmImport : BaseController
  {
    private ObservableCollection<Movimentacoes_em_Vendas_Automacao> _abastecimentosNaoCapturado;
    public string FileName { get; set; }

    public ObservableCollection<Movimentacoes_em_Vendas_Automacao> abastecimentosNaoCapturados
    {
      get
      {
        if (_abastecimentosNaoCapturado == null)
        {
          _abastecimentosNaoCapturado = new ObservableCollection<Movimentacoes_em_Vendas_Automacao>();
        }
        return _abastecimentosNaoCapturado;
      }
      set
      {
        _abastecimentosNaoCapturado = value;
      }
    }

    public bool IsImportando { get; set; }

    public string RegistroAtual { get; set; }

    public string RegistroTotal { get; set; }

    public bool CanValidar
    {
      get
      {
        return !
          string.IsNullOrEmpty(FileName);
      }
    }

    public int ChoiceAutomation { get; set; }

    /// <summary>
    /// Rebuilt on each read, with one entry per enum_Automacao_SmModelo value. Its numeric value
    /// becomes ID and GetStringValue becomes Name.
    /// </summary>
    public ObservableCollection<objDictionary> Automation
    {
      get
      {
        ObservableCollection<objDictionary> oD = new ObservableCollection<objDictionary>();

        foreach (enum_Automacao_SmModelo val in Enum.GetValues(typeof(enum_Automacao_SmModelo)))
        {
          oD.Add(new objDictionary()
          {
            ID = (int)val,
            Name = val.GetStringValue()
          });
        }
        return oD;
      }
    }

    Task taskValidaArquivo;

    RelayCommand<object> commandSelFileName;
    public ICommand SelectFileName
    {
      get
      {
        if (commandSelFileName == null)
        {
          commandSelFileName = new RelayCommand<object>(param => this._SelectFileStorePath());
        }
        return commandSelFileName;
      }
    }

    RelayCommand commandValidaRegistros;
    public ICommand ValidaRegistros
    {
      get
      {
        if (commandValidaRegistros == null)
        {
          commandValidaRegistros = new RelayCommand(() => { 
            Messenger.Default.Send(new NotificationMessageAction<string>(
              "Confirma a validação do(s) abastecimento(s) atraves do log informado?", 
                base.SendMessageCallback), "Validacao_Log");

            // The answer is read right after Send, so it must be set before Send returns. Only
            // "OK" starts the task.
            if (CallbackReceived == "OK")
            {
              // The task runs off the UI thread, which is why _ValidaArquivoLog routes every
              // bound-property change through DispatcherHelper.
              taskValidaArquivo = (new Task(() => { _ValidaArquivoLog(); }));
              taskValidaArquivo.Start();
            }
          });
        }
        return commandValidaRegistros;
      }
    }

    private void _SelectFileStorePath()
    {
      var dialog = new OpenFileDialog();
      dialog.Filter = "Arquivos log|*.log|Arquivo texto|*.txt";
      if (dialog.ShowDialog() == DialogResult.OK)
      {
        FileName = dialog.FileName;
        OnPropertyChanged("FileName");
      }
    }

    /// <summary>
    /// The selected file is consumed on disk. Each pass removes its first line, so a 3-line file
    /// takes 3 passes, iCount ends at 3, and the file is left empty.
    /// </summary>
    private void _ValidaArquivoLog()
    {
      try
      {
        int iCount = 0;

        if (FileName != null)
        {
          using (ContextModel cm = GetContextModel())
          {
            Manager man = new Manager(FileName);
            ServiceControllerAut control = man.ControllerAut;

            DispatcherHelper.CheckBeginInvokeOnUI(() => {
              IsImportando = true; OnPropertyChanged("IsImportando");

              // The total is the line count at the start, for example 120 for a 120-line log,
              // since each later pass removes one line.
              RegistroTotal = CountAbastecimentoLog(FileName).ToString();
              OnPropertyChanged("RegistroTotal");
            });

            man.ControllerAut.Initialize(0);

            while (CountAbastecimentoLog(FileName) > 0)
            {
              DispatcherHelper.CheckBeginInvokeOnUI(() => {
                RegistroAtual = iCount.ToString();
                OnPropertyChanged("RegistroAtual");
              });

              // A fresh object is created on each pass, so a record queued earlier is not
              // overwritten by the next read.
              man.ControllerAut.ObjectData = new Movimentacoes_em_Vendas_Automacao();

              man.ControllerAut.ReadFueling(); // Realiza a leitura do abastecimento

              // Uses the controller and table of the first AutomacaoCtrl entry. A false result
              // skips the record, but its line is still removed below.
              if (man.ControllerAut.GetDataSupplie(cm, control.AutomacaoCtrl.FirstOrDefault().Controlador, control.AutomacaoCtrl.FirstOrDefault().Tabela))
              {
                Movimentacoes_em_Vendas_Automacao objMov = man.ControllerAut.ObjectData; // Armazena as informações 

                // objMov refers to this same object, so these values travel with the queued
                // record.
                man.ControllerAut.ObjectData.Venda = false;
                man.ControllerAut.ObjectData.ECF = 0;

                // Exibe somente os abastecimentos que não foram capturados.
                if (!abastecimentosNaoCapturados.Any(a => a.StringAbastecimento == objMov.StringAbastecimento))
                {
                  // A record is queued only if its StringAbastecimento is neither already queued
                  // nor already stored.
                  if (!cm.Movimentacoes_em_Vendas_Automacao.Any(a => a.StringAbastecimento == objMov.StringAbastecimento))
                  {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => {
                      abastecimentosNaoCapturados.Add(objMov);
                      OnPropertyChanged("abastecimentosNaoCapturados");
                    });
                  }
                  else { Console.Write("Duplicado"); }
                }
                else { Console.Write("Duplicado"); }
              }
              else
              {
                Console.Write("Nao validado");
              }

              // Runs for every record, validated or not, and this removal is what moves the loop
              // forward.
              RemoveAbastecimentoLog(FileName);

              iCount++;
            }
          }
        }

        DispatcherHelper.CheckBeginInvokeOnUI(() => {
          IsImportando = false; OnPropertyChanged("IsImportando");
        });
      }
      catch (Exception ex)
      {
        // On failure the error goes to "Error_Handling" and IsImportando is cleared so the view
        // leaves the import state. The file keeps whatever lines had not yet been removed.
        DispatcherHelper.CheckBeginInvokeOnUI(() => {
          Messenger.Default.Send(new NotificationMessage(ex.FullMessage()), "Error_Handling");
          IsImportando = false;
          OnPropertyChanged("IsImportando");
        });
      }
    }

    void RemoveAbastecimentoLog(string file)
    {
      string line; StreamReader fileStream;
      StringBuilder log = new StringBuilder();

      // i counts lines read, and only the line read at i == 0 is dropped, so lines "a", "b", "c"
      // become "b", "c".
      int i = 0;
      using (fileStream = File.OpenText(file))
      {
        while (!fileStream.EndOfStream)
        {
          if (i == 0)
          {
            // Primeira linha deve ser descartada.
            fileStream.ReadLine();
          }
          else
          {
            log.AppendLine(fileStream.ReadLine());
          }
          i++;
        }
      }

      // Apaga a file anterior.
      File.Delete(file);

      // Cria a nova file sem a primeira linha.
      StreamWriter newfile;
      // Writes the kept lines, each ending with the line break added by AppendLine. An empty log
      // leaves an empty file.
      using (newfile = File.CreateText(file)) { newfile.Write(log); }
    }

    long CountAbastecimentoLog(string file)
    {
      long count = 0;

      // A null or empty name gives zero. Otherwise the whole file is read on each call and its
      // lines counted.
      if (!string.IsNullOrEmpty(file))
      { count = File.ReadAllLines(file).Count(); }

      return count;
    }

    protected override void _save()
    {
      Messenger.Default.Send(new NotificationMessageAction<string>("Confirma a inserção do(s) abastecimento(s) informado(s)?", base.SendMessageCallback), "Inserção_Save");
      
      if (CallbackReceived == "OK")
      {
        base.Cursor = System.Windows.Input.Cursors.Wait; OnPropertyChanged("Cursor");

        OnPropertyChanged("abastecimentosNaoCapturados");
        using (ContextModel cm = GetContextModel())
        {
          // Inserts every queued record, including the Venda and ECF values set during validation.
          cm.Movimentacoes_em_Vendas_Automacao.AddRange(abastecimentosNaoCapturados);
          cm.SaveChanges();
        }
        // Reached only after SaveChanges succeeds, so a failed save leaves the records queued.
        abastecimentosNaoCapturados.Clear();

        base.Cursor = System.Windows.Input.Cursors.Arrow; 
        OnPropertyChanged("Cursor");

        Messenger.Default.Send(new Messenger(), "Inserção_Concluida");
      }
    }
  }

  /// <summary>
  /// Id and name pair built by Automation, which fills only ID and Name.
  /// </summary>
  public class objDictionary
  {
    public int ID { get; set; }
    public string Name { get; set; }
    public string TableName { get; set; }
    public string ColumnName { get; set; }
  }
}
