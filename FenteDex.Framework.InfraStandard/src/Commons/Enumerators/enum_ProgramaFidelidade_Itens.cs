namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Kind of a loyalty-program item: fuel from a pump nozzle or a product line.
    /// </summary>
    public enum enum_ProgramFidelidadeTipoItem
    {
        Produto = 0,
        Combustivel = 1
    }

    /// <summary>
    /// Which pump totalizer (encerrante) reading an item carries.
    /// </summary>
    public enum enum_ProgramaFidelidade_ItensTipoEncerrante
    {
        Nenhum = 0,
        Volume = 1,
        Valor = 2
    }

    /// <summary>
    /// How a fuelling item was measured.
    /// </summary>
    public enum enum_Abastecimento_ItemTipoMedicao
    {
        Nenhum = 0,
        Litros = 1,
        Valor = 2
    }
}
