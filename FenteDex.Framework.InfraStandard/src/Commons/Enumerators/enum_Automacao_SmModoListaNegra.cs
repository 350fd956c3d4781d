namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModoListaNegra {
        /// <summary>
        /// Values are explicit, so reordering members leaves their numbers unchanged.
        /// </summary>
        RemoveCartao = 0,
        PoeCartao = 1,
        ApagaTudo = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the protocols send C, B and L for ApagaTudo, PoeCartao and RemoveCartao.
        BICO = PoeCartao,
        Bomba = PoeCartao,
        CARTAO = ApagaTudo,
        Cartoes = ApagaTudo,
        LIVRE = RemoveCartao,
        SistemaAmbos = RemoveCartao,
    }
}
