namespace FenteDex.Framework.Automacao;

/// <summary>
/// Objeto contendo dados que devem ser salvos na tabela Op_Abastecimentos
/// </summary>
public struct Dados_Abastecimento
{
    /// <summary>
    /// Ex: PP0080223FP94
    /// </summary>
    public string IdentificacaoAutomacao;

    /// <summary>
    /// Registro da BD
    /// </summary>
    public string Registro;

    /// <summary>
    /// Fator de integridade
    /// </summary>
    public bool Integridade;

    /// <summary>
    /// Indica se houve erros de comunicação com a BD
    /// </summary>
    public bool Checksum;

    /// <summary>
    /// Encerrante final do abastecimento
    /// </summary>
    public string Encerrante;

    /// <summary>
    /// Encerrante inicial do abastecimento
    /// </summary>
    public string EncerranteInicial;

    /// <summary>
    /// Total em dinheiro do abastecimento
    /// </summary>
    public string TotalDinheiro;

    /// <summary>
    /// Total de litros abastecidos
    /// </summary>
    public string TotalLitros;

    /// <summary>
    /// Preço do litro
    /// </summary>
    public string PU;

    /// <summary>
    /// Tempo decorrido do abastecimento
    /// </summary>
    public string Tempo;

    /// <summary>
    /// Date and time are kept as strings in the format the controller sent.
    /// </summary>
    public string Data;
    public string Hora;

    /// <summary>
    /// Status do abastecimento, 1 para Em execução e 2 para finalizado
    /// </summary>
    public string StCheck;

    /// <summary>
    /// Status original da automação indicando finalização, cancelamento ou em execução
    /// </summary>
    public string StOriginal;

    /// <summary>
    /// Bico que está realizando ou realizou o abastecimento
    /// </summary>
    public string IDBico;
    /// <summary>
    /// Two identification IDs tied to the fueling, kept as sent.
    /// </summary>
    public string IDIdentFID_1;
    public string IDIdentFID_2;

    /// <summary>
    /// Codigo da virgula ex: 3323 >> 33,23
    /// </summary>
    public string CodigoVirgula;
}
