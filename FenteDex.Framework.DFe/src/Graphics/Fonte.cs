using org.pdfclown.documents.contents.fonts;

namespace FenteDex.Framework.DFe.Graphics
{
    /// <summary>
    /// A PDF font at one size. Sizes are in points; heights and widths are returned in millimetres,
    /// the unit of every layout in this library.
    /// </summary>
    public class Fonte
    {
        public const float PtToMm = 25.4f / 72f;

        public Fonte(Font fonteInterna, float tamanho)
        {
            FonteInterna = fonteInterna;
            Tamanho = tamanho;
        }

        public Font FonteInterna { get; }

        public float Tamanho { get; set; }

        /// <summary>Height of one text line in millimetres: the font size, with no leading.</summary>
        public float AlturaLinha => Tamanho * PtToMm;

        public float MedirLarguraTexto(string texto) => (float)FonteInterna.GetWidth(texto ?? string.Empty, Tamanho) * PtToMm;

        public Fonte Clonar(float tamanho) => new Fonte(FonteInterna, tamanho);
    }
}
