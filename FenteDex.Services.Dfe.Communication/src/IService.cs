/*
 * Declares the request kinds handled by the communication layer, the contract its implementations
 * follow, and the codes for CSC operations.
 */
using System.Collections.ObjectModel;
using FenteDex.Framework.DFe;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.Dfe.Communication
{
  public enum TipoEvento
  {
    Envio, // Emissao
    Envio_ConsultaRecibo,
    Cancelamento,
    Eventos,
    Inutilizacao,
    Download,
    ConsultaCadastro,
    ConsultaDestinadas,
    ConsultaStatusSefaz,
    ConsultaCsc,
    ConsultaSitDFe,
    /// <summary>
    /// These two members are the only ones with explicit values; the first eleven count 0 to 10.
    /// Casting an int maps only those exact numbers, so 11 is not Carta_Correcao_Eletronica.
    /// </summary>
    Carta_Correcao_Eletronica = 110110,
    Manifestacao_Ciencia = 210210
  }

  public interface IService
  {
    void Autorizacao(ContextModel context, T008_Nfe_Solicitacoes t008);
    void Eventos(ContextModel context, T008_Nfe_Solicitacoes t008);
    void Outros(ContextModel context);
    string Download(ContextModel context, T008_Nfe_Solicitacoes t008);
    void AssistenteXml_InsertXml(ContextModel context, T009_Nfe_Retornos t009, InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults);
    void AssistenteXml_ValidateMovimento(ContextModel dbContext, T009_Nfe_Retornos T009, ObservableCollection<InconsistentData> tempFaults, InconsistentData fault = null);
  }

  public enum TipoOperacaoCSC
  {
    /// <summary>
    /// Numbering starts at 1, so New is 2 and Revog 3, and a default zero value matches no member.
    /// </summary>
    Query = 1,
    New,
    Revog
  }
}
