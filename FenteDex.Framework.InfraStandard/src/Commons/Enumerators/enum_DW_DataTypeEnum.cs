namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// None is 0 and is the default. The other values are ordinals and must stay stable if stored.
    /// </summary>
    public enum enum_DW_DataTypeEnum
    {
        None = 0,
        Alphanumeric = 1,
        Numeric = 2,
        Currency = 3,
        Information = 4,
        Confirmation = 5,
        Await = 6,
        Menu = 7,
        QrCode = 8,
        Message = 9,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Input_Confirma = Confirmation,
        Input_Menu = Menu,
        Input_Numeric = Numeric,
        Input_QrCode = QrCode,
        Input_String = Alphanumeric,
        Input_Wait = Await,
        KeyboardType = Alphanumeric,
        ListMessage = Menu,
        MoneyType = Currency,
        QuestionMessage = Confirmation,
        TextMessage = Message,
        VoidType = None,
        Input_WaitReadBuffer = 10,
        ProtectedKeyboardType = 11,
        QuestionMessageOrganized = 12,
        TranscationType = 13,
    }
}
