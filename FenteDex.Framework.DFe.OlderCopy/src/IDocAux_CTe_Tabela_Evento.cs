using org.pdfclown.documents;
using System;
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
        /// Intermediador para a tabela de eventos do CT-e
        /// </summary>
        private class CTe_BlocoTabelaEventos : ElementoBase
        {
            #region Propriedades

            public CabecalhoBloco CabecalhoBloco { get; private set; }
            public Tabela Tabela { get; private set; }
            public DanfeViewModel ViewModel { get; private set; }
            public RectangleF RetanguloTabela
            {
                get
                {
                    return BoundingBox.CutTop(this.CabecalhoBloco.Height);
                }
            }
            /// <summary>
            /// Done when every event row has been drawn; this drives the page breaking.
            /// </summary>
            public override bool CompletamenteDesenhada
            {
                get
                {
                    return Tabela.LinhaAtual == ViewModel.Vm_CTe.Eventos.Count;
                }
            }

            #endregion

            #region Construtores

            public CTe_BlocoTabelaEventos(DanfeViewModel viewModel, Estilo estilo) : base(estilo)
            {
                ViewModel = viewModel ?? throw new ArgumentNullException("viewModel");
            }

            #endregion

            #region Metodos

            /// <summary>
            /// Tabela and CabecalhoBloco are never assigned in this class, so this draw throws
            /// unless they are set elsewhere.
            /// </summary>
            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);

                this.Tabela.SetPosition(this.RetanguloTabela.Location);
                this.Tabela.SetSize(this.RetanguloTabela.Size);
                this.Tabela.Draw(gfx, true, danfe);

                // The header is drawn after the table so it paints over the table's top edge.
                this.CabecalhoBloco.SetPosition(this.X, this.Y);
                this.CabecalhoBloco.Width = base.Width;
                this.CabecalhoBloco.Draw(gfx, true, danfe);
            }

            #endregion
        }
    }
}
