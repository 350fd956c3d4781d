/*
 * Lets the user correct the last meter reading and the automation code of every active pump
 * nozzle. _list loads active Bombas rows into Bomba_Bico items that carry an editable reading
 * string. _save asks for confirmation, writes each item back to its pump, reloads the list and
 * announces completion. When a reading changes, the pump's newest automation sale movement gets
 * the same reading.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Serialization;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.SuperManager.Communication;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.ViewModel.SuperManager
{
  public class VmAjusteDeEncerrantes : BaseController
  {
    ObservableCollection<Bomba_Bico> _bombas_Bicos;

    public ObservableCollection<Bomba_Bico> Bombas_Bicos
    {
      get
      {
        if (_bombas_Bicos == null)
        {
          _bombas_Bicos = new ObservableCollection<Bomba_Bico>();
        }
        return _bombas_Bicos;
      }
      set
      {
        _bombas_Bicos = value;
      }
    }

    public VmAjusteDeEncerrantes()
    {
      _list();
    }

    protected override void _save()
    {
      Messenger.Default.Send(new NotificationMessageAction<string>("Confirma o ajuste do(s) encerrante(s) informado(s)?", base.SendMessageCallback), "Ajuste_Save");

      // CallbackReceived is read right after Send returns, so the confirmation answer must already
      // be set by then. Any answer other than "OK" leaves the data untouched.
      if (CallbackReceived == "OK")
      {
        base.Cursor = System.Windows.Input.Cursors.Wait;
        OnPropertyChanged("Cursor");

        using (ContextModel cm = GetContextModel())
        {
          foreach (Bomba_Bico item in Bombas_Bicos)
          {
            // Items are matched to pumps by Bico, which _list filled from Bombas.Codigo.
            Bombas bombas = cm.Bombas.FirstOrDefault(b => b.Codigo == item.Bico);
            // The automation code is written back for every item, whether its reading changed or
            // not.
            bombas.Código_Automação = item.Codigo_Automacao;

            // Encerrante_Ajuste is held with a dot separator, so it is parsed with the
            // invariant culture.
            double encerranteAjuste = double.Parse(item.Encerrante_Ajuste, CultureInfo.InvariantCulture);
            if (encerranteAjuste != item.Ultimo_Encerrante)
            {
              bombas.Último_Encerrante = encerranteAjuste;

              // The newest movement is the one with the highest Codigo. When the pump has no
              // movement, only the pump's reading changes.
              Movimentacoes_em_Vendas_Automacao abs = cm.Movimentacoes_em_Vendas_Automacao.Where(m => m.Bombas.Codigo == item.Bico).OrderByDescending(m => m.Codigo).FirstOrDefault();
              if (abs != null)
                abs.Encerrante = encerranteAjuste;
            }
          }
          // A single SaveChanges stores the edits for all items together.
          cm.SaveChanges();
        }

        // Reloading replaces the collection, so the adjusted readings become the new
        // Ultimo_Encerrante values.
        _list();
        base.Cursor = System.Windows.Input.Cursors.Arrow;
        OnPropertyChanged("Cursor");

        Messenger.Default.Send(new Messenger(), "Ajuste_Concluido");
      }
    }

    protected void _list()
    {
      Bombas_Bicos = new ObservableCollection<Bomba_Bico>();

      using (ContextModel cm = GetContextModel())
      {
        // Only active pumps are listed. Valor and Último_Encerrante are read with .Value, so they
        // must be non-null or an InvalidOperationException is thrown.
        foreach (Bombas bic in cm.Bombas.Where(b => b.Desativado == false).ToList())
        {
          Bombas_Bicos.Add(new Bomba_Bico()
          {
            Automacao = $"{bic.C027_ID} - {bic.C027_Automacoes.C027_Descricao}",
            Preco = bic.Valor.Value,
            Bico = bic.Codigo,
            Codigo_Automacao = bic.Código_Automação,
            Bomba = bic.IDBomba,
            Combustivel = bic.Tanques.Descricao,
            Ultimo_Encerrante = bic.Último_Encerrante.Value,
            Encerrante_Ajuste = Convert.ToString(bic.Último_Encerrante.Value),
          });
        }
      }
      OnPropertyChanged("Bombas_Bicos");
    }

    protected override bool CanSave
    {
      get
      {
        foreach (Bomba_Bico item in Bombas_Bicos)
        {
          if (!item.Encerrante_Ajuste.Equals(item.Ultimo_Encerrante))
          {
            return true;
          }
        }
        return false;
      }
    }
  }

  /// <summary>
  /// Editable row for one pump nozzle. Ultimo_Encerrante keeps the stored reading, while
  /// Encerrante_Ajuste holds the user's edited value as text.
  /// </summary>
  public class Bomba_Bico
  {
    /// <summary>
    /// TAG Atribuída pelo sistema BeltaDex 
    /// </summary>
    public string Bomba { get; set; }
    /// <summary>
    /// ID Atribuído no banco de dados T_BICO
    /// </summary>
    public string Bico { get; set; }
    public string Automacao { get; set; }
    public string Codigo_Automacao { get; set; }
    public string Combustivel { get; set; }
    public double Preco { get; set; }
    public double Ultimo_Encerrante { get; set; }

    private string sEncerranteAjuste;

    public string Encerrante_Ajuste
    {
      get
      {
        return (sEncerranteAjuste);
      }
      set
      {
        // Input is rounded to 2 decimals and stored with a dot, e.g. "1234,567" or "1234.567"
        // becomes "1234.567", then 1234.57, then "1234.57".
        sEncerranteAjuste = Math.Round(Convert.ToDecimal(value.Replace(",", "."), CultureInfo.InvariantCulture), 2).ToString("F", CultureInfo.InvariantCulture);
      }
    }
  }
}
