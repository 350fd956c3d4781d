/*
 * Renders the CT-e events as a table under an "EVENTOS" header bar, with one row per entry in
 * ViewModel.Vm_CTe.Eventos giving the event text, sequence, protocol and registration date/time.
 * Rows are built once in the constructor. Each time Draw runs, it lays the table out in the space
 * below the header. CompletamenteDesenhada tells the caller whether the table's current row has
 * reached the event count.
 */
using org.pdfclown.documents;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
            /// <summary>
            /// Recomputed on every read from the current bounding box, so moving or resizing the
            /// element moves the table with it.
            /// </summary>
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
                // The first argument tells Tabela whether the view model's orientation is one of
                // those in Utils.OrientacaoA4.
                this.Tabela = new Tabela(Utils.OrientacaoA4.Contains(ViewModel.Orientacao), this.Estilo);
                this.CabecalhoBloco = new CabecalhoBloco(this.Estilo, "EVENTOS", AlinhamentoHorizontal.Esquerda);
                // EVENTO gets width 0 and the other three columns get fixed widths of 8, 18 and
                // 18. AjustarLarguraColunas runs once, after all columns exist.
                this.Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, new string[] { "EVENTO" })
                    .ComColuna(8f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "SEQ." })
                    .ComColuna(18f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "PROTOCOLO" })
                    .ComColuna(18f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "DATA/HORA REGISTRO" })
                    ;
                this.Tabela.AjustarLarguraColunas();
                foreach (var item in ViewModel.Vm_CTe.Eventos)
                {
                    // With type T, description D and correction C, the first cell reads "T - D:
                    // C". A blank correction drops the colon part, giving "T - D".
                    this.Tabela.AdicionarLinha(new List<string>
                    {
                       string.IsNullOrWhiteSpace(item.Correcao) ? item.TipoEvento + " - " + item.Descricao : item.TipoEvento + " - " + item.Descricao + ": " + item.Correcao,
                       item.SequenciaEvento.ToString(), item.Protocolo, Formatador.FormatarDataHora(item.DataHoraRecibimento)
                    });
                }
            }

            #endregion

            #region Metodos

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);

                this.Tabela.SetPosition(this.RetanguloTabela.Location);
                this.Tabela.SetSize(this.RetanguloTabela.Size);
                // The table and the header are drawn with outline true, whatever PossuiContorno
                // says.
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
