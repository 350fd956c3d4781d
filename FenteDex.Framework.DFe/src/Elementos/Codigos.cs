using System;
using System.IO;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using org.pdfclown.documents.contents.xObjects;
using QRCoder;
using PdfImage = org.pdfclown.documents.contents.entities.Image;

namespace FenteDex.Framework.DFe.Elementos
{
    /// <summary>
    /// Code 128 (set C) bar code of a numeric key such as the 44-digit access key, drawn as bars
    /// centred in the box and at most LarguraCodigo millimetres wide.
    /// </summary>
    public class Barcode128C : ElementoBase
    {
        public Barcode128C(DanfeViewModel viewModel, string code, Estilo estilo, float larguraCodigo = 75f) : base(estilo, viewModel)
        {
            Code = code ?? string.Empty;
            LarguraCodigo = larguraCodigo;
            Height = 10f;
            PossuiContorno = false;
        }

        public string Code { get; }

        public float LarguraCodigo { get; set; }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            string digitos = new string(Array.FindAll(Code.ToCharArray(), char.IsDigit));
            if (digitos.Length == 0)
                return;
            if (digitos.Length % 2 == 1)
                digitos = "0" + digitos;
            bool[] modulos = new ZXing.OneD.Code128Writer().encode(digitos);
            var area = BoundingBox.InflatedRetangle(0.5f, 0.5f, 0.5f);
            float largura = Math.Min(LarguraCodigo, area.Width);
            float modulo = largura / modulos.Length;
            float x = area.X + (area.Width - largura) / 2f;
            for (int i = 0; i < modulos.Length; i++)
            {
                int j = i;
                while (j < modulos.Length && modulos[j] == modulos[i]) j++;
                if (modulos[i])
                    gfx.FillRectangle(new System.Drawing.RectangleF(x + i * modulo, area.Y, (j - i) * modulo, area.Height));
                i = j - 1;
            }
        }
    }

    /// <summary>
    /// A QR code of the given text, made as a PNG image; Logo is the image ready for ShowXObject, or
    /// null when there is no text.
    /// </summary>
    public class QrCode : ElementoBase
    {
        public QrCode(DanfeViewModel viewModel, string code, Estilo estilo, bool possuiContorno) : base(estilo, viewModel)
        {
            Code = code;
            PossuiContorno = possuiContorno;
            if (!string.IsNullOrWhiteSpace(code) && viewModel?.DocAuxiliar?.PdfDocument != null)
            {
                using (var generator = new QRCodeGenerator())
                using (var data = generator.CreateQrCode(code, QRCodeGenerator.ECCLevel.M))
                {
                    var png = new PngByteQRCode(data).GetGraphic(10, new byte[] { 0, 0, 0, 255 }, new byte[] { 255, 255, 255, 255 });
                    Logo = PdfImage.Get(new MemoryStream(png))?.ToXObject(viewModel.DocAuxiliar.PdfDocument);
                }
            }
        }

        public string Code { get; }

        public XObject Logo { get; }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            gfx.ShowXObject(Logo, BoundingBox);
        }
    }
}
