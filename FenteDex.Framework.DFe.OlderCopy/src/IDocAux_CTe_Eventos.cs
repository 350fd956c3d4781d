/*
 * Draws the top header band of the CT-e events page, shown on every page rather than only the
 * first. The block holds two nested elements that each read the shared DanfeViewModel. One prints
 * the issuer's identification: a logo or a caption, then the name, the legal name and three
 * address lines. The other prints the "Eventos DF-e" title, with the CT-e number and series
 * anchored to the bottom of its box. The number element records its page-number rectangle only
 * while it draws, so that rectangle means something only after its Draw has run.
 */
using org.pdfclown.documents;
using System.Drawing;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoEventos : BlocoBase
        {
            #region Variaveis Internas
            /// <summary>
            /// Not read within this block.
            /// </summary>
            public const float LarguraCampoChaveNFe = 93f;
            public const float AlturaLinha1 = 30f;

            private CTe_NumeroNfEventos ifdNfe;
            private CTe_IdentificacaoEventos idEvento;
            #endregion

            #region
            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }
            public override bool VisivelSomentePrimeiraPagina
            {
                get
                {
                    return false; //Mostra Sempre
                }
            }
            /// <summary>
            /// ifdNfe is never assigned here, so this property returns null.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas
            {
                get
                {
                    return ifdNfe?.RetanguloNumeroFolhas;
                }
            }
            #endregion

            #region Construtores
            public CTe_BlocoEventos(DanfeViewModel viewModel, Estilo estilo): base(viewModel, estilo)
            {
                // The identification element is created but never added to a stack, so the block
                // draws no content of its own.
                idEvento = new CTe_IdentificacaoEventos(Estilo, ViewModel);
            }
            #endregion Construtores
            #region Classes
            /// <summary>
            /// Keeps the view model given at construction, and Draw reads only LogoMarca and the
            /// Emitente fields from it. A null Vm_CTe or Emitente therefore throws
            /// NullReferenceException during drawing.
            /// </summary>
            internal class CTe_IdentificacaoEventos : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public CTe_IdentificacaoEventos(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    // Base drawing runs first, then the text area is taken from the bounding box
                    // through InflatedRetangle with a 0.75 margin argument.
                    base.Draw(gfx, PossuiContorno, danfe);
                    RectangleF retangleIdentificacaoEmitente = BoundingBox.InflatedRetangle(0.75f);

                    Fonte fonteEmitNome = Estilo.CriarFonteNegrito(12);
                    Fonte fonteEmitRSocial = Estilo.CriarFonteNegrito(8);
                    Fonte fonteEmitInf = Estilo.CriarFonteRegular(8);

                    // Without a logo, a 6-point caption sits at the top, and the area is cut by
                    // one line of that font so the issuer text starts below it.
                    if (ViewModel.LogoMarca == null)
                    {
                        Fonte fontePadrao = Estilo.CriarFonteRegular(6);
                        gfx.DrawString("IDENTIFICAÇÃO DO EMITENTE", retangleIdentificacaoEmitente, fontePadrao, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                        retangleIdentificacaoEmitente = retangleIdentificacaoEmitente.CutTop(fontePadrao.AlturaLinha);
                    }
                    else
                    {
                        // The logo is a square whose side is the area's height, placed at its left
                        // edge, and the text area then loses that same width. For an area 60 wide
                        // and 20 high, the logo is 20 by 20 and the text gets the remaining 40 by
                        // 20.
                        RectangleF retanguloLogo = new RectangleF(
                            retangleIdentificacaoEmitente.X,
                            retangleIdentificacaoEmitente.Y,
                            retangleIdentificacaoEmitente.Height,
                            retangleIdentificacaoEmitente.Height);
                        retangleIdentificacaoEmitente = retangleIdentificacaoEmitente.CutLeft(retangleIdentificacaoEmitente.Height);
                        gfx.ShowXObject(ViewModel.LogoMarca, retanguloLogo);
                    }

                    // Each address line is trimmed, so a null line throws NullReferenceException.
                    // A line scale of 1 keeps the five lines at their plain font height.
                    TextStack strEmitente = new TextStack(retangleIdentificacaoEmitente)
                    {
                        LineHeightScale = 1f
                    }.AddLine(ViewModel.Vm_CTe.Emitente.NomeFantasia, fonteEmitNome)
                     .AddLine(Formatador.ToUpperFirstLetter(ViewModel.Vm_CTe.Emitente.RazaoSocial), fonteEmitRSocial)
                     .AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha1.Trim(), fonteEmitInf)
                     .AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha2.Trim(), fonteEmitInf)
                     .AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha3.Trim(), fonteEmitInf);

                    // Both alignments are set after the lines are added and before Draw, centring
                    // the whole stack in the area left beside the logo or below the caption.
                    strEmitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    strEmitente.AlinhamentoVertical = AlinhamentoVertical.Centro;
                    strEmitente.Draw(gfx, PossuiContorno, danfe);
                }
            }
            /// <summary>
            /// Its RetanguloNumeroFolhas stays the default empty rectangle until Draw runs.
            /// </summary>
            internal class CTe_NumeroNfEventos : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }
                public DanfeViewModel ViewModel { get; private set; }

                public CTe_NumeroNfEventos(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);
                    float alturaDanfe = 2.5f;
                    RectangleF retangleIdentificacaoEmitente = BoundingBox.InflatedRetangle(1, 0.5f, alturaDanfe);

                    // RectangleF is a struct, so the cuts below change only this copy and leave
                    // the full box available for anchoring the number stack to its bottom.
                    RectangleF retangle = retangleIdentificacaoEmitente;

                    Fonte fonteNfeCabecalho = Estilo.CriarFonteNegrito(12);
                    float alturaNfeCabecalho = fonteNfeCabecalho.AlturaLinha;
                    gfx.DrawString("Eventos DF-e", retangle, fonteNfeCabecalho, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);

                    // The title takes one 12-point bold line plus a 0.5 gap, and the two
                    // descriptive lines start below that.
                    retangle = retangle.CutTop(alturaNfeCabecalho + 0.5f);

                    Fonte fonteNome = Estilo.CriarFonteRegular(8);
                    float alturaNome = (float)fonteNome.AlturaLinha;

                    TextStack FolhaDanfe = new TextStack(retangle)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo
                    };
                    FolhaDanfe.AddLine("Eventos de Documento", fonteNome);
                    FolhaDanfe.AddLine("Fiscal Eletrônico", fonteNome);
                    FolhaDanfe.Draw(gfx, PossuiContorno, danfe);

                    Fonte fonteFolhaNumero = this.Estilo.FonteNumeroFolhas;
                    float alturaDanfeRodape = this.Estilo.FonteNumeroFolhas.AlturaLinha;

                    // Room for two page-number lines at a 1.25 line scale plus one name line,
                    // anchored to the bottom of the box.
                    retangle.Height = (this.Estilo.FonteNumeroFolhas.AlturaLinha * 2f * 1.25f) + alturaNome;
                    // Example: with a page-number line height of 3 and a name line height of 3,
                    // the height is 3 × 2 × 1.25 + 3 = 10.5, and the stack's top sits 10.5 above
                    // the box bottom.
                    retangle.Y = retangleIdentificacaoEmitente.Bottom - retangle.Height;

                    TextStack numeroNFe = new TextStack(retangle)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo,
                        AlinhamentoHorizontal = AlinhamentoHorizontal.Centro
                    };
                    // The escaped dots are literal, so the number is padded to nine digits in
                    // fixed groups: 1234 prints as 000.001.234 whatever the culture.
                    numeroNFe.AddLine("Nº.: " + ViewModel.Vm_CTe.Numero.ToString("000\\.000\\.000"), this.Estilo.FonteNumeroFolhas);
                    numeroNFe.AddLine(string.Format("Série: {0}", ViewModel.Vm_CTe.Serie), this.Estilo.FonteNumeroFolhas);
                    numeroNFe.Draw(gfx, PossuiContorno, danfe);

                    // One page-number line tall and as wide as the box, with its lower edge on the
                    // box's bottom edge.
                    RetanguloNumeroFolhas = new RectangleF(
                            retangleIdentificacaoEmitente.Left,
                            retangleIdentificacaoEmitente.Bottom - this.Estilo.FonteNumeroFolhas.AlturaLinha,
                            retangleIdentificacaoEmitente.Width,
                            this.Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
            #endregion
        }
    }
}
