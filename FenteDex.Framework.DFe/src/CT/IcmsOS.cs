/*
 * Adds no members to BaseIcms; ImpostoOS types its ICMS element with it.
 */
using System.Xml.Serialization;

namespace FenteDex.Framework.DFe.CT
{
    public class IcmsOS : BaseIcms
    {
    }
}
