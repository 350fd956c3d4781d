/*
 * Enumerations for the automation module, covering device model, automation type, communication
 * link, operation mode and list actions. Members have explicit integer values. Where a Description
 * attribute from System.ComponentModel is present, it supplies display text that can be read by
 * reflection.
 */
using System.ComponentModel;

namespace FenteDex.SuperManager.Automacao
{
    /// <summary>
    /// Values run from 0 to 11. Each model that has an IDENTIFID variant is followed directly by
    /// it, so CBC is 0 and CBC_IdentFID is 1, and HORUSTECH is 6 and HORUSTECH_IdentFID is 7.
    /// </summary>
    public enum enum_Automacao_SmModelo
    {
        [Description("COMPANY - CBC")]
        CBC = 0,
        [Description("COMPANY - CBC (IDENTIFID)")]
        CBC_IdentFID = 1,
        [Description("GILBARCO")]
        GILBARCO = 2,
        [Description("IONICS")]
        IONICS = 3,
        [Description("VWTECH")]
        VWTECH = 4,
        [Description("CESNA")]
        CESNA = 5,
        [Description("COMPANY - HORUSTECH")]
        HORUSTECH = 6,
        [Description("COMPANY - HORUSTECH (IDENTIFID)")]
        HORUSTECH_IdentFID = 7,
        [Description("WAYNE - FUSION")]
        FUSION = 8,
        [Description("WAYNE - FUSION (IDENTIFID)")]
        FUSION_IdentiFID = 9,
        [Description("LV - HIRO")]
        HIRO = 10,
        [Description("LV - HIRO (IDENTIFID)")]
        HIRO_IdentFID = 11,

    }

    public enum enum_Automacao_Tipo
    {
        SuperManager = 0,
        TankMonitor = 1,
        PlacarEletronico = 2,
        Twc = 3
    }

    public enum enum_Automacao_Comunicacao
    {
        [Description("Serial")]
        SERIAL = 0,
        [Description("Ethernet")]
        ETHERNET = 1,

    }

    public enum enum_Automacao_SmModoOperacao
    {
        AutorizaBomba = 0,
        BloquearBomba = 1,
        LiberarBomba = 2,
        PararAbastecimento = 3,
    }

    public enum enum_Automacao_SmModoListaNegra
    {
        RemoveCartao = 0,
        PoeCartao = 1,
        ApagaTudo = 2,
    }
}
