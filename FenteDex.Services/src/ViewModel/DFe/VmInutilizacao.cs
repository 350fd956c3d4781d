/*
 * Records requests to void fiscal document numbers by inserting rows into
 * T010_NumerosDeNFEmitidas, for one number or a range under a chosen model. The model picker lists
 * only models "55" and "65", and setting ModeloNFe extracts the model id from the picked text.
 * SaveSolicitation runs _save when Validate passes. _save inserts the numbers not already present
 * inside one transaction, reports each number's outcome in TextMessage, resets the range and
 * notifies the view through the messenger. Failures are sent as an ErrorHandlingMessage rather
 * than propagated.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;

namespace FenteDex.Services.ViewModel.DFe
{
  public class VmInutilizacao : BaseController
  {
    private string _IdModelo;
    private string _modeloNFe;
    private bool _IsUnico;
    private bool _IsFaixa;

    /// <summary>
    /// Single-number mode is the default, and in that mode _save ignores FaixaFinal.
    /// </summary>
    public VmInutilizacao()
    {
      IsUnico = true;
      OnPropertyChanged("IsUnico");
    }

    public bool IsUnico
    {
      get { return _IsUnico; }
      set { _IsUnico = value; }
    }

    public bool IsFaixa
    {
      get { return _IsFaixa; }
      set { _IsFaixa = value; }
    }

    public List<string> ModelosNf
    {
      get
      {
        using (ContextModel cm = GetContextModel())
        {
          List<string> lista = new List<string>();
          // Each entry begins with the model's Codigo, which ModeloNFe relies on to recover the
          // id.
          foreach (Modelo_Notas_Fiscais m in cm.Modelo_Notas_Fiscais.Where(w => new string[] { "55", "65" }.Contains(w.Modelo)).ToList())
          {
            lista.Add($"{m.Codigo} => {m.Descrição} [Mod: {m.Modelo}] [Serie: {m.Serie}]");
          }
          return lista;
        }
      }
    }

    public string ModeloNFe
    {
      get
      {
        return _modeloNFe;
      }
      set
      {
        // The first six characters of the picked entry become _IdModelo. A value of six characters
        // or fewer leaves the previous id in place.
        if (value.Length > 6)
        {
          _IdModelo = value.Substring(0, 6);
        }
        _modeloNFe = value;
      }
    }

    public int FaixaInicial { get; set; }

    public int FaixaFinal { get; set; }
    public string TextMessage { get; set; }

    RelayCommand<object> commandSaveSolicitation;
    public ICommand SaveSolicitation
    {
      get
      {
        if (commandSaveSolicitation == null)
        {
          commandSaveSolicitation = new RelayCommand<object>(param => this._save(), (param => Validate()));
        }
        return commandSaveSolicitation;
      }
    }

    private void _save()
    {
      try
      {
        TextMessage = string.Empty;

        StringBuilder stbBuilder = new StringBuilder();
        stbBuilder.AppendLine("Vale ressaltar que esse processo é de somente inclusão na T010 para utilizar-se do recurso no BELTADEX no recurso 'GERENCIADOR DE NF' e na opção 'INUTILIZAÇÃO'.");
        stbBuilder.AppendLine();
        if (IsFaixa)
        {
          stbBuilder.AppendLine($"Faixa de numeros {FaixaInicial} a {FaixaFinal}");
        }
        else
        {
          stbBuilder.AppendLine($"Numero {FaixaInicial}");
        }
        stbBuilder.AppendLine("Segue abaixo a relação:");
        stbBuilder.AppendLine();

        using (ContextModel cm = GetContextModel())
        {
          using (var transaction = cm.Database.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
          {
            try
            {
              // The upper bound is FaixaFinal in range mode and FaixaInicial otherwise, so a range
              // of 10 to 12 visits 10, 11 and 12. If FaixaFinal is below FaixaInicial, nothing is
              // visited.
              for (int i = FaixaInicial; i <= (IsFaixa ? FaixaFinal : FaixaInicial); i++)
              {
                // An existing row with the same model and number is reported and skipped, so
                // repeating a request adds no duplicates.
                if (cm.T010_NumerosDeNFEmitidas.Any(a=> a.IDModelo == _IdModelo && a.T010_ID == i))
                {
                  stbBuilder.AppendLine($"Numero {i} => Solicitação na T010 já existente para inutilização.");
                }
                else
                {
                  cm.T010_NumerosDeNFEmitidas.Add(new T010_NumerosDeNFEmitidas()
                  {
                    IDModelo = _IdModelo,
                    T010_DataHora = DateTime.Now,
                    T010_IsInutilizado = false,
                    T010_ID = i
                  });
                  // Saved per number, but every insert belongs to the open transaction and becomes
                  // permanent only at Commit.
                  cm.SaveChanges();
                  stbBuilder.AppendLine($"Numero {i} => Incluido solicitação na T010 para inutilização.");
                }
              }
              transaction.Commit();
            }
            catch (Exception)
            {
              // A failing rollback is swallowed so that the original exception is the one rethrown
              // to the outer catch.
              try { transaction.Rollback(); }
              catch { }
              throw;
            }
          }
        }

        // The range is cleared after each saved request so the same numbers are not submitted twice by
        // accident.
        FaixaInicial = 0; FaixaFinal = 0;

        // Set only after a successful commit. On error TextMessage stays empty, since it was
        // cleared at the start.
        TextMessage = stbBuilder.ToString();

        OnPropertyChanged("TextMessage");
        OnPropertyChanged("FaixaInicial");
        OnPropertyChanged("FaixaFinal");

        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
          new NotificationMessage("Comando executado, checa o retorno abaixo sobre a(s) inclusão(ões)!"), this);
      }
      catch(Exception e)
      {
        Messenger.Default.Send(new ErrorHandlingMessage(e.Message, "Ops! Ocorreu um erro em sua solicitação."), this);
      }
    }

    /// <summary>
    /// Enables the save command. Unique mode is checked first and needs a positive first number and
    /// a selected model. Range mode also needs a positive last number. With neither mode set, it
    /// returns true.
    /// </summary>
    private bool Validate()
    {
      if (IsUnico)
      {
        return (FaixaInicial > 0 && !string.IsNullOrEmpty(_IdModelo));
      }
      else if (IsFaixa)
      {
        return (FaixaInicial > 0 && FaixaFinal > 0 && !string.IsNullOrEmpty(_IdModelo));
      }
      return true;
    }
  }
}
