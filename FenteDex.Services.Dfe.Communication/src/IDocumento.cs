using FenteDex.Framework.DFe;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.Dfe.Communication
{
  /// <summary>
  /// Dados principais para geração de arquivos para transmissão.
  /// </summary>
  public interface IDocumento
  {
    /// <summary>
    /// The same event type and parameters choose between building a new XML and updating an
    /// existing one.
    /// </summary>
    string MakeXml(TipoEvento eTipo, ParametersMakeXml parameters);
    string UpdateXml(TipoEvento eTipo, ParametersMakeXml parameters);
    Documento Doc { get; }
  }
}
