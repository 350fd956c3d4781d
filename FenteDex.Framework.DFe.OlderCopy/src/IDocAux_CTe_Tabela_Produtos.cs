/*
 * Wraps a three-column table of originating documents (type, issuer CPF/CNPJ, series/number) under
 * a DOCUMENTOS ORIGINÁRIOS header. Rows are filled from Vm_CTe.Documentos at construction. Draw
 * fits the table to the part of the bounding box below the header, then draws the header at the
 * top.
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
        /// Intermediador para a tabela de documentos originários do CT-e
        /// </summary>
        private class CTe_BlocoTabelaDocumentos : ElementoBase
        {
            #region Propriedades

            public CabecalhoBloco CabecalhoBloco { get; private set; }
            public override Tabela Tabela { get; set; }
            public DanfeViewModel ViewModel { get; private set; }
            public RectangleF RetanguloTabela
            {
                get
                {
                    return BoundingBox.CutTop(this.CabecalhoBloco.Height);
                }
            }
            public override bool CompletamenteDesenhada
            {
                get
                {
                    // True once the table's current line equals the number of documents, that is,
                    // when every document row has been reached.
                    return Tabela.LinhaAtual == ViewModel.Vm_CTe.Documentos.Count;
                }
            }

            #endregion

            #region Construtores

            public CTe_BlocoTabelaDocumentos(DanfeViewModel viewModel, Estilo estilo) : base(estilo)
            {
                // A null view model throws ArgumentNullException before any table is built.
                ViewModel = viewModel ?? throw new ArgumentNullException("viewModel");
                this.Tabela = new Tabela(Utils.OrientacaoA4.Contains(ViewModel.Orientacao), this.Estilo);
                this.CabecalhoBloco = new CabecalhoBloco(this.Estilo, "DOCUMENTOS ORIGINÁRIOS", AlinhamentoHorizontal.Esquerda);
                // Width 0 for the type column and 15 for each of the other two. The flag passed to
                // Tabela is whether the orientation is in Utils.OrientacaoA4.
                this.Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, new string[] { "TIPO DOCUMENTO" })
                    .ComColuna(15f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "CNPJ/CPF EMIT." })
                    .ComColuna(15f, AlinhamentoHorizontal.Centro, 0, false, new string[] { "SÉRIE/NRO DOC." })
                    ;
                // Column widths are adjusted before any row is added.
                this.Tabela.AjustarLarguraColunas();
                foreach (var item in ViewModel.Vm_CTe.Documentos)
                {
                    this.Tabela.AdicionarLinha(new List<string>
                    {
                       item.TipoDocumento, item.CpfCnpj, item.SerieNumeroDoc
                    });
                }
            }

            #endregion

            #region Metodos

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);

                // The table is repositioned and resized from RetanguloTabela on every draw, then
                // the header is drawn at the element's own X/Y with the full base width.
                this.Tabela.SetPosition(this.RetanguloTabela.Location);
                this.Tabela.SetSize(this.RetanguloTabela.Size);
                this.Tabela.Draw(gfx, Utils.OrientacaoA4.Contains(ViewModel.Orientacao), danfe);

                this.CabecalhoBloco.SetPosition(this.X, this.Y);
                this.CabecalhoBloco.Width = base.Width;
                this.CabecalhoBloco.Draw(gfx, Utils.OrientacaoA4.Contains(ViewModel.Orientacao), danfe);

            }

            #endregion
        }
    }
}
