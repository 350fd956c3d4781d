namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Only 0, 3 and 4 are named; 1 and 2 have no member.
    /// </summary>
    public enum CteEntidades
    {
        Remetente = 0,
        Destinatario = 3,
        Outros = 4
    }
    //Normal - utilizada para emissão normal;
    //Complementar - utilizada para complementação de valores de um CTe de Saída anteriormente emitido;
    //Anulação - utilizada para cancelamento de CTe já emitido e relacionado no grupo de informações de Documentos de Referência. Para o CTe de Saída, anulação de valores relativos ao frete. 
    //Substituição - emitido em substituição a um CTe Normal anteriormente emitido.
    public enum CteFinalidade
    {
        /// <summary>
        /// No explicit values, so Normal is 0 through Substituicao 3, in declaration order.
        /// </summary>
        Normal,
        Complementar,
        Anulacao,
        Substituicao
    }
    public enum CTeTipoPeriodo
    {
        SemDefinicao = 0,
        Na = 1,
        Ate = 2,
        Apartir = 3,
        NoPeriodo = 4,
    }
    /// <summary>
    /// Shares codes 1 to 4 with CteModal, which adds Dutoviario 5 and Multimodal 6.
    /// </summary>
    public enum MdfeModal
    {
        Rodoviario = 1,
        Aereo = 2,
        Aquaviario = 3,
        Ferroviario = 4,
    }
    public enum MdfeTipoPassagem
    {
        Carregamento = 0,
        Seguro = 1,
        Descarregamentos = 2,
    }
    public enum CteModal
    {
        Rodoviario = 1,
        Aereo = 2,
        Aquaviario = 3,
        Ferroviario = 4,
        Dutoviario = 5,
        Multimodal = 6,
    }
    public enum CteIndicadorTomador
    {
        Nenhum = 0,
        ContribuinteIcms_CTe = 1,
        ContribuinteIcms_NFe = 2,
        NaoContribuinte = 3
    }

    /// <summary>
    /// Implicit values from 0 in declaration order; reordering changes them.
    /// </summary>
    public enum Modal_Rodoviario
    {
        Ciot,
        ValePedagio,
        Contratante,
        Veiculo,
    }
    public enum Modal_Rodoviario_Veiculo
    {
        Tracao = 1,
        Reboque = 2
    }
    public enum Modal_Aquaviario
    {
        TerminalCarregamento,
        TerminalDescarregamento,
        UnidadeCarga,
        UnidadeTransporte,
        ComboioEmbarcacao,
    }
}
