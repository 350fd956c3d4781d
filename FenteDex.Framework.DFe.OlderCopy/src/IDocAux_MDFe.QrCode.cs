/*
 * Draws the QR code column of the identification block from the model's UrlConsultaQrCode text. It
 * builds a new QrCode image at each Draw and places it as a fixed square inside the element's
 * inset box.
 */
using org.pdfclown.documents;

using System.Drawing;

using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Representa o Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    public partial class IDocAux_MDFe : IDocAux
    {
        private partial class MDFe_BlocoIdentificacao
        {
            private class MDFe_QrCode : ElementoBase
            {
                public string Code { get; private set; }

                #region Construtor

                /// <summary>
                /// Construtor
                /// </summary>
                public MDFe_QrCode(string code, Estilo estilo) : base(estilo)
                {
                    Code = code;
                }

                #endregion

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    RectangleF cont = BoundingBox.InflatedRetangle(0.75F);

                    // Empty or null text draws only the base element, and a QrCode without a Logo
                    // image draws nothing further.
                    if (!string.IsNullOrEmpty(Code))
                    {
                        QrCode qrcode = new QrCode(Code, danfe, Estilo, false);
                        if (qrcode.Logo != null)
                        {
                            // The square has side AlturaLinha1 (30) and is offset by 0.5 on X and
                            // 6.5 on Y from the inset box, independent of the element's own size.
                            RectangleF retangleDados = new RectangleF(cont.X + 0.5F, cont.Y + 6.5F, MDFe_BlocoIdentificacao.AlturaLinha1, MDFe_BlocoIdentificacao.AlturaLinha1);

                            gfx.ShowXObject(qrcode.Logo, retangleDados);
                        }
                    }
                }
            }
        }
    }
}
