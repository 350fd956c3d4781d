using org.pdfclown.documents;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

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
        /// <summary>
        /// Table of carried documents. CompletamenteDesenhada compares the row cursor with the
        /// document count, so the table can continue across pages.
        /// </summary>
        private class MDFe_BlocoTabelaDocumentos : ElementoBase
        {
            /// <summary>
            /// Cabeçalho do bloco de itens.
            /// </summary>
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            /// <summary>
            /// Retorna ou define a tabela
            /// </summary>
            public override Tabela Tabela { get; set; }

            /// <summary>
            /// Objeto ViewModel
            /// </summary>
            public DanfeViewModel ViewModel { get; private set; }

            /// <summary>
            /// Retorna o retângulo que ocupa a área da tabela.
            /// </summary>
            public RectangleF RetanguloTabela => BoundingBox.CutTop(CabecalhoBloco.Height);

            /// <summary>
            /// Informa se o conteúdo dessa instância fora completamente desenhada no documento.
            /// </summary>
            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == ViewModel.Vm_MDFe.Documentos.Count;

            #region Construtor

            /// <summary>
            /// Construtor para criação dos itens.
            /// </summary>
            public MDFe_BlocoTabelaDocumentos(DanfeViewModel viewModel, Estilo estilo) : base(estilo)
            {
                // A null view model fails here, before any column is built.
                ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

                #region Colunas

                // The A4 flag is true only when the orientation is listed in Utils.OrientacaoA4,
                // and the same test is repeated at draw time.
                Tabela = new Tabela(Utils.OrientacaoA4.Contains(ViewModel.Orientacao), Estilo);
                CabecalhoBloco = new CabecalhoBloco(Estilo, $"Relação dos Documentos Fiscais Eletrônicos", AlinhamentoHorizontal.Esquerda);

                //Cria as colunas da tabela.
                Tabela.ComColuna(0, AlinhamentoHorizontal.Esquerda, linhasCabecalho: "Codigo IBGE - Cidade");
                // Column widths are adjusted together by AjustarLarguraColunas once all three
                // columns exist.
                Tabela.ComColuna(10, AlinhamentoHorizontal.Centro, linhasCabecalho: "Tipo Documento");
                Tabela.ComColuna(30, AlinhamentoHorizontal.Centro, linhasCabecalho: "Chave Acesso");
                Tabela.AjustarLarguraColunas();
                #endregion

                // Rows follow the order of Documentos. The second column shows the type label held
                // in CpfCnpj.
                foreach (var item in ViewModel.Vm_MDFe.Documentos)
                {
                    Tabela.AdicionarLinha(new List<string>
                    {
                        item.TipoDocumento,
                        item.CpfCnpj,
                        item.SerieNumeroDoc
                    });
                }
            }
            #endregion

            #region Override

            /// <summary>
            /// Desenho dos Itens
            /// </summary>
            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                // The table is placed below the header height using RetanguloTabela, and the
                // header is drawn over the top strip afterwards.
                base.Draw(gfx, PossuiContorno, danfe);

                //Desenha a tabela.
                Tabela.SetPosition(RetanguloTabela.Location);
                // Size is recomputed on each Draw, so a new bounding box on a later page takes
                // effect.
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx, Utils.OrientacaoA4.Contains(ViewModel.Orientacao), danfe);

                //Desenha o cabeçalho do bloco.
                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                // Header width is set to this element's width on every draw.
                CabecalhoBloco.Draw(gfx, Utils.OrientacaoA4.Contains(ViewModel.Orientacao), danfe);
            }

            #endregion
        }

        
    }
}
