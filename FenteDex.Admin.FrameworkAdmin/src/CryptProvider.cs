/*
 * Names four symmetric cipher choices, numbered 0 to 3 in declared order.
 */
namespace FenteDex.Admin.FrameworkAdmin
{
    public enum CryptProvider
    {
        Rijndael,
        RC2,
        DES,
        TripleDES
    }
}
