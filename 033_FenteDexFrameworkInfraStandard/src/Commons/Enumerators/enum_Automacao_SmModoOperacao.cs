namespace FenteDex.Framework.InfraStandard.Commons.Enumerators {
    public enum enum_Automacao_SmModoOperacao {
        /// <summary>
        /// AutorizaBomba is zero, the value an unset field of this type holds.
        /// </summary>
        AutorizaBomba = 0,
        BloquearBomba = 1,
        LiberarBomba = 2,
        PararAbastecimento = 3,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        LiberaBomba = LiberarBomba,
        DesligaBomba = BloquearBomba,
        LIBERADO = 4,
        ModoA = 5,
        ModoB = 6,
        ModoL = 7,
        ModoS = 8,
        NORMAL = 9,
        PRESET = 10,
        STOP = 11,
    }
}
