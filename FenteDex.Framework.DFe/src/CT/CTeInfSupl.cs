namespace FenteDex.Framework.DFe.CT
{
    /// <summary>
    /// Informações suplementares do CTe
    /// </summary>
    public class CTeInfSupl
    {
        /// <summary>
        /// With no attribute, this serializes as an element named qrCodCTe.
        /// </summary>
        public string qrCodCTe { get; set; }
    }
}
