/*
 * Two states for showing or hiding the Android soft keyboard.
 */
namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Android_Keyboard
    {
        Show,
        Hide
    }
}
