/*
 * Three-member enum with implicit values 0 to 2, in declaration order.
 */
namespace FenteDex.Framework.DFe
{
    public enum StatusXML
    {
        Autorizacao,
        Cancelamento,
        Evento
    }
}
