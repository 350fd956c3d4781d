using System.Xml.Serialization;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Autorizada is 0, so it is also the default value of an unset field.
    /// </summary>
    public enum enum_DFe_SituacoesDFe
    {
        /// <summary>
        /// Autorizada
        /// </summary>
        Autorizada = 0,

        /// <summary>
        /// Cancelada
        /// </summary>
        Cancelada = 1,

        /// <summary>
        /// Denegada
        /// </summary>
        Denegada = 2,
    }
}
