using System.Drawing;

using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Representa o Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    public partial class IDocAux_MDFe : IDocAux
    {
        private partial class MDFe_BlocoIdentificacao
        {
            private class MDFe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }

                public DanfeViewModel ViewModel { get; private set; }

                #region Construtor

                public MDFe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                #endregion
                #region Override

                /// <summary>
                /// Draws the title and subtitle, then records where the page number goes so the
                /// page count can be written there later.
                /// </summary>
                public override void Draw(Gfx gfx, bool PossuiContorno, org.pdfclown.documents.Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    //Aplica o contorno interno aos limites do bloco.
                    RectangleF cont = BoundingBox.InflatedRetangle(1, 0.5F, 2.5F);
                    RectangleF retanguloDados = cont;

                    //Cria o texto do DAMDFE.
                    Fonte fonte = Estilo.CriarFonteNegrito(12);
                    float alturaTextoDanfe = fonte.AlturaLinha;
                    // fonte.AlturaLinha is read before drawing so the next text can start below
                    // the title.
                    gfx.DrawString("DAMDFE", retanguloDados, fonte, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);

                    //Impede que o retângulo principal desça até abaixo dos textos acima.
                    retanguloDados = retanguloDados.CutTop(alturaTextoDanfe+0.5f);

                    //Cria o texto descritivo do documento.
                    Fonte fonteNumeroFolhas = Estilo.CriarFonteRegular(7);
                    // Starts below the title strip that was cut off above.
                    var linhasNumeroFolhas = new TextStack(retanguloDados) { AlinhamentoVertical = AlinhamentoVertical.Topo };
                    // RetanguloNumeroFolhas is recomputed on every Draw from the current bounds,
                    // so it is only valid after this element has been drawn.
                    linhasNumeroFolhas.AddLine($"Documento Auxiliar de Manifesto de Documentos Fiscais", fonteNumeroFolhas).Draw(gfx, PossuiContorno, danfe);
                    //Armazena os limites do bloco de números das folhas para uso posterior.
                    RetanguloNumeroFolhas = new RectangleF(cont.Left + 1.5F, cont.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha + cont.Height, cont.Width, Estilo.FonteNumeroFolhas.AlturaLinha);
                }

                #endregion
            }
        }
    }
}
