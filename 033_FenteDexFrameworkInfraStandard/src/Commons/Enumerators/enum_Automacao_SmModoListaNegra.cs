namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModoListaNegra {
        /// <summary>
        /// Values are explicit, so reordering members leaves their numbers unchanged.
        /// </summary>
        RemoveCartao = 0,
        PoeCartao = 1,
        ApagaTudo = 2
    }
}
