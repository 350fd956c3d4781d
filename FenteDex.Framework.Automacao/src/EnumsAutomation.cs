namespace FenteDex.Framework.Automacao;

/// <summary>
/// Model groups hold enum_Automacao_SmModelo values cast to int. A model can belong to several
/// groups, for example 1 is in Twc, Price, Company and Identifid.
/// </summary>
public static class EnumsAutomation
{
    /// <summary>
    /// Automações que identificam cliente no pool
    /// </summary>
    public static int[] AutomacaoProdutoTwc
    {
        // Each getter returns a new array, so callers can change it without side effects, but each
        // call allocates.
        get { return new int[] { 1, 7}; }
    }

    public static int[] AutomacaoPrice
    {
        get { return new int[] { 0, 1, 8, 9 }; }
    }
    public static int[] AutomacaoVwTech
    {
        get { return new int[] { 4 }; }
    }

    public static int[] AutomacaoFusion
    {
        get { return new int[] { 8, 9 }; }
    }

    /// <summary>
    /// Autmacoes B6012 e C5000 que usam a mesma logica
    /// </summary>
    public static int[] AutomacaoCompany
    {
        get { return new int[] { 6, 7, 0, 1 }; }
    }

    public static int[] AutomacaoHorustech
    {
        get { return new int[] { 6, 7 }; }
    }

    public static int[] AutomacaoHiro
    {
        // Hiro models use the binary protocol and 115200 baud in CommonsBase.
        get { return new int[] { 10, 11 }; }
    }

    public static int[] AutomacoesIdentifid
    {
        get { return new int[] { 1, 7, 9, 11 }; }
    }
}
