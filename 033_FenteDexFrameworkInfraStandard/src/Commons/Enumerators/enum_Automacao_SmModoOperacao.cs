namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModoOperacao {
        /// <summary>
        /// AutorizaBomba is zero, the value an unset field of this type holds.
        /// </summary>
        AutorizaBomba = 0,
        BloquearBomba = 1,
        LiberarBomba = 2,
        PararAbastecimento = 3
    }
}
