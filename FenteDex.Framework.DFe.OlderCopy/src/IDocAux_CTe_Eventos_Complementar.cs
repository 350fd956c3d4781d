/*
 * Defines a base-positioned block that adds no fields of its own. Its header reads CONDIÇÕES DE
 * USO only when some event in Vm_CTe.Eventos has TipoEvento 110110; otherwise the header is empty.
 */
using org.pdfclown.documents;
using System.Linq;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoDadosAdicionaisEventos : BlocoBase
        {
            #region Variaves Internas
            public const float AlturaMinima = 25;
            public const float InfComplementaresLarguraPorcentagem = 75f;

            #endregion
            /// <summary>
            /// Recomputed by scanning the event list on every read.
            /// </summary>
            private bool IsPossueCartaCorrecao => ViewModel.Vm_CTe.Eventos.Any(a => a.TipoEvento == 110110);

            #region Propriedades

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            /// <summary>
            /// Not limited to the first page.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina
            {
                get
                {
                    return false;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return IsPossueCartaCorrecao ? "CONDIÇÕES DE USO" : string.Empty;
                }
            }
            #endregion
            #region Construtores
            
            public CTe_BlocoDadosAdicionaisEventos(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Evaluating the property here makes a null Eventos list fail during construction,
                // since Any throws ArgumentNullException on a null source.
                _ = IsPossueCartaCorrecao;
            }

            #endregion

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }
        }
    }
}
