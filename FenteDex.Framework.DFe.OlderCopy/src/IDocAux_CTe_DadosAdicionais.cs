/*
 * Builds the additional-data block at the page base. A line holds the issuer-only multiline field
 * beside the tax-authority field, followed by the footer from Utils.CreateRodape. Setting Width
 * re-lays out that line and pins its height to AlturaMinima.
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
        /// Classe do bloco dos Dados Adicionais do CT-e
        /// </summary>
        private class CTe_BlocoDadosAdicionais : BlocoBase
        {
            #region Variaves Internas

            /// <summary>
            /// Height of the issuer field and of the line holding both fields, set in the
            /// constructor and again after every width change.
            /// </summary>
            public const float AlturaMinima = 15;

            CampoMultilinha _cInfComplementares;
            FlexibleLine _Linha;

            Campo _cReservadoFisco;

            #endregion

            #region Propriedades

            public override float Width
            {
                get
                {
                    return base.Width;
                }
                // Passes the width to the base first. Once both the field and the line exist, it
                // gives the line the same width, repositions its elements and resets both heights
                // to 15; while either is still null, only the base width changes.
                set
                {
                    base.Width = value;
                    if (_cInfComplementares != null)
                    {
                        if (_Linha != null)
                        {
                            _Linha.Width = value;
                            _Linha.Posicionar();
                            _cInfComplementares.Height = AlturaMinima;
                            _Linha.Height = _cInfComplementares.Height;
                        }
                    }
                }
            }

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            public override bool VisivelSomentePrimeiraPagina
            {
                get
                {
                    return false; //Mostra Sempre
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return "Dados adicionais";
                }
            }

            #endregion

            #region Construtores

            public CTe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                _cInfComplementares = new CampoMultilinha("Uso Exclusivo do Emissor do CT-e", viewModel.Vm_CTe.UsoExclusivoEmissor, Estilo, AlinhamentoHorizontal.Esquerda)
                {
                    Height = AlturaMinima
                };
                _cReservadoFisco = new CampoMultilinha("Reservado ao Fisco", viewModel.Vm_CTe.ReservadoAoFisco, Estilo, AlinhamentoHorizontal.Esquerda);

                // The reserved field gets width 50 and the issuer field the 0 entry; the line
                // height follows the 15-high issuer field.
                _Linha = new FlexibleLine()
                {
                    Height = _cInfComplementares.Height
                }.ComElemento(_cInfComplementares).ComElemento(_cReservadoFisco).ComLarguras(0f, 50f);

                MainVerticalStack.Add(_Linha);
                Fonte fonteDanfeRodape = Estilo.CriarFonteNegrito(6);
                // The footer rectangle is taken from BoundingBox as it stands at construction
                // time.
                RectangleF retRodape = BoundingBox.InflatedRetangle(0.75f);
                MainVerticalStack.Add(Utils.CreateRodape(retRodape, fonteDanfeRodape));
            }
            #endregion

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }
        }
    }
}
