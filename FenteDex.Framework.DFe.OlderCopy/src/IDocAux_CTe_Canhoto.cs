/*
 * Builds the receipt stub as its own block. It starts with the declaration line. A row follows
 * with name and RG lines, a signature/stamp box, arrival and departure date lines, and a small box
 * with the CT-e number and series. A dashed line closes the stub. The entry fields are printed
 * blank or as underscores, to be filled in by hand.
 */
using org.pdfclown.documents;
using System.Drawing;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        /// <summary>
        /// Classe do canhoto para a modalidade CTe
        /// </summary>
        private class CTe_BlocoCanhoto : BlocoBase
        {
            #region Variaveis Internas

            /// <summary>
            /// Height of one stub row. The signature box is twice this, so it spans the name and RG
            /// rows.
            /// </summary>
            private const float AlturaLinha2 = 7f;

            #endregion

            #region Propriedades

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }

            #endregion

            #region Contrutores

            public CTe_BlocoCanhoto(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                TextoSimples textoRecebimento = new TextoSimples(Estilo, "DECLARO QUE RECEBI OS VOLUMES DESTE CONHECIMENTO EM PERFEITO ESTADO PELO QUE DOU POR CUMPRIDO O PRESENTE CONTRATO DE TRANSPORTE") { Height = 3.3f, TamanhoFonte = 7 };

                // A null value leaves the field empty for handwriting.
                FlexibleLine identVg = new LinhaCampos(Estilo) { Height = AlturaLinha2 }.ComCampo("Nome", null, AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda
                FlexibleLine identC = new LinhaCampos(Estilo) { Height = AlturaLinha2 }.ComCampo("RG", null, AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda
                VerticalStack identStack = new VerticalStack();
                identStack.Add(identVg, identC);

                VerticalStack iStack = new VerticalStack();
                iStack.Add(new LinhaCampos(Estilo) { Height = AlturaLinha2 * 2 }.ComCampo("Assinatura/Carimbo", null, AlinhamentoHorizontal.Centro).ComLarguras(0));

                // Arrival and departure get an underscore mask shaped like a date.
                FlexibleLine chegada = new LinhaCampos(Estilo) { Height = AlturaLinha2 }.ComCampo("Chegada Data/Hora", "____/____/________", AlinhamentoHorizontal.Centro).ComLarguras(0); //Centro
                FlexibleLine saida = new LinhaCampos(Estilo) { Height = AlturaLinha2 }.ComCampo("Saída Data/Hora", "____/____/________", AlinhamentoHorizontal.Centro).ComLarguras(0); //Centro
                VerticalStack chegStack = new VerticalStack();
                chegStack.Add(chegada, saida);

                CTe_NumeroNfCanhoto cNfe = new CTe_NumeroNfCanhoto(Estilo, viewModel) { Height = AlturaLinha2, Width = 25 };

                // The row height is that of the name/RG stack, 2 × 7 = 14; the widths 35, 0, 19
                // and 14 follow the element order.
                FlexibleLine linhaPrincipal = new FlexibleLine()
                {
                    Height = identStack.Height
                }.ComElemento(identStack).ComElemento(iStack).ComElemento(chegStack).ComElemento(cNfe).ComLarguras(35f, 0f, 19f, 14f);

                // Top-to-bottom order: declaration, main row, then a dashed line built with
                // argument 1.
                MainVerticalStack.Add(textoRecebimento, linhaPrincipal, new LinhaTracejada(1));
            }
            #endregion

            /// <summary>
            /// Classe que desenha o número do CT-e
            /// </summary>
            private class CTe_NumeroNfCanhoto : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }
                public CTe_NumeroNfCanhoto(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                /// <summary>
                /// Draws "CT-e" in 14-point bold at the top, then centres the number and series
                /// below it in 11-point bold.
                /// </summary>
                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);
                    RectangleF retangleIdentificacaoEmitente = BoundingBox.InflatedRetangle(1);

                    Fonte fonteNfeCabecalho = Estilo.CriarFonteNegrito(14);
                    gfx.DrawString("CT-e", retangleIdentificacaoEmitente, fonteNfeCabecalho,
                        AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);

                    // Cuts off exactly one header line, so the TextStack is centred in the space
                    // that remains.
                    retangleIdentificacaoEmitente = retangleIdentificacaoEmitente.CutTop(fonteNfeCabecalho.AlturaLinha);

                    TextStack numeroNFe = new TextStack(retangleIdentificacaoEmitente)
                    {
                        AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical = AlinhamentoVertical.Centro,
                        LineHeightScale = 1f
                    };

                    Fonte fonteNumeroFolhas = Estilo.CriarFonteNegrito(11);
                    // The custom format pads to nine digits with literal dots, so number 3 prints
                    // as 000.000.003 and 1234567 as 001.234.567.
                    numeroNFe.AddLine("Nº.: " + ViewModel.Vm_CTe.Numero.ToString("000\\.000\\.000"), fonteNumeroFolhas);
                    numeroNFe.AddLine(string.Format("Série: {0}", ViewModel.Vm_CTe.Serie), fonteNumeroFolhas);

                    numeroNFe.Draw(gfx, PossuiContorno, danfe);
                }
            }
        }
    }
}
