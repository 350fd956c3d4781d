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
        // the protocols send A, B, L and S for AutorizaBomba, BloquearBomba, LiberarBomba and
        // PararAbastecimento.
        LiberaBomba = LiberarBomba,
        DesligaBomba = BloquearBomba,
        LIBERADO = LiberarBomba,
        ModoA = AutorizaBomba,
        ModoB = BloquearBomba,
        ModoL = LiberarBomba,
        ModoS = PararAbastecimento,
        NORMAL = AutorizaBomba,
        PRESET = BloquearBomba,
        STOP = PararAbastecimento,
    }
}
