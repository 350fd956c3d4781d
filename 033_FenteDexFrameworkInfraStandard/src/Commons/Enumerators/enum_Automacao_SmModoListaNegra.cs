namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModoListaNegra {
        /// <summary>
        /// Values are explicit, so reordering members leaves their numbers unchanged.
        /// </summary>
        RemoveCartao = 0,
        PoeCartao = 1,
        ApagaTudo = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        BICO = 3,
        Bomba = 4,
        CARTAO = 5,
        Cartoes = 6,
        LIVRE = 7,
        SistemaAmbos = 8,
    }
}
