/*
 * Drives a fiscal SAT device: it sends queued sale requests (T008 rows) to the device, handles
 * cancellation, print, email and status requests, and imports existing CF-e XML into the sales
 * tables. Autorizacao and DoWork_Events each open a ReadCommitted transaction, do the work, remove
 * or update the request, commit, and only then call Print, which queues print and email requests
 * through its own context. Each device call is bracketed by request and response files on disk, so
 * a response saved by an earlier attempt is reused instead of calling the device again. The
 * constructor picks the XML layout builder (DocXml) from the configured version.
 * AssistenteXml_InsertXml rebuilds missing sale records step by step, re-running
 * AssistenteXml_ValidateMovimento between steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Services.Dfe.Communication.Utils;

namespace FenteDex.Services.Dfe.Communication
{
  public partial class ISat : ServiceController, IService
  {
    #region Variable Definitions

    /// <summary>
    /// Minutes between runs of the time check in Outros; also used to seed MaintenceDateControl so
    /// the stored time starts that many minutes before now.
    /// </summary>
    private const int CONST_TimeSefaz = 20;

    /// <summary>
    /// Device adapter created on first use by GetAdapterSat and then reused for the life of this
    /// instance by both sending and cancelling.
    /// </summary>
    private Svc_Sat _equipSat = null;

    /// <summary>
    /// Label written to the event log with each message; Autorizacao, Eventos and Outros set it at
    /// entry, so it names the most recent entry point on this instance.
    /// </summary>
    private string NameThread;

    /// <summary>
    /// Keys of MaintenceDateControl, cast to int; SefazTime is the only key.
    /// </summary>
    private enum DateTimeMaintenance
    {
      SefazTime,
    }

    /// <summary>
    /// Controle de tempo para acesso ao equipamentos SAT
    /// </summary>
    private Dictionary<int, DateTime> MaintenceDateControl
    {
      get
      {
        // The backing field is static, so every ISat instance shares one dictionary. It is seeded
        // with the SefazTime entry set CONST_TimeSefaz minutes before now, so the stored time is
        // already a full interval old on first use.
        if (_MaintenceDateControl == null)
        {
          _MaintenceDateControl = new Dictionary<int, DateTime>()
          {
            { (int)DateTimeMaintenance.SefazTime, DateTime.Now.AddMinutes(-CONST_TimeSefaz) },
          };
        }
        return _MaintenceDateControl;
      }
      set
      {
        _MaintenceDateControl = value;
      }
    }
    /// <summary>
    /// Shared across instances; null until the getter first runs or the setter assigns it.
    /// </summary>
    private static Dictionary<int, DateTime> _MaintenceDateControl;

    /// <summary>
    /// Intervalo de tempo definido pela SEFAZ para atualizar o diferencial de tempo
    /// </summary>
    private static TimeSpan? TimeAdjustSat { get; set; }
    /// <summary>
    /// Layout-specific XML builder chosen by the constructor; DoWork_Envia and Svc_EventosSat use
    /// its Doc for file names and folders and its MakeXml to build each request.
    /// </summary>
    private IDocumento DocXml = null;

    /// <summary>
    /// A new array is built on every read; InsertXml_AddProduct marks a product as fuel when one of
    /// its ANP detail texts equals one of these codes.
    /// </summary>
    private string[] Anp_Combustivel
    {
      get
      {
        return new string[]
        {
          "320102001", "810101001", "820101012", "820101034"
        };
      }
    }

    #endregion
    /// <summary>
    /// Fails fast when the device manufacturer setting or the activation code is missing, then maps
    /// the configured layout version to its builder: 0.06, 0.07 and 0.08 each get their own class
    /// and any other value throws, so a constructed instance has a non-null DocXml.
    /// </summary>
    public ISat(ContextModel context)
    {
      if (SettingFileStatic.Config_Dfe_Sat_Fabricante <= 0)
      {
        throw new InvalidOperationException("Em operação com o SAT, deve-se indicar na CONFIGURAÇÃO DO SERVIÇO, o local da DLL do equipamento!!!");
      }

      if (string.IsNullOrEmpty(SettingFileStatic.Config_Dfe_Sat_CodigoAtivacao))
      {
        throw new InvalidOperationException("Em operação com o SAT, deve-se indicar na CONFIGURAÇÃO DO SERVIÇO, o numero do código de ativação!!!");
      }

      if (SettingFileStatic.GetVersionSat() == "0.06")
      {
        DocXml = new ISat_v006(context);
      }
      else if (SettingFileStatic.GetVersionSat() == "0.07")
      {
        DocXml = new ISat_v007(context);
      }
      else if (SettingFileStatic.GetVersionSat() == "0.08")
      {
        DocXml = new ISat_v008(context);
      }
      else
      {
        throw new InvalidOperationException("Em operação com o SAT, deve-se indicar na CONFIGURAÇÃO DO SERVIÇO um LAYOUT de funcionamento SEFAZ!!!");
      }
    }

    /// <summary>
    /// Processes one authorization request inside a ReadCommitted transaction. On success the
    /// request row is removed and committed before printing, so a print or email problem cannot
    /// roll back the stored result. Each failure branch records the error through T008_SaveError
    /// with the open transaction, except a cancelled request, which is rolled back, and a
    /// concurrency conflict, which is left uncommitted.
    /// </summary>
    public void Autorizacao(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
      NameThread = "[" + Documento.Sat.GetEnumDescription() + "] - Autorização";

      //Abre a transação com isolamento ReadCommitted.
      using (IDbContextTransaction transaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
      {
        try
        {
          // Builds, sends and stores the sale; anything it throws from inside its own try arrives
          // here as InvalidOperationException and is therefore handled by the generic branch
          // below.
          DoWork_Envia(context, t008);

          //Definir emails para copia do DANFE.
          string emailCopiaDestinatarioNfe = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes?.EMail ?? string.Empty;
          // Copies come from the invoice model and drop to zero when the request did not ask for
          // printing; an email address still leads Print to queue an email request even with zero
          // copies.
          short copias = (short)t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.QtdeCopiasNFe;

          if (!t008.T008_IsPrintDANFE)
          {
            copias = 0;
          }

          // Removal, save and commit happen together, so the request leaves the queue only when
          // the stored result is committed with it.
          t008_Remove(context, t008);
          context.SaveChanges();
          transaction.Commit();

          // Runs after the commit and opens its own context, so it reads the committed rows; Print
          // logs but does not rethrow its errors for Autorizacao and Cancelamento requests.
          Print(t008, copias, emailCopiaDestinatarioNfe);
        }
        catch (CommunicationException ex) // Falha na Comunicação com o Serviço da SEFAZ.
        {
          // Communication failures store the full exception message on the request through
          // T008_SaveError.
          T008_SaveError(context, t008, ex.FullMessage(false), transaction);
        }
        catch (SolicitacaoCanceladaException) // Solicitação cancelada (.NET))
        {
          // Errors from the rollback itself are ignored; the transaction is disposed by the using
          // block either way.
          try
          {
            transaction.Rollback();
          }
          catch
          { }
        }
        catch (WrongSefazWSVersionException) // Versão do XML não suportada.
        {
          T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", transaction);
        }
        catch (DbUpdateConcurrencyException)
        {
          // No error is recorded for a concurrency conflict; the transaction is disposed without a
          // commit, which rolls back its changes.
          context = null;
        }
        catch (CertificateExpirationException ex_c) //Certificado Vencido
        {
          // Registra no arquivo de log.
          BaseController.EventLog_Write_DFe(ex_c.FullMessage(false), NameThread, enum_Notification.Erro);
          // Besides logging and storing the error, the service status is updated and the service
          // is stopped through Common.ParaServico.
          T008_SaveError(context, t008, ex_c.FullMessage(false), transaction);
          StatusPdvServiceDFe("", true);
          Common.ParaServico(enum_ServiceOrApp.Service);
        }
        catch (TryAgainException) // Tentar enviar novamente, no caso de protocolo de uso indevido.
        {
          // The log line reports the attempt number out of three; the request itself is then
          // marked with the exhausted-attempts message.
          BaseController.EventLog_Write_DFe($"Falha ao transmitir DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", NameThread, enum_Notification.Informacao);
          T008_SaveError(context, t008, $"Tentativas de transmissão do DF-e excedidas! Entre em contato com o SUPORTE!", transaction);
        }
        catch (Exception ex) // Falha genérica.
        {
          // The generic branch logs the full message with the stack trace but stores only
          // ex.Message on the request.
          BaseController.EventLog_Write_DFe($"{ex.FullMessage(false)}\n\nStack:\n{ex.StackTrace}", NameThread, enum_Notification.Erro);
          T008_SaveError(context, t008, ex.Message, transaction, true);
        }
      }
    }

    /// <summary>
    /// Download has no work for this device and returns an empty string.
    /// </summary>
    public string Download(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
      return string.Empty;
    }

    /// <summary>
    /// Runs DoWork_Events and logs whatever it lets through, including the plain Exception it
    /// raises for an expired certificate; concurrency conflicts reaching here are not logged.
    /// </summary>
    public void Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
      NameThread = "[" + Documento.Sat.GetEnumDescription() + "] - Eventos";

      try
      {
        DoWork_Events(context, t008);
      }
      catch (DbUpdateConcurrencyException)
      {
        context = null;
      }
      catch (Exception ex)
      {
        BaseController.EventLog_Write_DFe(ex.FullMessage(false), NameThread, enum_Notification.Erro);
      }
    }

    /// <summary>
    /// Periodic maintenance: when the minutes GetDateControl reports for the SefazTime entry reach
    /// CONST_TimeSefaz, it runs the time check and then resets the entry. The reset comes after the
    /// check, so a check that throws leaves the old time in place and the check runs again on the
    /// next call.
    /// </summary>
    public void Outros(ContextModel context)
    {
      NameThread = "[" + Documento.Sat.GetEnumDescription() + "] - Outros";

      try
      {
        if (BaseController.GetDateControl((int)DateTimeMaintenance.SefazTime, DateIntervalEnum.Minutes, MaintenceDateControl) >= CONST_TimeSefaz)
        {
          // Verifica a diferença de tempo entre o SEFAZ e o SATUS.
          DoWork_GetDateTimeSefaz();

          BaseController.SetDateControl((int)DateTimeMaintenance.SefazTime, MaintenceDateControl);
        }
      }
      catch (Exception ex)
      {
        BaseController.EventLog_Write_DFe(ex.FullMessage(false), NameThread, enum_Notification.Erro);
      }
    }

    /// <summary>
    /// Status requests need no work for this device.
    /// </summary>
    public void Status(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
    }

    #region Assistente XML

    /// <summary>
    /// Imports one CF-e from the XML assistant. An existing return row (t009) is dropped and
    /// rebuilt from the item unless the item failed step 06, in which case a cancellation in the
    /// item is merged into the stored XML. A new t009 is created when none remains, the sale tables
    /// are repaired through InsertXml_Autorizacao when the item has a CFe, and the cancellation
    /// event is recorded when it has a CFeCanc.
    /// </summary>
    public void AssistenteXml_InsertXml(ContextModel context, T009_Nfe_Retornos t009, InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
    {
      if (t009 != null)
      {
        //Está no parametro da chave de acesso ou o retorno da fila ISat_DoWork_Envia
        Sat_Root xnf = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(Sat_Root)) as Sat_Root;

        // Verificar se a nota foi devolvida.
        if (!item.FailedOnStep06)
        {
          // Marked for deletion; setting t009 to null sends the code into the creation branch
          // below, which builds a fresh row from the item's own XML.
          context.T009_Nfe_Retornos.Remove(t009);
          t009 = null;
        }
        else if (item.CFeRoot.CFeCanc != null)// Ajustar XML
        {
          // CFeCanc is only filled when the stored XML lacks one; item.Xml is then re-serialized
          // from the merged root so the stored sale and the imported cancellation travel together.
          if (xnf.CFeCanc == null)
          {
            xnf.CFeCanc = item.CFeRoot.CFeCanc;
          }
          item.Xml = xnf.DoSerializer(string.Empty);
        }
      }
      else if(t009 == null && item.CFeRoot.CFeCanc != null)//Para CFe Cancel deve ter Retornos..
      {
        // A cancellation cannot be imported without the return row of the sale it cancels.
        throw new InvalidDataException("Xml de evento da Cf-e esta sem XML de autorização!");
      }

      if (t009 == null)
      {
        // A new row needs at least one of the two parts to read its emission date and time from.
        if (item.CFeRoot.CFe == null && item.CFeRoot.CFeCanc == null)
        {
          throw new InvalidDataException("Xml de Cf-e sem tag de protocolo!");
        }

        //Montar os dados necessarios do nota fiscal.
        string DataHora_Retorno;

        // Date yyyyMMdd and time HHmmss become yyyy/MM/dd HH:mm:ss for DateTime.Parse. Inserting
        // at the higher index first keeps the lower index valid: '/' at 6 gives yyyyMM/dd, then at
        // 4 gives yyyy/MM/dd; HHmmss becomes HHmm:ss, then HH:mm:ss. The CFe part is used when
        // present, otherwise the cancellation part.
        DataHora_Retorno = (((item.CFeRoot.CFe != null) ? item.CFeRoot.CFe.Sat.Identificacao.DataEmissao : item.CFeRoot.CFeCanc.Sat.Identificacao.DataEmissao).Insert(6, "/").Insert(4, "/")) + " " + (((item.CFeRoot.CFe != null) ? item.CFeRoot.CFe.Sat.Identificacao.HoraEmissao : item.CFeRoot.CFeCanc.Sat.Identificacao.HoraEmissao).Insert(4, ":").Insert(2, ":"));

        // Imported rows start with zero tries and prints, no protocol, fixed station and user
        // texts marking the assistant as their source, and the offline contingency flag set.
        t009 = new T009_Nfe_Retornos
        {
          T009_Modelo = (item.Modelo),
          T009_ChaveAcesso = (item.AccessKey),
          T009_NumeroTentativas = 0,
          T009_NumeroImpressoes = 0,
          T009_DataHora_Retorno = (DateTime.Parse(DataHora_Retorno)),
          T009_DataHora_Solicitacao = (item.Date),
          T009_Estacao = ("CFe IMPORTAÇÃO"),
          T009_UsuarioSO = ("ASSISTENTE XML"),
          T009_Protocolo = (null),
          T009_CCe = (null),
          T009_Danfe = (null),
          T009_dtVerificacao = (DateTime.Now),
          T009_dtAtualizacaoStatusDFe = (DateTime.Now),
          T009_IsContingenciaOffLine = true
        };

        // The item's XML is compressed into the row before it is added to the context.
        t009.T009_XML_Zip = item.Xml.Compress_FileToDB();

        context.T009_Nfe_Retornos.Add(t009);
      }

      // Links the imported sale to the first fiscal printer that is not deactivated; that
      // printer's code is written into the movements and payment rows created later.
      if (item.CFeRoot.CFe != null)
      {
        var xEcf = context.Impressoras_Fiscais.FirstOrDefault(a => !a.Desativado);

        InsertXml_Autorizacao(t009, xEcf, context, item, orphanProducts, tempFaults);
      }

      if (item.CFeRoot.CFeCanc != null)
      {
        InsertXml_Eventos(t009, context, item.CFeRoot.CFeCanc);
      }

      // The merged item XML is stored on the row and InsertXml_Eventos runs again; that method
      // adds the T027 event only when no row with the same key, sequence and type exists, so this
      // call refreshes the header's cancellation fields without adding a second event.
      if (item.CFeRoot.CFeCanc != null && t009 != null)
      {
        t009.T009_XML_Zip = item.Xml.Compress_FileToDB();
        InsertXml_Eventos(t009, context, item.CFeRoot.CFeCanc);
      }
    }

    /// <summary>
    /// Recomputes the step flags of an imported CF-e against the database and, when any flag
    /// remains set, adds the fault to tempFaults once. A null fault gets a new one built from T009
    /// with every flag set; a passed fault is updated in place, which is how InsertXml_Autorizacao
    /// sees the effect of each repair step.
    /// </summary>
    public void AssistenteXml_ValidateMovimento(ContextModel dbContext, T009_Nfe_Retornos T009, ObservableCollection<InconsistentData> tempFaults, InconsistentData fault = null)
    {
      string szXml = T009.Get_T009_XML_Str();
      Sat_Root SatXml = XmlHandler.UnSerializer(szXml, typeof(Sat_Root)) as Sat_Root;

      if (fault == null)
      {
        fault = new InconsistentData()
        {
          Id = T009.T009_IDNF,
          AccessKey = T009.T009_ChaveAcesso,
          Date = T009.T009_DataHora_Retorno,
          Type = T009.T009_Modelo.Equals("65") ? "NFC-e" : "NF-e",
          IsSelected = true,
          CFeRoot = SatXml,
          Xml = szXml,
          FailedOnStep00 = true,
          FailedOnStep01 = true,
          FailedOnStep02 = true,
          FailedOnStep03 = true,
          FailedOnStep04 = true,
          FailedOnStep05 = true,
          FailedOnStep06 = true
        };
      }

      // Step 00: the return row has no invoice header.
      fault.FailedOnStep00 = (T009.NotasFiscais_Movimentos == null);

      if (!fault.FailedOnStep00)
      {
        if (fault.CFeRoot.CFe.Sat.Destinatario != null)
        {
          if (T009?.NotasFiscais_Movimentos?.Codigo_Cliente != null && !string.IsNullOrEmpty(fault.CFeRoot.CFe.Sat.Destinatario.CNPJ))
          {
            if (!string.IsNullOrEmpty(fault.CFeRoot.CFe.Sat.Destinatario.CNPJ))
            {
              if (fault.CFeRoot.CFe.Sat.Destinatario.CNPJ.ToCPFCNPJ().Equals(T009.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ))
              {
                fault.FailedOnStep01 = false;
              }
            }
            else if (!string.IsNullOrEmpty(fault.CFeRoot.CFe.Sat.Destinatario.CPF))
            {
              if (fault.CFeRoot.CFe.Sat.Destinatario.CPF.ToCPFCNPJ().Equals(T009.NotasFiscais_Movimentos.NotasFiscais_Clientes.CPF_CNPJ))
              {
                fault.FailedOnStep01 = false;
              }
            }
          }
        }
        else
        {
          fault.FailedOnStep01 = true;
        }

        // Step 01 ends up set when the XML has a recipient but the header has no customer code.
        fault.FailedOnStep01 = ((fault.CFeRoot.CFe.Sat.Destinatario != null) && (T009.NotasFiscais_Movimentos.Codigo_Cliente == null));

        // Step 02: the header has no item rows. Steps 03 to 05 are only recomputed when items
        // exist; otherwise they keep their earlier values, all of which are set on a new fault.
        fault.FailedOnStep02 = (!T009.NotasFiscais_Movimentos.NotasFiscais_Itens.Any());

        if (!fault.FailedOnStep02)
        {
          var listNF = T009.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(nfItem => nfItem.Codigo_Venda).ToList();
          // Loads every sales movement whose IdVenda is one of the header's sale codes;
          // BuildContainsExpression turns listNF into the filter.
          var listsVendas = dbContext.Movimentacoes_em_Vendas.Where(DataHandle.BuildContainsExpression<Movimentacoes_em_Vendas, int>(m => m.IdVenda.Value, listNF)).ToList();

          fault.FailedOnStep03 = (!listsVendas.Any());

          if (!fault.FailedOnStep03)
          {
            // Step 04 compares the header's product total with the movements' summed Valor_Venda
            // cast to decimal; for example 10.50 against 10.5 matches, while 10.50 against 10.40
            // sets the flag.
            var mov_TotalValorNotaFiscal = (decimal)listsVendas.Sum(n => n.Valor_Venda.Value);

            fault.FailedOnStep04 = (!T009.NotasFiscais_Movimentos.ValorTotalDosProdutos.Equals(mov_TotalValorNotaFiscal));
          }

          // Step 05: none of the sale codes has a payment row in T011.
          fault.FailedOnStep05 = (!dbContext.T011_ImagemDosMeiosDePagtoUtilizados.Any(DataHandle.BuildContainsExpression<T011_ImagemDosMeiosDePagtoUtilizados, int>(m => m.IDVenda.Value, listNF)));
        }
      }
      else
      {
        fault.FailedOnStep01 = (fault.CFeRoot.CFe.Sat.Destinatario != null);
      }

      Expression<Func<T009_Nfe_Retornos, bool>> expressionToFind = r => r.T009_ChaveAcesso == T009.T009_ChaveAcesso;
      // The filter keeps only this access key, so any group with more than one row means the key
      // is stored more than once.
      var chavesRepetidas = dbContext.T009_Nfe_Retornos.Where(expressionToFind).AsEnumerable().GroupBy(a => a.T009_ChaveAcesso).Where(a => a.Count() > 1).ToList();

      if (chavesRepetidas.Any())
      {
        // With a repeated key, step 06 is set when the CFe Id without its first three characters
        // equals the key.
        fault.FailedOnStep06 = (fault.CFeRoot.CFe.Sat.Id.Substring(3) == T009.T009_ChaveAcesso);
      }
      else
      {
        fault.FailedOnStep06 = false;
      }

      // A fault with no flag set is not recorded.
      if (!fault.FailedOnStep00 && !fault.FailedOnStep01 && !fault.FailedOnStep02 && !fault.FailedOnStep03 && !fault.FailedOnStep04 && !fault.FailedOnStep05 && !fault.FailedOnStep06)
      {
        return;
      }

      var xmlContent = XElement.Parse(szXml);
      // A fault counts as already listed when Id, Modelo, Numero and Serie all match; it is added
      // only when the XML root also has a CFe or CFeCanc child under the name GetXName builds for
      // Documento.Sat.
      if (!tempFaults.Any(e => e.Id.Equals(fault.Id) && e.Modelo.Equals(fault.Modelo) && e.Numero.Equals(fault.Numero) && e.Serie.Equals(fault.Serie)))
      {
        bool bAdicionar = false;
        Sat_Root settInties = new Sat_Root() { CFe = SatXml.CFe, CFeCanc = SatXml.CFeCanc };
        if (xmlContent.Elements(ExtensionsUsage.GetXName("CFe", Documento.Sat)).Any())
        {
          bAdicionar = true;
          settInties.CFe = XmlHandler.UnSerializer(xmlContent.Element(ExtensionsUsage.GetXName("CFe", Documento.Sat)).ToString(), typeof(Sat_Root_Envio)) as Sat_Root_Envio;
        }
        else if (xmlContent.Elements(ExtensionsUsage.GetXName("CFeCanc", Documento.Sat)).Any())
        {
          bAdicionar = true;
          settInties.CFeCanc = XmlHandler.UnSerializer(xmlContent.Element(ExtensionsUsage.GetXName("CFeCanc", Documento.Sat)).ToString(), typeof(Sat_Root_Cancelamento)) as Sat_Root_Cancelamento;
        }

        if (bAdicionar)
        {
          tempFaults.Add(fault);
        }
      }
    }
    #endregion

    #region AUTORIZAÇÃO
    /// <summary>
    /// Sends one sale to the device and stores the result. The request built by DocXml is written
    /// to the Req folder; the device answer is written to the Resp folder before processing and
    /// deleted only after the return row, series model and final XML are saved, so a response left
    /// by an earlier run is reused instead of sending the sale again. Exceptions inside the try are
    /// rethrown with product hints from CheckProduto_ValidationError.
    /// </summary>
    private void DoWork_Envia(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
      ParametersMakeXml args = new ParametersMakeXml
      {
        T008 = t008,
        Sat_Fiscal = new Sat_AutorizacaoXml
        {
          Equipamento = GetAdapterSat()
        }
      };

      try
      {
        // The device is activated before the XML is built; the adapter from GetAdapterSat is the
        // same one cancellation uses.
        args.Sat_Fiscal.Equipamento.AtivarSAT(1);

        // Request and response files share one name built from the layout's Doc and the invoice
        // id, so a retry of the same invoice finds the same files.
        var xmlFile = $"{DocXml.Doc}_{t008.T008_IDNF}.xml";
        var xmlPathResp = XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, "", "Resp");
        var xmlFileResp = Path.Combine(xmlPathResp, xmlFile);
        var xmlPathReq = XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, "", "Req");
        var xmlFileReq = Path.Combine(xmlPathReq, xmlFile);

        args.Sat_Fiscal.Xml = DocXml.MakeXml(TipoEvento.Envio, args);

        // An older request file for this invoice is replaced by the one just built.
        if (File.Exists(xmlFileReq))
        {
          File.Delete(xmlFileReq);
        }

        //AD - Salvar XML de Requisicao retorno do Acbr.
        XmlTools.SaveXmlToDisk(args.Sat_Fiscal.Xml, xmlPathReq, xmlFile);
        
        VendaSatResposta sResult = null;
        RespostaVenda data;

        // A saved response means the device already answered for this invoice; parsing it avoids a
        // second send.
        if (File.Exists(xmlFileResp))
        {
          data = XmlHandler.UnSerializer(XElement.Load(xmlFileResp).ToString(), typeof(RespostaVenda)) as RespostaVenda;
        }
        else
        {
          //IMPORTANTE: Ações de cancelamento e envio devem ser feitas no equipamento imediatamente
          sResult = args.Sat_Fiscal.Equipamento.EnviarDadosVenda(args.Sat_Fiscal.Sat_Envio);

          data = sResult.Resposta;

          // A missing sale block together with a device message becomes an error carrying the
          // device's error and return codes; no response file is written in that case, so the next
          // try sends again.
          if (data?.Venda == null && !string.IsNullOrEmpty(sResult.MensagemRetorno))
          {
            throw new InvalidOperationException($"Id Erro: {sResult.CodigoDeErro} Retorno: {sResult.CodigoDeRetorno} - {sResult.MensagemRetorno}");
          }

          //AD - Salvar XML de Retorno do Acbr.
          XmlTools.SaveXmlToDisk(data.DoSerializer(string.Empty), xmlPathResp, xmlFile);  
        }
        
        // The CF-e the device returned replaces the request object, so the series, key and times
        // read afterwards come from the device's own document.
        args.Sat_Fiscal.Sat_Envio = XmlHandler.UnSerializer(data.Xml, typeof(Sat_Root_Envio)) as Sat_Root_Envio;
        
        args.Sat_Fiscal.QrdCode_Url = data.QRCode;
        args.Sat_Fiscal.XmlRetorno = data.Xml;

        //Verificar se é uma nova serie, criar uma nova modelo.
        if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie != args.Sat_Fiscal.Sat_Envio.Sat.Identificacao.NumeroSerieSAT)
        {
          // When the device's series differs from the invoice model's series, the invoice is moved
          // to a model for that series, found or created by Get_ModeloNF.
          t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais = Get_ModeloNF(context, args.Sat_Fiscal.Sat_Envio.Sat.Identificacao.NumeroSerieSAT);
        }

        //Processar o retorno.
        AddOrUpdateT009(context, t008, data.Xml, args.Sat_Fiscal.QrdCode_Url);

        //Corrigir os dados da data/hora da venda.
        CorrectData_Sat(context, t008, args.Sat_Fiscal.Sat_Envio);

        //AD - Salvar XML de Retorno que foi usado na sped. (que esta aprovado em homologacao)
        XmlTools.SaveXmlToDisk(args.Sat_Fiscal.XmlRetorno, XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, args.Sat_Fiscal.XmlRetorno, ""), $"{DocXml.Doc}_{t008.T008_ChaveAcesso}.xml");

        // Apaga o arquivo de resposta do diretório.
        // Só deleta depois de processar o retorno.

        if (File.Exists(xmlFileResp))
        {
          // Deleted last, so a failure in any earlier step leaves the response in place for the
          // next attempt.
          File.Delete(xmlFileResp);
        }

      }
      catch (Exception ex)
      {
        // The new message appends the product hints; when Sat_Envio is still null, only the hint
        // heading is added.
        throw new InvalidOperationException($"{ex.Message}.{Environment.NewLine}{CheckProduto_ValidationError(context, args.Sat_Fiscal.Sat_Envio)}");
      }
    }

    /// <summary>
    /// Mostra os possíveis erros de validação que a SEFAZ faz.
    /// </summary>
    private string CheckProduto_ValidationError(ContextModel context, Sat_Root_Envio satEnvio)
    {
      // Builds one hint line per product of the CF-e: if the product was sold on an invoice that
      // has a return row, it names the latest such invoice by movement Codigo; otherwise it
      // suggests checking the product's tax and barcode data. With no CF-e the loop has nothing to
      // read and only the heading is returned.
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("***VALIDAÇÃO PARA AUXILIAR A CORREÇÃO***");

      // No CF-e yet (the failure came before it was built): no product hints.
      foreach (Sat_H item in satEnvio?.Sat.Produtos ?? new List<Sat_H>())
      {
        var movimentacoes = context.Movimentacoes_em_Vendas as IQueryable<Movimentacoes_em_Vendas>;
        var itensNotas = context.NotasFiscais_Itens as IQueryable<NotasFiscais_Itens>;
        // Joins movements to invoice items on the sale code, orders by movement Codigo and takes
        // the last match for this product whose invoice has a return row.
        var lastFalha = movimentacoes.Join(itensNotas, a => a.IdVenda, b => b.Codigo_Venda, (a, b) => new { mov = a, t009 = b.NotasFiscais_Movimentos.T009_Nfe_Retornos }).OrderBy(a => a.mov.Codigo).LastOrDefault(a => a.mov.IDProduto == item.Produto.cProd && a.t009 != null);

        if (lastFalha != null)
        {
          sb.AppendLine($"{item.Produto.cProd} - [{item.Produto.xProd}] - Já emitido NF, segue detalhes da ultima:");
          sb.AppendLine($"  -> Id: {lastFalha.t009.T009_IDNF}, Mod: {lastFalha.t009.NotasFiscais_Movimentos.Codigo_Modelo}, Nº: {lastFalha.t009.NotasFiscais_Movimentos.Numero_Nota_Fiscal}.");
        }
        else
        {
          sb.AppendLine($"{item.Produto.cProd} - [{item.Produto.xProd}] - POSSIVEL ERRO, nenhuma NF emitida, avaliar como: GTIN, CEST, NCM, ICMS, PIS, COFINS, etc.");
        }
      }

      return sb.ToString();
    }

    #endregion

    #region EVENTOS
    /// <summary>
    /// Handles every request other than authorization inside a ReadCommitted transaction. The
    /// switch runs the cancellation for Cancelamento and otherwise only decides what to print or
    /// email; afterwards the request is removed, except SituacaoNaSefaz requests, which stay queued
    /// with a higher try count. Print runs after the commit with the chosen copies and email.
    /// </summary>
    private void DoWork_Events(ContextModel context, T008_Nfe_Solicitacoes t008)
    {
      // Variaveis usadas nas ações após o processo.
      var szEmailDestinatario = string.Empty;
      // Defaults of no email and no copies mean types without their own case simply leave the
      // queue.
      short numCopias = 0;

      //Abre a transação com isolamento ReadCommitted.
      using (IDbContextTransaction transaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
      {
        try
        {
          switch (t008.T008_Tipo)
          {
            case (int)enum_BeltaDex_T008.Cancelamento:
              {
                // Cancels on the device and updates the event, header and return row; a missing
                // pending event throws InvalidDataCanRemoveException, handled below by dropping
                // the request.
                this.Svc_EventosSat(t008, context);

                if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEnviarViaCancelamento)
                {
                  if (!string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes?.EMail))
                  {
                    szEmailDestinatario = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                  }
                }
                else
                {
                  szEmailDestinatario = string.Empty;
                }

                // One cancellation copy when the model asks for it, otherwise none.
                numCopias = (short)(t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEmitirViaCancelamento ? 1 : 0);

                break;
              }
            case (int)enum_BeltaDex_T008.ReenvioEmail:
              {
                // Reloads the customer from the database so the email read next is the stored one
                // rather than the tracked copy.
                context.Entry(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes).Reload();

                if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null)
                {
                  szEmailDestinatario = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                }

                break;
              }
            case (int)enum_BeltaDex_T008.Reimpressao: { numCopias = 1; break; }
            // Renders the PDF at once and stores it on the return row (saveindb true); the final
            // Print call below then returns early, because copies and email are still empty.
            case (int)enum_BeltaDex_T008.ImprimirDanfe_Input: { Print(t008, 0, szEmailDestinatario, true); break; }
            case (int)enum_BeltaDex_T008.EncaminhamentoPorEmail: { szEmailDestinatario = t008.T008_Destinatarios; break; }
            case (int)enum_BeltaDex_T008.Inutilizacao:
            case (int)enum_BeltaDex_T008.CartaCorrecao:
            default: break;
          }

          // Types in this list stay queued instead of being removed; SituacaoNaSefaz is the only
          // one.
          List<int> UpdateStatus = new List<int>
                {
                     (int)enum_BeltaDex_T008.SituacaoNaSefaz
                };

          if (!UpdateStatus.Contains(t008.T008_Tipo))
          {
            t008_Remove(context, t008);
          }
          else
          {
            // Once a status request has been tried before, no copies are printed for it.
            if (t008.T008_NumeroTentativas > 0)
            {
              numCopias = 0;
            }

            t008.T008_NumeroTentativas++;
          }

          context.SaveChanges();
          transaction.Commit();

          Print(t008, numCopias, szEmailDestinatario);
        }
        catch (InvalidDataCanRemoveException ex)
        {
          // The request cannot be processed, for example because its pending cancellation event is
          // missing; it is logged, removed from the queue and committed instead of being retried.
          BaseController.EventLog_Write_DFe($"Solicitação {t008.T008_Tipo}-{(enum_BeltaDex_T008)t008.T008_Tipo} de IDNF: {t008.T008_IDNF} foi removido da fila!\n{ex.Message}", NameThread, enum_Notification.Informacao);
          t008_Remove(context, t008);
          context.SaveChanges();
          transaction.Commit();
        }
        catch (WrongTypeResponseSefaz ex) // Falha na Comunicação com o Serviço
        {
          // Logs both the sent and the received XML in readable form; the request only gets a
          // short message pointing to the log.
          StringBuilder sb = new StringBuilder();
          sb.Append("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n");
          sb.Append($"XML enviado:\n{ex.Request.ToPrettyXml()}\n\n");
          sb.Append($"XML resposta:\n{ex.Response.ToPrettyXml()}\n\n");

          BaseController.EventLog_Write_DFe(sb.ToString(), NameThread, enum_Notification.Informacao);

          T008_SaveError(context, t008, $"{ex.Message}\n\n Detalhes no LOG.", transaction);
        }
        catch (TryAgainException) // Tentar enviar novamente, no caso de protocolo de uso indevido.
        {
          // Whatever was changed before the exception is saved and committed without recording an
          // error.
          context.SaveChanges();
          transaction.Commit();
        }
        catch (CommunicationException ex) // Falha na Comunicação com o Serviço, ex: Timeout.
        {
          T008_SaveError(context, t008, ex.FullMessage(false), transaction);
        }
        catch (SolicitacaoCanceladaException) // Solicitação cancelada (.NET)
        {
          try
          {
            transaction.Rollback();
          }
          catch
          {

          }
        }
        catch (WrongSefazWSVersionException) // Versão do XML não suportada.
        {
          T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", transaction);
        }
        catch (DbUpdateConcurrencyException)
        {
          context = null;
        }
        catch (CertificateExpirationException exception) // Certificado Vencido
        {
          // Rethrown as a plain Exception with the same message, which Eventos logs.
          throw new Exception(exception.Message);
        }
        catch (Exception ex) // Falha genérica.
        {
          T008_SaveError(context, t008, ex.FullMessage(false), transaction);
        }
      }
    }

    /// <summary>
    /// Cancels the last sale on the device for a request whose pending cancellation event (type
    /// 110111, no protocol yet) exists. Files follow the DoWork_Envia pattern in the Evento_Req and
    /// Evento_Resp folders, so a saved response is reused. On success it fills the event's
    /// cancellation key, QR parameters and registration time, marks the header as reversed, and
    /// stores sale and cancellation together as one Sat_Root in the return row.
    /// </summary>
    protected void Svc_EventosSat(T008_Nfe_Solicitacoes t008, ContextModel context)
    {
      T027_EventosNFe evento = context.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == t008.T008_ChaveAcesso && e.T027_Tipo == "110111" && e.T027_Protocolo == null);

      if (evento == null)
      {
        throw new InvalidDataCanRemoveException($"As informações do evento para a solicitação {t008.T008_IDNF} não foram encontradas!");
      }

      // The return row is looked up by invoice id; its XML holds the original sale that is
      // combined with the cancellation below.
      T009_Nfe_Retornos NotaFiscal = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);

      if (NotaFiscal == null)
      {
        throw new Exception("Retorno da nota com chave de acesso nº " + t008.T008_ChaveAcesso + " não encontrado. Contate o suporte!");
      }

      ParametersMakeXml args = new ParametersMakeXml
      {
        T008 = t008,
        Sat_Fiscal = new Sat_AutorizacaoXml
        {
          Equipamento = GetAdapterSat()
        }
      };

      args.Sat_Fiscal.Equipamento.AtivarSAT(1);

      var xmlFile = $"{DocXml.Doc}_{t008.T008_IDNF}.xml";
      var xmlPathResp = XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, "", "Evento_Resp");
      var xmlFileResp = Path.Combine(xmlPathResp, xmlFile);
      var xmlPathReq = XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, "", "Evento_Req");
      var xmlFileReq = Path.Combine(xmlPathReq, xmlFile);

      // Cria XML a partir dos dados de Produto da Nota Fiscal      
      args.Sat_Fiscal.Xml = DocXml.MakeXml(TipoEvento.Cancelamento, args);

      if (File.Exists(xmlFileReq))
      {
        File.Delete(xmlFileReq);
      }

      //AD - Salvar XML de Requisicao retorno do AcbrMonitorCFe
      XmlTools.SaveXmlToDisk(args.Sat_Fiscal.Xml, xmlPathReq, xmlFile);

      RespostaCancelamento data;

      if (File.Exists(xmlFileResp))
      {
        data = XmlHandler.UnSerializer(XElement.Load(xmlFileResp).ToString(), typeof(RespostaCancelamento)) as RespostaCancelamento;
      }
      else
      {
        // Called only when no saved response exists; a missing cancellation block together with a
        // device message becomes an error carrying the device codes, and nothing is written to
        // Evento_Resp.
        CancelamentoSatResposta canResult = args.Sat_Fiscal.Equipamento.CancelarUltimaVenda(args.Sat_Fiscal.Sat_Canc);

        data = canResult.Resposta;

        if (data?.Cancelamento == null && !string.IsNullOrEmpty(canResult.MensagemRetorno))
        {
          throw new InvalidOperationException($"Id Erro: {canResult.CodigoDeErro} Retorno: {canResult.CodigoDeRetorno}-{canResult.MensagemRetorno}");
        }

        //AD - Salvar XML de Retorno do AcbrMonitorCFe.
        XmlTools.SaveXmlToDisk(data.DoSerializer(string.Empty), xmlPathResp, xmlFile);
      }

      args.Sat_Fiscal.Sat_Canc = XmlHandler.UnSerializer(data.Xml, typeof(Sat_Root_Cancelamento)) as Sat_Root_Cancelamento;

      args.Sat_Fiscal.QrdCode_Url = data.QRCode;
      args.Sat_Fiscal.XmlRetorno = data.Xml;

      //Verificar se é uma nova serie, criar uma nova modelo.
      if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie != args.Sat_Fiscal.Sat_Canc.Sat.Identificacao.NumeroSerieSAT)
      {
        t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais = Get_ModeloNF(context, args.Sat_Fiscal.Sat_Canc.Sat.Identificacao.NumeroSerieSAT);
      }

      //Atualizar informações do evento.
      evento.T027_ChaveAcessoCancelamento = args.Sat_Fiscal.Sat_Canc.Sat.Id.Substring(3);
      // The QR parameters come from the device response, next to the cancellation key taken from
      // the returned Id without its first three characters.
      evento.T027_QrCodeParamsCancelamento = data.QRCode;

      // The registration time is built as elsewhere: yyyyMMdd and HHmmss become yyyy/MM/dd
      // HH:mm:ss before parsing.
      string DataHora_Retorno = (args.Sat_Fiscal.Sat_Canc.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")) + " " + (args.Sat_Fiscal.Sat_Canc.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
      evento.T027_dhRegEvento = DateTime.Parse(DataHora_Retorno);

      //Atualizar tabela de vendas da cfe.
      NotaFiscal.NotasFiscais_Movimentos.IsEstornado = true;

      Sat_Root_Envio SatXmlNFe = XmlHandler.UnSerializer(NotaFiscal.Get_T009_XML_Str(), typeof(Sat_Root_Envio)) as Sat_Root_Envio;

      // The stored XML becomes one root holding both the original CFe and the CFeCanc, the shape
      // AssistenteXml_InsertXml reads back.
      string SatXmlEvento = new Sat_Root() { CFe = SatXmlNFe, CFeCanc = args.Sat_Fiscal.Sat_Canc }.DoSerializer(string.Empty);

      NotaFiscal.T009_XML_Zip = SatXmlEvento.Compress_FileToDB();
      // Saved inside the caller's transaction; DoWork_Events commits it.
      context.SaveChanges();

      XmlTools.SaveXmlToDisk(args.Sat_Fiscal.XmlRetorno, XmlTools.GetPathXml(DocXml.Doc, SettingFileStatic.Config_Dfe_PastaXml, args.Sat_Fiscal.XmlRetorno, ""), $"{DocXml.Doc}_Evento_{t008.T008_ChaveAcesso}.xml");

      // Apaga o arquivo de resposta do diretório.
      // Só deleta depois de processar o retorno.
      if (File.Exists(xmlFileResp))
      {
        // As in DoWork_Envia, the response file is removed only after everything above succeeded.
        File.Delete(xmlFileResp);
      }
    }
    #endregion

    #region Protected Methods
    private Svc_Sat GetAdapterSat()
    {
      // Created once per instance; the settings file is saved right after creation.
      if (_equipSat == null)
      {
        _equipSat = SatHelper.GetComunicateSat(GetEmpresa, GetUfEmpresa, SettingFileStatic);
        SettingFile_Save(enum_ServiceOrApp.Service_DFe);
      }

      return _equipSat;
    }

    /// <summary>
    /// Stores the device's CF-e as the return row of the request. The row is found by access key,
    /// or by invoice id when the key finds nothing. A missing row is created with one print counted
    /// and a rendered QR image; an existing row is only updated for offline-contingency requests
    /// and otherwise left as is. The protocol is stored empty in both cases.
    /// </summary>
    private void AddOrUpdateT009(ContextModel context, T008_Nfe_Solicitacoes t008, string xEnviCFe, string QrCodeSat)
    {
      T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso);

      //Se não achou tenta novamente usando o Id
      if (t009 == null)
      {
        t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF);
      }

      string DataHora_Retorno = string.Empty;
      string Protocolo = string.Empty;
      string ChaveAcesso = string.Empty;
      string QrCode = string.Empty;

      Sat_Root_Envio SatXml = XmlHandler.UnSerializer(xEnviCFe, typeof(Sat_Root_Envio)) as Sat_Root_Envio;

      if (SatXml != null)
      {
        // The access key is the CFe Id without its first three characters; date and time are
        // joined into yyyy/MM/dd HH:mm:ss as elsewhere.
        ChaveAcesso = SatXml.Sat.Id.Substring(3);
        DataHora_Retorno = (SatXml.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")) + " " + (SatXml.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
        QrCode = QrCodeSat;
      }
      else
      {
        // An XML that does not deserialize aborts with the XML itself in the message.
        throw new InvalidOperationException("Não foi possível deserializar o XML retornado!\n" + xEnviCFe);
      }

      if (t009 == null)
      {
        context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
        {
          T009_DataHora_Retorno = DateTime.Parse(DataHora_Retorno),
          T009_DataHora_Solicitacao = t008.T008_DataHora,
          T009_IDNF = t008.T008_IDNF,
          T009_NumeroTentativas = t008.T008_NumeroTentativas,
          T009_XML_Zip = xEnviCFe.Compress_FileToDB(),
          T009_NumeroImpressoes = 1,
          T009_ChaveAcesso = ChaveAcesso,
          T009_Protocolo = Protocolo,
          T009_Modelo = t008.T008_Modelo,
          T009_Estacao = t008.T008_Estacao,
          T009_UsuarioSO = t008.T008_UsuarioSO,
          T009_IsContingenciaOffLine = false,
          T009_QRCode = Utils.QRCode.GetImageQrCode(QrCode, true),
          T009_QrCodeParams = QrCode,
          NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos
        });
      }
      else
      {
        if (!t008.T008_IsContingenciaOffLine)
        {
          return;
        }

        //Atualizar as informações do t009.
        t009.T009_DataHora_Retorno = DateTime.Parse(DataHora_Retorno);
        t009.T009_XML_Zip = xEnviCFe.Compress_FileToDB();
        t009.T009_ChaveAcesso = ChaveAcesso;
        t009.T009_Protocolo = Protocolo;

        // Station and QR parameters are only filled when the row lacks them, so values already on
        // the row are kept.
        if (t009.T009_Estacao == null)
        {
          t009.T009_Estacao = t008.T008_Estacao;
        }
        if ((string.IsNullOrEmpty(t009.T009_QrCodeParams) && !string.IsNullOrEmpty(QrCode)))
        {
          t009.T009_QrCodeParams = QrCode;
        }
      }
    }

    /// <summary>
    /// Returns the model for the SAT model number and the given series, creating it from the first
    /// existing SAT model when absent. The new Codigo is the highest code in the table or among
    /// tracked entities, plus one, padded to six digits: with highest 000041 the new code is
    /// 000042. The new model is saved at once; with no SAT model to copy from, it throws.
    /// </summary>
    private Modelo_Notas_Fiscais Get_ModeloNF(ContextModel context, string serie)
    {
      string idModeloSat = Documento.Sat.GetAtt_Modelo();
      //Recuperar o modelo nota fiscal especificado
      Modelo_Notas_Fiscais modelo = context.Modelo_Notas_Fiscais.FirstOrDefault(a => a.Modelo == idModeloSat && a.Serie == serie);

      if (modelo == null)
      {
        Modelo_Notas_Fiscais xModeloSat = context.Modelo_Notas_Fiscais.FirstOrDefault(a => a.Modelo == idModeloSat);

        if (xModeloSat != null)
        {
          int pk = 0;
          string pkMax = string.Empty;
          // Max compares strings; when codes share the six-digit width used here, string order and
          // numeric order agree.
          pkMax = context.Modelo_Notas_Fiscais.Max(m => m.Codigo);

          // Local includes entities added to this context but not yet saved, whose codes the
          // database query cannot see.
          var local = context.Modelo_Notas_Fiscais.Local;

          if (local.Any())
          {
            /**
             * Se houver registros no contexto ainda não gravados,
             * considera também o maior código entre eles.
             */

            string pkLocal = local.Max(m => m.Codigo);
            if (int.Parse(pkLocal) > int.Parse(pkMax))
            {
              pkMax = local.Max(m => m.Codigo);
            }
          }

          pk = int.Parse(pkMax);
          pk++;

          // Printing, cancellation and layout settings are copied from the template; the code,
          // series, description and a few fixed fields are set here.
          modelo = context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais

          {
            Codigo = pk.ToString("000000"),
            MacTerminalPOS = null,
            Serie = serie,
            Descrição = Documento.Sat.GetAtt_Display() + " (Serie: " + serie + ")",
            Data_Cadastro = DateTime.Now,
            Desativado = false,
            Modelo = xModeloSat.Modelo,
            IsNFEletronica = xModeloSat.IsNFEletronica,
            SubSerie = xModeloSat.SubSerie,
            Logotipo = xModeloSat.Logotipo,
            QtdeCopiasNFe = xModeloSat.QtdeCopiasNFe,
            IsImprimirFPGT = xModeloSat.IsImprimirFPGT,
            IsScan = xModeloSat.IsScan,
            IsImprimirIBPTAX = xModeloSat.IsImprimirIBPTAX,
            IsEmitirViaCancelamento = xModeloSat.IsEmitirViaCancelamento,
            IsEnviarViaCancelamento = xModeloSat.IsEnviarViaCancelamento,
            IsRecepcaoSincrona = xModeloSat.IsRecepcaoSincrona,
            IsNFCe = xModeloSat.IsNFCe,
            IsImprimir80mm = xModeloSat.IsImprimir80mm,
            RejeicoesOffLine = xModeloSat.RejeicoesOffLine,
            PrazoCancelamento = xModeloSat.PrazoCancelamento,
            TipoPrazoCancelamento = xModeloSat.TipoPrazoCancelamento,
            IsShowSeller = xModeloSat.IsShowSeller,
          }
          ).Entity;

          context.SaveChanges();

          return modelo;
        }

        throw new InvalidOperationException($"Deve ser criado ao menos um modelo (59) para o SAT.");
      }

      return modelo;
    }
    #endregion

    #region Maintenance Methods
    /// <summary>
    /// Sets the SAT time-zone text from the machine's current UTC offset, which the zzz format
    /// writes as +hh:mm or -hh:mm. With Config_Dfe_IsUseTimeSefaz on it is only set when empty;
    /// with it off the offset is always refreshed, TimeAdjustSat is reset to zero and an
    /// informational message is logged.
    /// </summary>
    protected void DoWork_GetDateTimeSefaz()
    {
      if (SettingFileStatic.Config_Dfe_IsUseTimeSefaz)
      {
        if (string.IsNullOrEmpty(BaseControllerSvc.TimeZoneSat))
        {
          BaseControllerSvc.TimeZoneSat = DateTime.Now.ToString("zzz");
        }
      }
      else
      {
        BaseController.EventLog_Write_DFe($"O TSNS está configurado para utilizar o data/horário do S.0.!", NameThread, enum_Notification.Informacao);
        TimeAdjustSat = TimeSpan.Zero;
        BaseControllerSvc.TimeZoneSat = DateTime.Now.ToString("zzz");
      }
    }
    #endregion

    #region Assistente Xml - Private Method

    /// <summary>
    /// Records a CF-e cancellation from imported XML: marks the linked header as reversed with the
    /// cancellation time and a fixed reason, and adds a T027 event with sequence 1 and type 110111
    /// unless one with the same key already exists. Without a cancellation or a linked header
    /// nothing happens; changes are saved at the end.
    /// </summary>
    private void InsertXml_Eventos(T009_Nfe_Retornos t009, ContextModel dbContext, Sat_Root_Cancelamento evento)
    {
      DateTime DataMovimento;
      int iSequencial;
      int iTipoEvento;

      if (evento != null && t009.NotasFiscais_Movimentos != null)
      {
        iSequencial = 1;
        iTipoEvento = 110111;

        string DataHoraCanceladmento = (evento.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")) + " " + (evento.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));

        DataMovimento = DateTime.Parse(DataHoraCanceladmento);

        //Atualiza a NFe (recomendação: desnecessário)
        t009.NotasFiscais_Movimentos.IsEstornado = true;
        t009.NotasFiscais_Movimentos.JustificativaDeCancelamento = "Cancelamento de CFe";
        t009.NotasFiscais_Movimentos.DataHora_Cancelamento = DataMovimento;

        var exist = dbContext.T027_EventosNFe.FirstOrDefault(a => a.T027_ChaveAcesso == evento.Sat.Id.Substring(3) && a.T027_Sequencial == iSequencial && a.T027_Tipo == iTipoEvento.ToString());
        if (exist == null)
        {
          dbContext.T027_EventosNFe.Add(new T027_EventosNFe
          {
            T027_Tipo = iTipoEvento.ToString(),
            T027_ChaveAcesso = evento.Sat.Id.Substring(3),
            T027_Sequencial = iSequencial,
            T027_dhEvento = (DataMovimento),
            T027_xTExto = (t009.NotasFiscais_Movimentos.JustificativaDeCancelamento),
            T027_Protocolo = (t009.T009_Protocolo),
            T027_dhRegEvento = (DataMovimento)
          });
        }

        dbContext.SaveChanges();
      }
    }
    /// <summary>
    /// Repairs the sale records of an imported CF-e step by step. Each step runs only when its flag
    /// is set, and validation repeats before the next step so later steps see rows added by earlier
    /// ones; step 02, for example, needs the header id set in step 00. The method run for step 05
    /// creates payment rows and the one for step 06 renumbers a duplicated key. Everything still
    /// pending is saved at the end.
    /// </summary>
    private void InsertXml_Autorizacao(T009_Nfe_Retornos t009, Impressoras_Fiscais ecf, ContextModel dbContext, InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
    {
      // Verificar se deve ser adicionado aos itens temporários dependendo do origem do arquivo.
      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);

      // Esta nota não tem cabeçalho vinculado.
      if (item.FailedOnStep00)
      {
        InsertXml_OnStep00_Table_NotasFiscaisMovimentos(dbContext, item, item.CFeRoot, t009);
      }
      // O cliente não foi encontrado no sistema.
      if (item.FailedOnStep01)
      {
        InsertXml_OnStep01_Table_NotasFiscaisClientes(dbContext, item, item.CFeRoot, t009);
      }

      // Re-validates after the header and customer inserts so the item's flags reflect them.
      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
      // Esta nota não tem itens vinculados.
      if (item.FailedOnStep02)
      {
        InsertXml_OnStep02_Table_NotasFiscaisItens(dbContext, item, item.CFeRoot);
      }

      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
      // Esta nota não tem produtos vinculados ao notas.
      if (item.FailedOnStep03)
      {
        InsertXml_OnStep03_Table_MovimentacaoEmVendas(dbContext, item, item.CFeRoot, ecf, orphanProducts);
      }

      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
      // Esta nota não tem produtos suficientes ou os valores diferentes.
      if (item.FailedOnStep04)
      {
        InsertXml_OnStep04_Table_MovimentacaoEmVendas(dbContext, item, item.CFeRoot, ecf, orphanProducts);
      }

      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
      // Esta nota não tem relação com os meios de pagamento.
      if (item.FailedOnStep05)
      {
        InsertXml_OnStep06_Table_T011(dbContext, item, item.CFeRoot, ecf);
      }

      AssistenteXml_ValidateMovimento(dbContext, t009, tempFaults, item);
      // Esta nota tem excesso de chaves na base de dados.
      if (item.FailedOnStep06)
      {
        InsertXml_OnStep07_AcessKeyDuplicate(dbContext, item);
      }

      dbContext.SaveChanges();
    }
    /// <summary>
    /// Creates a product from a CF-e item, or returns one already added during this import with the
    /// same trimmed name. The code is the highest existing product code plus one, padded to 14
    /// digits, and tax fields come from whichever ICMS, PIS and COFINS groups the item carries. The
    /// product is saved at once so later items can reuse it.
    /// </summary>
    private Produtos InsertXml_AddProduct(ContextModel dbContext, Sat_H item)
    {
      string nomeProduto = item.Produto.xProd.RemoveCharsDFe(60);
      // Products added in this import are matched by name (up to 60 characters) and reused.
      Produtos produtoXmlInsert = dbContext.Produtos.Local.FirstOrDefault(a => a.Descrição == nomeProduto);

      // Verificar se está no cache.
      if (produtoXmlInsert != null)
      {
        return produtoXmlInsert;
      }

      var listSubGrupos = dbContext.SubGrupos.ToList();

      // Looks in the database first, then among entities added but not saved; a new unit uses the
      // unit text as its description too.
      C003_UnidadesDeMedida CUnidadesMedida = dbContext.C003_UnidadesDeMedida.FirstOrDefault(a => a.C003_Unidade == item.Produto.uCom);
      if (CUnidadesMedida == null)
      {
        CUnidadesMedida = dbContext.C003_UnidadesDeMedida.Local.FirstOrDefault(a => a.C003_Unidade == item.Produto.uCom);
        if (CUnidadesMedida == null)
        {
          CUnidadesMedida = dbContext.C003_UnidadesDeMedida.Add(new C003_UnidadesDeMedida
          {
            C003_Unidade = item.Produto.uCom,
            C003_Descricao = item.Produto.uCom
          }).Entity;
        }

        // Runs only when the database had no unit, saving the unit found locally or just added.
        dbContext.SaveChanges();
      }

      Produtos insertProduto = new Produtos // Inserir Produto.
      {
        Alíquota = 0,
        Aplicação = string.Empty,
        Composto = false,
        Decimais = false,
        Desconto = false,
        OBS = string.Empty,
        Percentual_Desconto = 0,
        Qtde_Atual = 0,
        Qtde_Máxima = 0,
        Qtde_Mínima = 0,
        Qtde_Vendida = 0,
        Serviço = false,
        Valor_Custo = 0,
        Valor_Custo_Médio = 0,
        Valor_Venda = 0,
        Venda_Média_Trimestral = 0,
        Arquivo_Morto = false,
        QtdeMaximaPorItemECF = 0,
        Qtde_Almoxarifado = 0,
        QtdeFixaPrateleira = 0,
        IsSomenteDeUsoInterno = false,
        IAT = "A",
        IPPT = "T",
        OrigemDaCompra = 0,
        MargemDeLucro = 0,
        ValorDePauta = 0,
        TaxaDoICMSDePauta = 0,
        BonificacaoBrinde_Tipo = "U",
        BonificacaoBrinde_Qtde = 0,
        BonificacaoBrinde_Pontos = 0,
        BonificacaoBrinde_IsPermitir = false,
        BalancaCB_CasasDecimais = 0,
        IsBalancaCB_Qtde = false,
        IsBalancaCB_Valor = false,
        IsPermitirAlterarPVEmEntradaNF = false,
        TipoDeItemParaSPEDFISCAL = "00",
        TipoTributacao_PISCOFINS = "R",
        CEST = string.Empty,
        UnidadeTributada_Equivale = 0,
        CodigoDeBarra = string.Empty,
        Unidade = CUnidadesMedida.C003_Unidade
      };

      // Fuel detection: detail entries whose field name contains ANP; the product counts as fuel
      // when any of their texts is in Anp_Combustivel, and the first entry's text becomes IDANP.
      List<Sat_I17> sat_Comb = item.Produto.obsFiscoDet.Where(a => a.xCampoDet.Contains("ANP")).ToList();

      Produtos prod = dbContext.Produtos.OrderByDescending(a => a.Codigo).FirstOrDefault();

      // OrderByDescending sorts the code strings; with the 14-digit padding used here string and
      // numeric order agree, so highest 00000000000099 gives 00000000000100.
      insertProduto.Codigo = (long.Parse(prod.Codigo) + 1L).ToString("00000000000000"); // Código do Produto.
      insertProduto.Descrição = nomeProduto; // Descrição do Produto.
      insertProduto.UnidadeTributada = item.Produto.qCom;
      insertProduto.IsCombustivel = sat_Comb.Any(a => Anp_Combustivel.Contains(a.xTextoDet));

      if (!string.IsNullOrEmpty(item.Produto.NCM)) // NCM
      {
        insertProduto.NCM = item.Produto.NCM;
      }

      if (!string.IsNullOrEmpty(item.Produto.CEST)) // NVE & CEST
      {
        insertProduto.CEST = item.Produto.CEST;
      }

      // The barcode stays empty when the item has none or carries the text SEM GTIN.
      if (!string.IsNullOrEmpty(item.Produto.cEAN) && item.Produto.cEAN != "SEM GTIN") // Código de barras
      {
        insertProduto.CodigoDeBarra = item.Produto.cEAN;
      }

      if (insertProduto.IsCombustivel)
      {
        insertProduto.IDANP = sat_Comb.FirstOrDefault().xTextoDet;
      }

      // Aliquota & Origem da Compra & CST_Saida.
      if (item.Imposto.ICMS.ICMS00 != null)
      {
        // Each ICMS group sets a fixed CST and tax situation: ICMS00 gives 00 and TT with the item
        // rate, ICMS40 gives 40 and II, ICMSSN102 gives 10 and TT with zero rate, ICMSSN900 gives
        // 90 and TT with the item rate, and no listed group gives 60, FF and origin 0.
        insertProduto.CST_Saida = ("00"); //Tributada integralmente
        insertProduto.Situação_Tributária = ("TT");
        insertProduto.Alíquota = (item.Imposto.ICMS.ICMS00.pICMS.ToDouble());
        insertProduto.OrigemDaCompra = (int.Parse(item.Imposto.ICMS.ICMS00.Origem));
      }
      else if (item.Imposto.ICMS.ICMS40 != null)
      {
        insertProduto.CST_Saida = ("40"); //Isenta
        insertProduto.Situação_Tributária = ("II");
        insertProduto.OrigemDaCompra = (int.Parse(item.Imposto.ICMS.ICMS40.Origem));
      }
      else if (item.Imposto.ICMS.ICMSSN102 != null)
      {
        insertProduto.CST_Saida = ("10"); //Sem tributacao
        insertProduto.Alíquota = (0);
        insertProduto.Situação_Tributária = ("TT");
        insertProduto.OrigemDaCompra = (int.Parse(item.Imposto.ICMS.ICMSSN102.Origem));
      }
      else if (item.Imposto.ICMS.ICMSSN900 != null)
      {
        insertProduto.CST_Saida = ("90"); //Outro
        insertProduto.Situação_Tributária = ("TT");
        insertProduto.Alíquota = (item.Imposto.ICMS.ICMSSN900.pICMS.ToDouble());
        insertProduto.OrigemDaCompra = (int.Parse(item.Imposto.ICMS.ICMSSN900.Origem));
      }
      else // Qualquer seja a situação o SAT é “Tributado ICMS pela Alíquota Padrão“.
      {
        insertProduto.CST_Saida = ("60");
        insertProduto.Situação_Tributária = ("FF");
        insertProduto.OrigemDaCompra = 0;
      }

      // PIS
      if (item.Imposto.PIS.PISAliq != null)
      {
        // PIS and COFINS CSTs come from the first group present in the order Aliq, Qtde, NT, with
        // the SN group used otherwise.
        insertProduto.PISCOFINS_CST_Saida = (item.Imposto.PIS.PISAliq.CST);
      }
      else if (item.Imposto.PIS.PISQtde != null)
      {
        insertProduto.PISCOFINS_CST_Saida = (item.Imposto.PIS.PISQtde.CST);
      }
      else if (item.Imposto.PIS.PISNT != null)
      {
        insertProduto.PISCOFINS_CST_Saida = (item.Imposto.PIS.PISNT.CST);
      }
      else
      {
        insertProduto.PISCOFINS_CST_Saida = (item.Imposto.PIS.PISSN.CST);
      }

      // COFINS
      if (item.Imposto.COFINS.COFINSAliq != null)
      {
        insertProduto.COFINS_CST_Saida = (item.Imposto.COFINS.COFINSAliq.CST);
      }
      else if (item.Imposto.COFINS.COFINSQtde != null)
      {
        insertProduto.COFINS_CST_Saida = (item.Imposto.COFINS.COFINSQtde.CST);
      }
      else if (item.Imposto.COFINS.COFINSNT != null)
      {
        insertProduto.COFINS_CST_Saida = (item.Imposto.COFINS.COFINSNT.CST);
      }
      else
      {
        insertProduto.COFINS_CST_Saida = (item.Imposto.COFINS.COFINSSN.CST);
      }

      //Definir valores iguais.
      insertProduto.CST_Entrada = insertProduto.CST_Saida;
      // Entry CSTs mirror the exit CSTs just set.
      insertProduto.PISCOFINS_CST_Entrada = insertProduto.PISCOFINS_CST_Saida;
      insertProduto.COFINS_CST_Entrada = insertProduto.COFINS_CST_Saida;

      if (insertProduto.IsCombustivel) // Grupo e Sub-Grupo do Produto.
      {
        // Fuel goes to the first subgroup whose description starts with COMB, other products to
        // the first starting with DIVE; the subgroup's group is copied as well.
        SubGrupos subGrupos = listSubGrupos.FirstOrDefault(a => a.Descrição.StartsWith("COMB"));

        insertProduto.Grupo = subGrupos.Grupo;
        insertProduto.SubGrupo = subGrupos.Codigo;
      }
      else
      {
        SubGrupos subGrupos = listSubGrupos.FirstOrDefault(a => a.Descrição.StartsWith("DIVE"));

        insertProduto.Grupo = subGrupos.Grupo;
        insertProduto.SubGrupo = subGrupos.Codigo;
      }

      dbContext.Produtos.Add(insertProduto);
      dbContext.SaveChanges();

      return insertProduto;
    }

    /// <summary>
    /// Adds one sales movement for a CF-e item without saving; callers save. The product comes from
    /// the orphan list when that list is not empty, and is created by InsertXml_AddProduct when the
    /// list is empty or the orphan has no IdTS. Quantities, values, customer, PIS, COFINS and ICMS
    /// data and a payment-letter string are copied from the XML.
    /// </summary>
    private void InsertXml_AddMovVendas(ContextModel dbContext, Sat_H item, Sat_E destinatario, List<Sat_WA02> pgtos, Impressoras_Fiscais ecf, int codigovenda, DateTime datamovimento, int numeronf, string cnpjemitente, ObservableCollection<OrphanProduct> orphanProducts)
    {
      var emit = dbContext.Empresa.FirstOrDefault(p => p.CNPJ.Equals(cnpjemitente));

      Produtos produto = null;

      if (orphanProducts.Any())
      {
        // An orphan matches when its Description starts with the item name; a non-empty list
        // without a match throws.
        var tsProduct = orphanProducts.FirstOrDefault(p => p.Description.StartsWith(item.Produto.xProd));

        if (tsProduct == null)
        {
          throw new InvalidOperationException($"O produto com código {item.Produto.cProd} não pode ser encontrado!");
        }

        if (!string.IsNullOrEmpty(tsProduct.IdTS))
        {
          produto = dbContext.Produtos.FirstOrDefault(p => p.Codigo.Equals(tsProduct.IdTS));
        }
      }

      // Unresolved products are created, or reused when one with the same name was already added
      // in this import.
      if (produto == null)
      {
        produto = InsertXml_AddProduct(dbContext, item);
      }

      // Date fields keep only the day, and Hora_Movimento keeps the time of day on a fixed base
      // day. S010_ID gets a dot after the first CFOP digit, so a four-digit CFOP abcd becomes
      // a.bcd.
      Movimentacoes_em_Vendas insertMovimento = new Movimentacoes_em_Vendas
      {
        IdPdv = ecf.Codigo,
        Codigo_Produto = produto.Codigo,
        IdVenda = codigovenda,
        Cupom_Complementar = false,
        Data_ECF = datamovimento.Date,
        Data_Movimento = datamovimento.Date,
        Hora_Movimento = DateTime.Parse("1900-01-01 " + datamovimento.ToString("HH:mm:ss")),
        Descricao = produto.Descrição,
        ECF = false,
        Estornado = false,
        Numero_Cupom_Fiscal = 0,
        Numero_Documento = 0,
        Qtde = item.Produto.qCom.ToDouble(),
        Tipo = (produto.IsCombustivel ? "C" : "P"),
        Terceiros = false,
        Transferencia = false,
        Valor_Custo = item.Produto.vUnCom.ToDouble(),
        Valor_Venda = item.Produto.vProd.ToDouble(),
        NF = true,
        Numero_NF = numeronf,
        Automacao = false,
        Codigo_Item = int.Parse(item.nItem),
        Situacao_Tributaria = produto.Situação_Tributária,
        IAT = "A",
        IPPT = "T",
        Unidade = produto.Unidade,
        CCF = 0,
        GNF = 0,
        Valor_Unitario = item.Produto.vUnCom.ToDouble(),
        IDProduto = produto.Codigo,
        S010_ID = item.Produto.CFOP.Insert(1, "."),
        IsNFAvulsa = false,
        IsNFTerceiro = false,
        Aliquota = 0,
        Cliente = string.Empty,
        CPF_CNPJ = string.Empty,
        Placa = string.Empty,
        NomeDoCliente = string.Empty,
        ValorDiferencaArredondamento = 0,
        ValorAcrescimoNoItem = 0,
        ValorDescontoNoItem = 0,
        Valor_Acrescimo_SemRateio = 0,
        Valor_Desconto_SemRateio = 0,
        TotalizadorParcial = string.Empty,
        Forma_Pagto = string.Empty,
        Valor_ICMS = 0,
        BaseDeCalculo_ICMS = 0,
        LeituraDoEncerrante = 0
      };

      // For fuel, a pump whose tank holds this product replaces the product code with the pump
      // code and sets the tank.
      if (produto.IsCombustivel)
      {
        Bombas xbomb = dbContext.Bombas.FirstOrDefault(e => e.Tanques.IDCombustivel == produto.Codigo);

        if (xbomb != null)
        {
          insertMovimento.Codigo_Produto = xbomb.Codigo;
          insertMovimento.Tanque = xbomb.Tanque;
        }
      }

      // Extra and discount values default to zero when the item does not carry them.
      insertMovimento.Valor_Acrescimo = item.Produto.vOutro != null ? item.Produto.vOutro.ToDouble() : 0;
      insertMovimento.Valor_Desconto = item.Produto.vDesc != null ? item.Produto.vDesc.ToDouble() : 0;

      if (item.Imposto.ValorTributos != null)
      {
        insertMovimento.ValorTotalImpostos = item.Imposto.ValorTributos.ToDecimal();
      }

      if (destinatario != null)
      {
        // CPF is preferred over CNPJ here; the customer is matched on either document field and
        // its code stays empty when none matches.
        string szCnpfCnpj = destinatario.CPF ?? destinatario.CNPJ; // usado pelo SAT
        szCnpfCnpj = szCnpfCnpj.ToCPFCNPJ();

        Clientes cliente = dbContext.Clientes.FirstOrDefault(c => c.CPF.Equals(szCnpfCnpj) || c.CGC.Equals(szCnpfCnpj));

        insertMovimento.Cliente = (cliente == null) ? string.Empty : cliente.Codigo;
        insertMovimento.CPF_CNPJ = szCnpfCnpj.ToCPFCNPJ();
        insertMovimento.NomeDoCliente = destinatario.Nome;
        insertMovimento.Placa = string.Empty;
      }

      // CST - COFINS E Base de Cálculo
      if (item.Imposto.COFINS?.COFINSAliq != null)
      {
        // For COFINS the first group present decides: Aliq copies rate, base and value when given;
        // Qtde copies rate, quantity base and value; NT uses the company's COFINS rate with zero
        // base and value; SN only sets the CST. PIS below follows the same order, except that Qtde
        // also takes the company's PIS rate.
        insertMovimento.CST_COFINS = item.Imposto.COFINS.COFINSAliq.CST;
        if (!string.IsNullOrEmpty(item.Imposto.COFINS.COFINSAliq.pCOFINS))
        {
          insertMovimento.Aliquota_COFINS = item.Imposto.COFINS.COFINSAliq.pCOFINS.ToDouble();
        }
        if (!string.IsNullOrEmpty(item.Imposto.COFINS.COFINSAliq.vBC))
        {
          insertMovimento.BaseDeCalculo_COFINS = item.Imposto.COFINS.COFINSAliq.vBC.ToDecimal();
        }
        if (!string.IsNullOrEmpty(item.Imposto.COFINS.COFINSAliq.vCOFINS))
        {
          insertMovimento.ValorCOFINS = item.Imposto.COFINS.COFINSAliq.vCOFINS.ToDecimal();
        }
      }
      else if (item.Imposto.COFINS?.COFINSQtde != null)
      {
        insertMovimento.Aliquota_COFINS = item.Imposto.COFINS.COFINSQtde.vAliqProd.ToDouble();
        insertMovimento.CST_COFINS = item.Imposto.COFINS.COFINSQtde.CST;
        if (!string.IsNullOrEmpty(item.Imposto.COFINS.COFINSQtde.qBCProd))
        {
          insertMovimento.BaseDeCalculo_COFINS = item.Imposto.COFINS.COFINSQtde.qBCProd.ToDecimal();
        }
        if (!string.IsNullOrEmpty(item.Imposto.COFINS.COFINSQtde.vCOFINS))
        {
          insertMovimento.ValorCOFINS = item.Imposto.COFINS.COFINSQtde.vCOFINS.ToDecimal();
        }
      }
      else if (item.Imposto.COFINS?.COFINSNT != null)
      {
        insertMovimento.Aliquota_COFINS = GetEmpresa.AliquotaCOFINS;
        insertMovimento.CST_COFINS = item.Imposto.COFINS.COFINSNT.CST;
        insertMovimento.BaseDeCalculo_COFINS = 0;
        insertMovimento.ValorCOFINS = 0;
      }
      else if (item.Imposto.COFINS?.COFINSSN != null)
      {
        insertMovimento.CST_COFINS = item.Imposto.COFINS.COFINSSN.CST;
      }

      // CST - PIS E Base de Cálculo
      if (item.Imposto.PIS?.PISAliq != null)
      {
        insertMovimento.CST_PISCOFINS = item.Imposto.PIS.PISAliq.CST;
        if (!string.IsNullOrEmpty(item.Imposto.PIS.PISAliq.pPIS))
        {
          insertMovimento.Aliquota_PIS = item.Imposto.PIS.PISAliq.pPIS.ToDouble();
        }
        if (!string.IsNullOrEmpty(item.Imposto.PIS.PISAliq.vBC))
        {
          insertMovimento.BaseDeCalculo_PIS = item.Imposto.PIS.PISAliq.vBC.ToDecimal();
        }
        if (!string.IsNullOrEmpty(item.Imposto.PIS.PISAliq.vPIS))
        {
          insertMovimento.ValorPIS = item.Imposto.PIS.PISAliq.vPIS.ToDecimal();
        }
      }
      else if (item.Imposto.PIS?.PISQtde != null)
      {
        insertMovimento.Aliquota_PIS = GetEmpresa.AliquotaPIS;
        insertMovimento.CST_PISCOFINS = item.Imposto.PIS.PISQtde.CST;
        if (!string.IsNullOrEmpty(item.Imposto.PIS.PISQtde.qBCProd))
        {
          insertMovimento.BaseDeCalculo_PIS = item.Imposto.PIS.PISQtde.qBCProd.ToDecimal();
        }
        if (!string.IsNullOrEmpty(item.Imposto.PIS.PISQtde.vPIS))
        {
          insertMovimento.ValorPIS = item.Imposto.PIS.PISQtde.vPIS.ToDecimal();
        }
      }
      else if (item.Imposto.PIS?.PISNT != null)
      {
        insertMovimento.Aliquota_PIS = GetEmpresa.AliquotaPIS;
        insertMovimento.CST_PISCOFINS = item.Imposto.PIS.PISNT.CST;
        insertMovimento.BaseDeCalculo_PIS = 0;
        insertMovimento.ValorPIS = 0;
      }
      else if (item.Imposto.PIS?.PISSN != null)
      {
        insertMovimento.CST_PISCOFINS = item.Imposto.PIS.PISSN.CST;
      }

      //CST - ICMS Base de Cálculo
      if (item.Imposto.ICMS.ICMS00 != null)
      {
        // ICMS00 and ICMSSN900 use the item value as base and copy rate and value when present,
        // with totalizers TT and FF; ICMS40 sets II with a zero rate.
        insertMovimento.CST_ICMS = item.Imposto.ICMS.ICMS00.CST;
        insertMovimento.TotalizadorParcial = "TT";
        insertMovimento.BaseDeCalculo_ICMS = item.Produto.vItem.ToDecimal();

        if (!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS00.pICMS))
        {
          insertMovimento.Aliquota = item.Imposto.ICMS.ICMS00.pICMS.ToDouble();
        }
        if (!string.IsNullOrEmpty(item.Imposto.ICMS.ICMS00.vICMS))
        {
          insertMovimento.Valor_ICMS = item.Imposto.ICMS.ICMS00.vICMS.ToDecimal();
        }
      }
      else if (item.Imposto.ICMS.ICMS40 != null)
      {
        insertMovimento.CST_ICMS = item.Imposto.ICMS.ICMS40.CST;
        insertMovimento.TotalizadorParcial = "II";
        insertMovimento.Aliquota = 0;
      }
      else if (item.Imposto.ICMS.ICMSSN102 != null)
      {
        // For ICMSSN102 the CSOSN is translated: 103 gives CST 20 and TT, 300 gives 50 and NN, 400
        // gives 51 and NN, anything else 10 and TT.
        switch (item.Imposto.ICMS.ICMSSN102.CSOSN)
        {
          case ("103"):
            {
              insertMovimento.CST_ICMS = (("20"));
              insertMovimento.TotalizadorParcial = "TT";
              break;
            }
          case ("300"):
            {
              insertMovimento.CST_ICMS = ("50");
              insertMovimento.TotalizadorParcial = "NN";
              break;
            }
          case ("400"):
            {
              insertMovimento.CST_ICMS = ("51");
              insertMovimento.TotalizadorParcial = "NN";
              break;
            }
          default:
            {
              insertMovimento.CST_ICMS = ("10");
              insertMovimento.TotalizadorParcial = "TT";
              break;
            }
        }
      }
      else if (item.Imposto.ICMS.ICMSSN900 != null)
      {
        insertMovimento.CST_ICMS = "90";
        insertMovimento.TotalizadorParcial = "FF";
        insertMovimento.BaseDeCalculo_ICMS = item.Produto.vItem.ToDecimal();

        if (!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.pICMS))
        {
          insertMovimento.Aliquota = item.Imposto.ICMS.ICMSSN900.pICMS.ToDouble();
        }
        if (!string.IsNullOrEmpty(item.Imposto.ICMS.ICMSSN900.vICMS))
        {
          insertMovimento.Valor_ICMS = item.Imposto.ICMS.ICMSSN900.vICMS.ToDecimal();
        }
      }

      // Payment letters: A for a payment with a card administrator code, otherwise C, R or Q for
      // cMP 02, 05 and 99 and D for the rest. Each letter appears once in first-seen order, so a
      // card, a 02 payment and another card give AC.
      StringBuilder stringBuilder = new StringBuilder();
      foreach (Sat_WA02 pg in pgtos)
      {
        string formaPgto = string.Empty;

        if (pg.cAdmC != null)
        {
          formaPgto = "A";
        }
        else
        {
          switch (pg.cMP)
          {
            case "02": { formaPgto = "C"; break; }
            case "05": { formaPgto = "R"; break; }
            case "99": { formaPgto = "Q"; break; }
            default: { formaPgto = "D"; break; }
          }
        }

        if (!string.IsNullOrEmpty(formaPgto) && !stringBuilder.ToString().Contains(formaPgto))
        {
          _ = stringBuilder.Append(formaPgto);
        }
      }

      insertMovimento.Forma_Pagto = stringBuilder.ToString();

      dbContext.Movimentacoes_em_Vendas.Add(insertMovimento);
    }
    /// <summary>
    /// Step 00 repair: creates the invoice header for a CF-e that has none. A model for the XML's
    /// model number and series is found or added, with defaults from the lowest-coded model of the
    /// same number; the CF-e number is registered in T010 when missing; cancellation data is
    /// applied when present. The header is saved at once so its generated Codigo can become
    /// data.Id, which later steps use to find it.
    /// </summary>
    private void InsertXml_OnStep00_Table_NotasFiscaisMovimentos(ContextModel dbContext, InconsistentData data, Sat_Root xnf, T009_Nfe_Retornos T009)
    {
      Modelo_Notas_Fiscais modelo = dbContext.Modelo_Notas_Fiscais.FirstOrDefault(c => c.Modelo == xnf.CFe.Sat.Identificacao.Modelo && c.Serie == xnf.CFe.Sat.Identificacao.NumeroSerieSAT);

      if (modelo == null)
      {
        var mod = xnf.CFe.Sat.Identificacao.Modelo;
        var serie = xnf.CFe.Sat.Identificacao.NumeroSerieSAT;
        var pk = GetPkModeloNF(dbContext);
        // Series from 890 to 989 set IsScan for NF-e models and IsNFCeContingencia for NFC-e
        // models.
        bool isSerieEspecial = int.Parse(serie) >= 890 && int.Parse(serie) <= 989;

        // Read without tracking and ordered by code in memory; null when no model of this number
        // exists, in which case the fallback values after ?? apply.
        Modelo_Notas_Fiscais defMod = dbContext.Modelo_Notas_Fiscais.AsNoTracking().AsEnumerable().OrderBy(o => o.Codigo).FirstOrDefault(a => a.Modelo == mod);
        modelo = new Modelo_Notas_Fiscais
        {
          Codigo = pk,
          Descrição = ((mod == Documento.Sat.GetAtt_Modelo()) ? "Sat" : "Desconhecido") + " [ Assistente XML ]",
          Data_Cadastro = DateTime.Now,
          Desativado = false,
          Modelo = mod,
          Serie = serie,
          IsScan = (mod == Documento.Nfe.GetAtt_Modelo() && isSerieEspecial),
          IsNFEletronica = (mod == Documento.Nfe.GetAtt_Modelo()),
          IsNFCe = (mod == Documento.Nfce.GetAtt_Modelo()),
          IsSAT = (mod == Documento.Sat.GetAtt_Modelo()),
          IsNFCeContingencia = (mod == Documento.Nfce.GetAtt_Modelo() && isSerieEspecial),
          SubSerie = string.Empty,
          QtdeCopiasNFe = 1,
          IsImprimirFPGT = false,
          IsImprimirIBPTAX = true,
          IsEmitirViaCancelamento = false,
          IsEnviarViaCancelamento = false,
          TipoPrazoCancelamento = "H",
          Logotipo = defMod?.Logotipo,
          IsRecepcaoSincrona = (defMod?.IsRecepcaoSincrona ?? false),
          PrazoCancelamento = (defMod?.PrazoCancelamento ?? ((mod == Documento.Nfe.GetAtt_Modelo()) ? 2 : 24)),
          IsImprimir80mm = (defMod?.IsImprimir80mm ?? true),
          RejeicoesOffLine = (defMod?.RejeicoesOffLine ?? ((mod == Documento.Nfe.GetAtt_Modelo()) ? string.Empty : "999;")),
          IsShowSeller = (defMod?.IsShowSeller ?? false),

        };

        modelo = dbContext.Modelo_Notas_Fiscais.Add(modelo).Entity;
      }

      int NumeroNF = int.Parse(xnf.CFe.Sat.Identificacao.NumeroCFe);

      // Registers the number under the model unless that model and number pair is already present.
      if (!dbContext.T010_NumerosDeNFEmitidas.Any(a => a.IDModelo == modelo.Codigo && a.T010_ID == NumeroNF))
      {
        dbContext.T010_NumerosDeNFEmitidas.Add(new T010_NumerosDeNFEmitidas
        {
          IDModelo = modelo.Codigo,
          T010_ID = NumeroNF,
          T010_DataHora = DateTime.Now,
          T010_IsInutilizado = false
        });
      }

      //Modelando uma Nota Fiscal Cabeçalho
      NotasFiscais_Movimentos noteHeader = new NotasFiscais_Movimentos
      {
        Codigo_Modelo = modelo.Codigo,
        DadosAdicionais = xnf.CFe.Sat.InfAdicional.infCpl,
        DataHora_Movimento = DateTime.Parse((xnf.CFe.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")) + " " + (xnf.CFe.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"))),
        Finalidade = 1,
        IsAgrupadoPorValorVenda = false,
        IsEntrada = false,
        IsImprimirDataHoraSaida = false,
        IsNFAvulsa = false,
        IsSelecionar = false,
        DataHora_Cancelamento = null,
        IsEstornado = false,
        JustificativaDeCancelamento = string.Empty,
        KM = 0,
        Numero_Nota_Fiscal = NumeroNF,
        Observacao = null,
        Placa = string.Empty,
        S010_ID = "5.656",
        ValorBaseCalculoICMSRetido = 0,
        ValorBaseDeCalculoDoICMS = 0,
        ValorDePauta_TaxaDoICMS = 0,
        ValorDePauta_VU = 0,
        ValorDesconto = xnf.CFe.Sat.Total.ICMSTot.vDesc.ToDecimal(),
        ValorDoICMS = xnf.CFe.Sat.Total.ICMSTot.vICMS.ToDecimal(),
        ValorFrete = 0,
        ValorICMSRetido = 0,
        ValorIPI = 0,
        ValorOutrasDespesasAcessorias = xnf.CFe.Sat.Total.ICMSTot.vOutro.ToDecimal(),
        ValorSeguro = 0,
        ValorTotalDaNota = xnf.CFe.Sat.Total.vCFe.ToDecimal(),
        ValorTotalDosProdutos = xnf.CFe.Sat.Produtos.Sum(a => a.Produto.vProd.ToDecimal()),
        IsDenegada = false,
        IsEmissaoPropria = true,
        CodigoAleatorio = xnf.CFe.Sat.Identificacao.CodigoNf,
      };

      // Recuperar as informações de cancelamento.
      if (xnf.CFeCanc != null)
      {
        // The cancellation time is parsed the same way as the emission time.
        var DataHora_Canceladmento = (xnf.CFeCanc.Sat.Identificacao.DataEmissao.Insert(6, "/").Insert(4, "/")) + " " + (xnf.CFeCanc.Sat.Identificacao.HoraEmissao.Insert(4, ":").Insert(2, ":"));
        var CancelamentoDate = DateTime.Parse(DataHora_Canceladmento);

        noteHeader.IsEstornado = true;
        noteHeader.JustificativaDeCancelamento = "Cancelamento de CFe";
        noteHeader.DataHora_Cancelamento = CancelamentoDate;
      }

      // The header's product total is the sum of the items' vProd, the figure step 04 later
      // compares with the movements' sale values.
      dbContext.NotasFiscais_Movimentos.Add(noteHeader);

      // Linking the return row here gives later steps a header through
      // T009.NotasFiscais_Movimentos.
      T009.NotasFiscais_Movimentos = noteHeader;

      // Commita para ter o noteheader.Codigo
      dbContext.SaveChanges();

      //Atualizar o ID após a confirmação do sucesso do commit
      data.Id = noteHeader.Codigo;
    }
    /// <summary>
    /// Step 01 repair: when the header has no customer and the recipient has a document, creates a
    /// customer with CNPJ preferred over CPF and the company's CEP and UF, saves it to obtain its
    /// Codigo and links it to the header.
    /// </summary>
    private void InsertXml_OnStep01_Table_NotasFiscaisClientes(ContextModel dbContext, InconsistentData data, Sat_Root xnf, T009_Nfe_Retornos T009)
    {
      try
      {
        //Verificar se nota fiscal tem um cliente associado, caso não tenha, criar um novo cliente.
        Sat_E customerSat = xnf.CFe.Sat.Destinatario;
        string szCnpfCnpj = customerSat?.CNPJ ?? customerSat?.CPF; // usado pelo SAT

        szCnpfCnpj = szCnpfCnpj.ToCPFCNPJ();

        if (!T009.NotasFiscais_Movimentos.Codigo_Cliente.HasValue && !string.IsNullOrEmpty(szCnpfCnpj))
        {
          NotasFiscais_Clientes insertCliente = new NotasFiscais_Clientes
          {
            CPF_CNPJ = szCnpfCnpj,
            RazaoSocial = customerSat.Nome ?? string.Empty,
            CEP = GetEmpresa.CEP,
            UF = GetEmpresa.UF,
            IsContribuinteICMS = false
          };

          dbContext.NotasFiscais_Clientes.Add(insertCliente);
          dbContext.SaveChanges();

          if (T009.NotasFiscais_Movimentos != null)
          {
            if (!T009.NotasFiscais_Movimentos.Codigo_Cliente.HasValue)
            {
              T009.NotasFiscais_Movimentos.Codigo_Cliente = insertCliente.Codigo;
            }
          }

          dbContext.SaveChanges();
        }
      }
      catch (Exception)
      {
        throw;
      }
    }
    /// <summary>
    /// Step 02 repair: gives a header without items one item row pointing to a new sale code. The
    /// Codigos_de_Vendas row is saved first so its generated Codigo exists; a header that already
    /// has items is left alone.
    /// </summary>
    private void InsertXml_OnStep02_Table_NotasFiscaisItens(ContextModel dbContext, InconsistentData data, Sat_Root xnf)
    {
      if (dbContext.NotasFiscais_Itens.Any(i => i.Codigo_NF.Equals(data.Id)))
      {
        return;
      }

      //Gerar o codigo das vendas
      Codigos_de_Vendas notCodVenda = new Codigos_de_Vendas();
      dbContext.Codigos_de_Vendas.Add(notCodVenda);
      dbContext.SaveChanges();

      //Realizar o vinculo do cabeçalho com os produtos
      dbContext.NotasFiscais_Itens.Add(new NotasFiscais_Itens
      {
        Codigo_NF = data.Id,
        Codigo_Venda = notCodVenda.Codigo
      });
      dbContext.SaveChanges();
    }
    /// <summary>
    /// Step 03 repair: adds one movement per CF-e item under the header's first sale code, dated
    /// with the import date. Without an item row nothing is added and step 04 is flagged instead.
    /// </summary>
    private void InsertXml_OnStep03_Table_MovimentacaoEmVendas(ContextModel dbContext, InconsistentData data, Sat_Root xnf, Impressoras_Fiscais ecf, ObservableCollection<OrphanProduct> orphanProducts)
    {
      NotasFiscais_Itens nf = dbContext.NotasFiscais_Itens.FirstOrDefault(i => i.Codigo_NF.Equals(data.Id));

      if (nf != null) //Só deve acontecer se realmente um produto tenha sido perdido.
      {
        foreach (Sat_H item in xnf.CFe.Sat.Produtos)
        {
          InsertXml_AddMovVendas(dbContext, item, xnf.CFe.Sat.Destinatario, xnf.CFe.Sat.Pagto.MP, ecf, nf.Codigo_Venda, data.Date, int.Parse(xnf.CFe.Sat.Identificacao.NumeroCFe), xnf.CFe.Sat.Emitente.CNPJ.ToCPFCNPJ(), orphanProducts);
        }

        dbContext.SaveChanges();
      }
      else
      {
        data.FailedOnStep04 = true;
      }
    }
    /// <summary>
    /// Step 04 repair: adds movements for CF-e items missing from the header's sales. A product is
    /// found by the item code or through the orphan list's IdTS, and the method throws when neither
    /// works. A movement is added when the product has none, or when no movement has the exact
    /// quantity and the summed quantities differ: XML quantity 3 with rows 1 and 2 adds nothing,
    /// rows 1 and 1 add one.
    /// </summary>
    private void InsertXml_OnStep04_Table_MovimentacaoEmVendas(ContextModel dbContext, InconsistentData data, Sat_Root xnf, Impressoras_Fiscais ecf, ObservableCollection<OrphanProduct> orphanProducts)
    {
      foreach (Sat_H item in xnf.CFe.Sat.Produtos)
      {
        // The query is deferred, so each use below runs it again against the database.
        var mov = from m in dbContext.Movimentacoes_em_Vendas
                  join i in dbContext.NotasFiscais_Itens on m.IdVenda equals i.Codigo_Venda
                  where i.Codigo_NF.Equals(data.Id)
                  select m;

        Produtos produto = dbContext.Produtos.FirstOrDefault(p => p.Codigo.Equals(item.Produto.cProd));

        if (produto == null)
        {
          if (orphanProducts.Any())
          {
            var tsProduct = orphanProducts.FirstOrDefault(o => o.Id.Equals(item.Produto.cProd));
            if (tsProduct == null)
            {
              throw new InvalidOperationException($"O produto com código {item.Produto.cProd} não pode ser encontrado!");
            }

            produto = dbContext.Produtos.FirstOrDefault(p => p.Codigo.Equals(tsProduct.IdTS));
          }
          else
          {
            throw new InvalidOperationException($"O produto com código {item.Produto.cProd} não pode ser encontrado!");
          }

          if (produto == null)
          {
            throw new InvalidOperationException($"O produto com código {item.Produto.cProd} não pode ser encontrado!");
          }
        }

        if (!mov.Any(n => n.IDProduto.Equals(produto.Codigo)))
        {
          // New movements go under the sale code of the header's first existing movement.
          InsertXml_AddMovVendas(dbContext, item, xnf.CFe.Sat.Destinatario, xnf.CFe.Sat.Pagto.MP, ecf, mov.FirstOrDefault().IdVenda.Value, data.Date, int.Parse(xnf.CFe.Sat.Identificacao.NumeroCFe), xnf.CFe.Sat.Emitente.CNPJ.ToCPFCNPJ(), orphanProducts);
        }
        else
        {
          var qtdeProduto = item.Produto.qCom.ToDouble();

          if (!mov.Any(p => p.IDProduto.Equals(produto.Codigo) && p.Qtde.Value.Equals(qtdeProduto)))
          {
            if (!mov.Where(p => p.IDProduto.Equals(produto.Codigo)).Sum(n => n.Qtde).Equals(item.Produto.qCom.ToDouble()))
            {
              InsertXml_AddMovVendas(dbContext, item, xnf.CFe.Sat.Destinatario, xnf.CFe.Sat.Pagto.MP, ecf, mov.FirstOrDefault().IdVenda.Value, data.Date, int.Parse(xnf.CFe.Sat.Identificacao.NumeroCFe), xnf.CFe.Sat.Emitente.CNPJ.ToCPFCNPJ(), orphanProducts);
            }
          }
        }
      }

      dbContext.SaveChanges();
    }
    /// <summary>
    /// Step 05 repair: adds a T011 payment row per CF-e payment under the header's sale code. Each
    /// percentage is its share of the payments total, so 30 of 120 gives 25, and a zero total gives
    /// 0. Without an item row step 05 stays flagged.
    /// </summary>
    private void InsertXml_OnStep06_Table_T011(ContextModel dbContext, InconsistentData data, Sat_Root xnf, Impressoras_Fiscais ecf)
    {
      NotasFiscais_Itens nf = dbContext.NotasFiscais_Itens.FirstOrDefault(i => i.Codigo_NF.Equals(data.Id));

      if (nf != null)
      {
        int iCount = 0;
        decimal totalPagamentos = xnf.CFe.Sat.Pagto.MP.Sum(d => d.vMP.ToDecimal());

        foreach (Sat_WA02 pg in xnf.CFe.Sat.Pagto.MP)
        {
          iCount++;

          T011_ImagemDosMeiosDePagtoUtilizados insertT011 = new T011_ImagemDosMeiosDePagtoUtilizados
          {
            IDECF = ecf.Codigo,
            IDVenda = nf.Codigo_Venda,
            T011_Valor = pg.vMP.ToDecimal(),
            T011_IsEstornado = false,
            T011_Percentual = totalPagamentos == 0 ? 0 : (double)(pg.vMP.ToDecimal() / totalPagamentos * 100),
            T011_DataHoraMovimento = data.Date,
            T011_CCF = null,
            T011_COO = null,
            T011_GNF = null,
            T011_FormaDePagto = string.Empty,
            T011_Historico = "ASSISTENTE XML",
          };

          // Card payments are labeled Cartão with the administrator code as history; others get a
          // label by cMP, with Dinheiro for any code not listed.
          if (pg.cAdmC != null)
          {
            insertT011.T011_FormaDePagto = "Cartão";
            insertT011.T011_Historico = pg.cAdmC;
          }
          else
          {
            switch (pg.cMP)
            {
              case ("02"): { insertT011.T011_FormaDePagto = ("Cheque a Vista"); break; }
              case ("05"): { insertT011.T011_FormaDePagto = ("Crédito em Haver"); break; }
              case ("99"): { insertT011.T011_FormaDePagto = ("Requisição"); break; }
              default: { insertT011.T011_FormaDePagto = ("Dinheiro"); break; }
            }
          }

          dbContext.T011_ImagemDosMeiosDePagtoUtilizados.Add(insertT011);
        }

        dbContext.SaveChanges();
      }
      else
      {
        data.FailedOnStep05 = true;
      }
    }
    /// <summary>
    /// Step 06 repair for a duplicated access key: takes a new number from f_T010_Insert for the
    /// header's model, writes it to the header, its movements and its receivables, queues a new
    /// Autorizacao request and removes the return row. The caller saves these changes; without a
    /// return row for data.Id step 06 stays flagged.
    /// </summary>
    private void InsertXml_OnStep07_AcessKeyDuplicate(ContextModel dbContext, InconsistentData data)
    {
      T009_Nfe_Retornos t009 = dbContext.T009_Nfe_Retornos.FirstOrDefault(i => i.T009_IDNF == data.Id);

      if (t009 != null)
      {
        NotasFiscais_Movimentos nf = dbContext.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t009.T009_IDNF);
        int t010_NumeroNf = dbContext.f_T010_Insert(nf.Codigo_Modelo);

        List<int> IdsVendas = dbContext.NotasFiscais_Itens.Where(a => a.Codigo_NF == t009.T009_IDNF).Select(a => a.Codigo_Venda).ToList();

        dbContext.NotasFiscais_Movimentos.Where(a => a.Codigo == t009.T009_IDNF).ToList().ForEach(a => { a.Numero_Nota_Fiscal = t010_NumeroNf; });
        dbContext.Movimentacoes_em_Vendas.Where(a => IdsVendas.Contains(a.IdVenda.Value)).ToList().ForEach(a => { a.Numero_NF = t010_NumeroNf; });
        dbContext.Contas_a_Receber.Where(a => IdsVendas.Contains(a.Código_Venda.Value)).ToList().ForEach(a => { a.Número_NF = t010_NumeroNf; });

        // The new request starts at one try and counts as offline contingency only for model 65.
        dbContext.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
        {
          T008_IDNF = t009.T009_IDNF,
          T008_Estacao = t009.T009_Estacao,
          T008_UsuarioSO = t009.T009_UsuarioSO,
          T008_Modelo = t009.T009_Modelo,
          T008_DataHora = DateTime.Now,
          T008_NumeroTentativas = 1,
          T008_Tipo = (int)enum_BeltaDex_T008.Autorizacao,// Autorização!
          T008_MensagemErro = "Correção pelo Tools da Aplicação [TSNS]!",
          T008_XML = null,
          T008_ChaveAcesso = null,
          T008_IsPrintDANFE = false,
          T008_IsContingenciaOffLine = t009.T009_Modelo == "65",
          T008_Danfe = null,
          T008_CCe = null,
          T008_Destinatarios = string.Empty,
        });

        dbContext.T009_Nfe_Retornos.Remove(t009);
      }
      else
      {
        data.FailedOnStep06 = true;
      }
    }

    #endregion

    #region Impressão da DANFE
    /// <summary>
    /// Queues printing and email for a processed request through its own context, returning at once
    /// when there are no copies, no email and nothing to store. A PDF is rendered for Autorizacao,
    /// Cancelamento and ImprimirDanfe_Input, and for Reimpressao or ImpressaoPrintClient when the
    /// station has no ESC/POS setup. Errors are logged and rethrown except for Autorizacao and
    /// Cancelamento, whose results are already committed when Print runs.
    /// </summary>
    protected void Print(T008_Nfe_Solicitacoes t008, short copias, string email, bool saveindb = false, bool IsInput = false)
    {
      try
      {
        using (var context = GetContextModel())
        {
          byte[] append = { };

          if (copias <= 0 && string.IsNullOrEmpty(email) && !saveindb)
          {
            return;
          }

          T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(t => t.T009_IDNF == t008.T008_IDNF);

          if (t009 == null)
          {
            throw new Exception("Nota fiscal nº " + t008.T008_IDNF + " não encontrada.");
          }

          // Printer setups for this station and OS user decide between the ESC/POS path and the
          // PDF path.
          var prtSetups = context.S065_PrintClientSetup.Where(p => p.S065_Estacao == t008.T008_Estacao && p.S065_UsuarioSO == t008.T008_UsuarioSO).ToList();

          bool bCupom = false;

          if (new List<int>() { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento, (int)enum_BeltaDex_T008.ImprimirDanfe_Input }.Contains(t008.T008_Tipo))
          {
            bCupom = true;
          }
          else if (new List<int>() { (int)enum_BeltaDex_T008.Reimpressao, (int)enum_BeltaDex_T008.ImpressaoPrintClient }.Contains(t008.T008_Tipo))
          {
            if (!prtSetups.Any(a => a.S065_IsEscPos ?? false))
            {
              bCupom = true;
            }
          }

          if (bCupom)
          {
            append = Print_Pdf(t008, context, t009.Get_T009_XML_Str(), IsInput, true);
          }

          // With saveindb the PDF is stored on the return row, or null when none was rendered.
          if (saveindb)
          {
            t009.T009_Danfe = append.Length > 0 ? append : null;
          }

          // Any positive count queues one request; the two test types queue an ImppressaoTesteEsc
          // request.
          if (copias > 0)
          {
            switch (t008.T008_Tipo)
            {
              case ((int)enum_BeltaDex_T008.ImprimirCfeTest):
              case ((int)enum_BeltaDex_T008.ImppressaoTesteEsc):
                {
                  context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                  {
                    T008_ChaveAcesso = t008.T008_ChaveAcesso,
                    T008_DataHora = t008.T008_DataHora,
                    T008_Estacao = t008.T008_Estacao,
                    T008_UsuarioSO = t008.T008_UsuarioSO,
                    T008_IDNF = t008.T008_IDNF,
                    T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                    T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                    T008_Modelo = t008.T008_Modelo,
                    T008_NumeroTentativas = 0,
                    T008_Tipo = (int)enum_BeltaDex_T008.ImppressaoTesteEsc,
                  });
                  break;
                }
              default:
                {
                  if (prtSetups.Any(a => a.S065_IsEscPos ?? false))
                  {
                    // With an ESC/POS setup, model 59 goes to the ESC/POS queue only when a setup
                    // is marked 80 mm, other models whenever ESC/POS is set; otherwise the PDF is
                    // queued as an ImpressaoPrintClient request.
                    if ((t008.T008_Modelo == "59" ? (prtSetups.Any(a => a.S065_NFe_Is80mm ?? false)) : true))
                    {
                      context.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais
                      {
                        T039_DataHora = t008.T008_DataHora,
                        T039_Estacao = t008.T008_Estacao,
                        T039_UsuarioSO = t008.T008_UsuarioSO,
                        T039_Tipo = (int)enum_BeltaDex_T039.SolicitarComandoEscPos,
                        T039_EscPos_IDRef = t008.T008_IDNF.ToString(),
                        T039_EscPos_Tipo = ((int)enum_BeltaDex_T039_EscPos_Tipo.NFE).ToString(),
                      });

                      break;
                    }
                  }

                  context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                  {
                    T008_ChaveAcesso = t008.T008_ChaveAcesso,
                    T008_DataHora = t008.T008_DataHora,
                    T008_Estacao = t008.T008_Estacao,
                    T008_UsuarioSO = t008.T008_UsuarioSO,
                    T008_IDNF = t008.T008_IDNF,
                    T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                    T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                    T008_Modelo = t008.T008_Modelo,
                    T008_NumeroTentativas = 0,
                    T008_Tipo = (int)enum_BeltaDex_T008.ImpressaoPrintClient,
                    T008_Danfe = append.Length > 0 ? append : null,
                  });

                  break;
                }
            }
          }

          if (!string.IsNullOrEmpty(email))
          {
            // An email request already queued for this invoice and station is not repeated; a new
            // one carries a freshly rendered PDF, the recipients and the XML.
            var exist = context.T008_Nfe_Solicitacoes.Any(s => s.T008_IDNF.Equals(t008.T008_IDNF) && s.T008_Tipo.Equals((int)enum_BeltaDex_T008.EnvioEmailPrintClient) && s.T008_Estacao.Equals(t008.T008_Estacao));

            if (!exist)
            {
              append = Print_Pdf(t008, context, t009.Get_T009_XML_Str(), IsInput, true);
              context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
              {
                T008_ChaveAcesso = t008.T008_ChaveAcesso,
                T008_DataHora = t008.T008_DataHora,
                T008_Estacao = t008.T008_Estacao,
                T008_UsuarioSO = t008.T008_UsuarioSO,
                T008_IDNF = t008.T008_IDNF,
                T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                T008_Modelo = t008.T008_Modelo,
                T008_NumeroTentativas = 0,
                T008_Tipo = (int)enum_BeltaDex_T008.EnvioEmailPrintClient,
                T008_Danfe = append.Length > 0 ? append : null,
                T008_Destinatarios = email,
                T008_XML = t009.Get_T009_XML_Str(),
              });
            }
          }

          context.SaveChanges();
        }
      }
      catch (Exception ex)
      {
        BaseController.EventLog_Write_DFe(ex.FullMessage(false), NameThread, enum_Notification.Erro);

        // The new exception keeps the original message and the original's inner exception.
        if (!new List<int>() { (int)enum_BeltaDex_T008.Autorizacao, (int)enum_BeltaDex_T008.Cancelamento }.Contains(t008.T008_Tipo))
        {
          throw new Exception(ex.Message, ex.InnerException);
        }
      }
    }
    /// <summary>
    /// Renders the document as PDF bytes: the view model is built from the XML for 80 mm or 58 mm
    /// rolls, filled from the database unless IsInput, given the model's logo when one exists, then
    /// generated and saved to a memory stream whose bytes are returned.
    /// </summary>
    protected byte[] Print_Pdf(T008_Nfe_Solicitacoes t008, ContextModel context, string Xml, bool IsInput, bool Is80mmA4)
    {
      var vm = DanfeViewModelCreator.CriarDeStringXml(Xml, (Is80mmA4 ? Orientacao.Bobina80mm : Orientacao.Bobina58mm), true);

      if (!IsInput)
      {
        Print_Pdf_LoadDataBase(t008, context, vm, vm.Vm_Sat);
      }

      using (Danfe danfe = new Danfe(vm))
      {
        var idFilter = t008.T008_IDNF;
        var result = context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == idFilter);
        // The header is looked up by invoice id to reach its model's logo.
        if (!IsInput && result.Modelo_Notas_Fiscais.Logotipo != null)
        {
          vm.LogoMarca = new MemoryStream(result.Modelo_Notas_Fiscais.Logotipo);
        }

        using (var msPdf = new MemoryStream())
        {
          danfe.Gerar();
          danfe.Salvar(msPdf);
          msPdf.Position = 0;

          return msPdf.ToArray();
        }
      }
    }
    #endregion
  }
}
