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
        Message = 9
    }
}
