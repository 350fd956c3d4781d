using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Services.SuperManager.Communication;

/// <summary>
/// Holds a terminal's current menu, its input and output entries, and the pre-sale linked to it.
/// </summary>
public class Terminais
{
    public string IdTerminal { get; set; }

    public string IdMenu { get; set; }

    public List<InPut_And_OutPut> Values { get; set; }

    public T038_PreVenda objVenda { get; set; }
}

/// <summary>
/// One menu exchange with a terminal: what was sent, what the customer chose, and the reply to
/// show.
/// </summary>
public class InPut_And_OutPut
{
    public int Id { get; set; }

    public int IdAnsher { get; set; }

    public int IdIndex { get; set; }

    /// <summary>
    /// Opção Selecionada pelo o cliente
    /// </summary>
    public string ValueReceived { get; set; }

    /// <summary>
    /// Opção Solicitada no menu.
    /// </summary>
    public string ValueSend { get; set; }

    /// <summary>
    /// OPção de retorno para o Terminal de Menu
    /// </summary>
    public string ValueFilter { get; set; }

    public string Terminal_DisplayMsg { get; set; }

    public string Terminal_TypeCmd { get; set; }

    public T038_PreVenda objVenda { get; set; }

    /// <summary>
    /// Starts false and marks the exchange as complete.
    /// </summary>
    public bool isFinish { get; set; } = false;
}
