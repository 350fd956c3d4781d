/*
 * Builds an electronic fiscal document access key from the company's state and tax id, a date, a
 * chosen document model and typed numbers, and lets the user copy it to the clipboard. ModelosNf
 * feeds the model picker, and setting ModeloNFe looks that model up and fills Modelo and Serie.
 * The GenerateKeyAcess command is enabled only while CanValidateForm holds. It joins the fields
 * into ChaveAcesso, and CopyClipboard is enabled once that key is non-empty.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Services.ViewModel.DFe
{
  public class VmGenerateKeyAcess : BaseController
  {
    private string _modeloNFe;

    private DateTime _date = DateTime.Now;

    /// <summary>
    /// Rebuilt from the database on every read. Each entry is a model description, the same text
    /// that ModeloNFe matches when it is set.
    /// </summary>
    public List<string> ModelosNf
    {
      get
      {
        using (ContextModel cm = GetContextModel())
        {
          List<string> lista = new List<string>();
          foreach (Modelo_Notas_Fiscais m in cm.Modelo_Notas_Fiscais.ToList())
          {
            lista.Add(m.Descrição);
          }
          return lista;
        }
      }
    }

    public Int32 TipoEmissao { get; set; }

    public string Modelo { get; set; }

    public string Serie { get; set; }

    public string ModeloNFe
    {
      get
      {
        return _modeloNFe;
      }
      set
      {
        using (ContextModel cm = GetContextModel())
        {
          // Matches on the description, so the value set must be one of the ModelosNf entries.
          Modelo_Notas_Fiscais m = cm.Modelo_Notas_Fiscais.FirstOrDefault(p => p.Descrição == value);
          Modelo = m.Modelo;
          Serie = m.Serie;
          _modeloNFe = value;
        }
      }
    }

    public string Numero { get; set; }

    public string CodigoNumerico { get; set; }

    public string ChaveAcesso { get; set; }

    public DateTime Data
    {
      get
      {
        return _date;
      }
      set
      {
        if (_date != value)
        {
          // value.Date has a zero time of day, so only the calendar date is kept. The key uses
          // only its year and month.
          _date = value.Date + value.Date.TimeOfDay;
          OnPropertyChanged("Data");
        }
      }
    }

    public VmGenerateKeyAcess()
    {

    }

    RelayCommand<object> commandGenerateKeyAcess;
    public ICommand GenerateKeyAcess
    {
      get
      {
        if (commandGenerateKeyAcess == null)
        {
          commandGenerateKeyAcess = new RelayCommand<object>(param => this._GenerateKeyAcess(), (param => CanValidateForm));
        }
        return commandGenerateKeyAcess;
      }
    }

    RelayCommand<object> commandCopyClipboard;
    public ICommand CopyClipboard
    {
      get
      {
        if (commandCopyClipboard == null)
        {
          commandCopyClipboard = new RelayCommand<object>(param => this._CopyClipboard(), (param => CanValidateKeyAcess));
        }
        return commandCopyClipboard;
      }
    }

    /// <summary>
    /// Gates key generation. The TryParse checks here are what let _GenerateKeyAcess call int.Parse
    /// on Serie, Numero and CodigoNumerico without a format error.
    /// </summary>
    private bool CanValidateForm
    {
      get
      {
        if (string.IsNullOrEmpty(GetEmpresa.UF))
        { return false; }

        if (Data.Equals(DateTime.MinValue) || Data.Equals(DateTime.MaxValue))
        { return false; }

        if (string.IsNullOrEmpty(GetEmpresa.CNPJ))
        { return false; }

        if (string.IsNullOrEmpty(Modelo))
        { return false; }

        int parsed;
        if (!int.TryParse(Serie, out parsed))
        { return false; }

        if (!int.TryParse(Numero, out parsed))
        { return false; }

        if (!int.TryParse(CodigoNumerico, out parsed))
        { return false; }

        return true;
      }
    }

    private bool CanValidateKeyAcess
    {
      get
      {
        if (string.IsNullOrEmpty(ChaveAcesso))
        { return false; }

        return true;
      }
    }

    private void _GenerateKeyAcess()
    {
      using (ContextModel cm = GetContextModel())
      {
        System.Text.StringBuilder stbKeyAcess = new System.Text.StringBuilder();

        // Key parts are appended in a fixed order: the state's numeric id, then yyMM, then the
        // CNPJ after RemoveIlegalChars, then the model, then the zero-padded fields below.
        stbKeyAcess.Append(cm.C005_UF.FirstOrDefault(p => p.C005_Sigla == GetEmpresa.UF).C005_ID);
        stbKeyAcess.Append(Data.ToString("yyMM"));
        stbKeyAcess.Append(GetEmpresa.CNPJ.RemoveIlegalChars());
        stbKeyAcess.Append(Modelo);
        // Zero-padded to fixed widths: Serie "12" becomes "012", Numero 345 becomes "000000345"
        // and CodigoNumerico 77 becomes "00000077".
        stbKeyAcess.Append(int.Parse(Serie).ToString("000"));
        stbKeyAcess.Append(int.Parse(Numero).ToString("000000000"));
        // The emission type digit is TipoEmissao plus one, so 0 gives 1, except that 7 gives 9.
        stbKeyAcess.Append((this.TipoEmissao == 7) ? 9 : this.TipoEmissao + 1);
        stbKeyAcess.Append(int.Parse(CodigoNumerico).ToString("00000000"));
        // The check digit from CalculatingDv is computed over everything appended so far and
        // closes the key.
        stbKeyAcess.Append(CalculatingDv(stbKeyAcess.ToString()));

        ChaveAcesso = stbKeyAcess.ToString();
        OnPropertyChanged("ChaveAcesso");
      }
    }

    public void _CopyClipboard()
    {
      System.Windows.Clipboard.SetText(this.ChaveAcesso);
    }
  }
}
