namespace FenteDex.Framework.Automacao;

using FenteDex.Framework.InfraStandard.Commons.Extensions;

/// <summary>
/// Shared tuning constants for automation steps.
/// </summary>
public static class ConstAutomation
{
    /// <summary>
    /// Quantidade de tentativas de busca do preco
    /// </summary>
    public const int iTryLoop = 3;
}
