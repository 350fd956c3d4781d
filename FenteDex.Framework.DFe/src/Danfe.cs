/*
 * Builds the PDF pages of an auxiliary fiscal document from a view model whose DocAuxiliar
 * supplies the blocks, the item table and the PDF file. Gerar runs once. It collects the stubs,
 * the common blocks and the item table, then makes either one tall page for roll paper or a run of
 * fixed sheets. On sheets, blocks are stacked at the top and bottom, and the table fills the gap,
 * sheet after sheet, until it reports it is completely drawn. Page numbers are written last, once
 * the total is known, and Salvar may only follow Gerar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using org.pdfclown.documents;
using org.pdfclown.documents.contents.composition;
using org.pdfclown.files;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Prints the auxiliary document (DANFE, DANFCE, DACTE, DAMDFE, CF-e, NFS-e) of a view model made
    /// by DanfeViewModelCreator into a PDF: Gerar lays the blocks of the document kind out on pages
    /// and Salvar writes the file.
    /// </summary>
    public class Danfe : IDisposable
    {
        /// <summary>
        /// 72 points per inch divided by 25.4 mm per inch gives about 2.835, so a 210 mm side
        /// becomes about 595.3 pt.
        /// </summary>
        private const float PtPorMm = 72f / 25.4f;
        /// <summary>
        /// Lets Gerar run only once and makes Salvar refuse to write before pages exist.
        /// </summary>
        private bool _gerado;

        public Danfe(DanfeViewModel viewModel)
        {
            // DocAuxiliar must already exist, because it supplies the PDF file and every block,
            // and nothing here creates it.
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            if (viewModel.DocAuxiliar == null)
                throw new ArgumentException("O modelo não tem o documento auxiliar; crie-o com DanfeViewModelCreator.", nameof(viewModel));
        }

        public DanfeViewModel ViewModel { get; }

        public org.pdfclown.files.File File => ViewModel.DocAuxiliar.File;

        public Document PdfDocument => ViewModel.DocAuxiliar.PdfDocument;

        /// <summary>
        /// Zero until Gerar finishes. It is then 1 for roll paper, or the sheet count of the item
        /// run plus the event run.
        /// </summary>
        public int TotalPaginas { get; private set; }

        /// <summary>Sets the issuer logo (JPEG or PNG) drawn by the identification block.</summary>
        public void AdicionarLogoImagem(Stream stream)
        {
            // The stream itself is kept in the view model and is not read here.
            ViewModel.LogoMarca = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        private SizeF TamanhoFolha(float alturaConteudo)
        {
            float m = ViewModel.Margem;
            // Only roll paper uses alturaConteudo. Landscape swaps the A4 sides, and every other
            // orientation, Continuo_80mmEmA4 included, gives portrait A4.
            switch (ViewModel.Orientacao)
            {
                case Orientacao.Paisagem:
                    return new SizeF(Utils.A4Altura, Utils.A4Largura);
                case Orientacao.Continuo_80mm:
                    return new SizeF(Utils.Continuo80Largura + 2 * m, alturaConteudo + 2 * m);
                default:
                    return new SizeF(Utils.A4Largura, Utils.A4Altura);
            }
        }

        public void Gerar()
        {
            if (_gerado)
                throw new InvalidOperationException("O documento já foi gerado.");
            // Set before any work, so a Gerar that throws still cannot be repeated.
            _gerado = true;

            var docAux = ViewModel.DocAuxiliar;
            float margem = ViewModel.Margem;
            // On roll paper this is the fixed roll content width. Otherwise it is the sheet width
            // less both margins, which is larger in landscape.
            float largura = (ViewModel.Is80mm ? Utils.Continuo80Largura : TamanhoFolha(0).Width - 2 * margem);

            var blocos = new List<BlocoBase>();
            var canhoto = docAux.Bloco_Canhoto(ViewModel, largura);
            // The first stub is reused and each extra copy is built anew. For example,
            // QuantidadeCanhotos 3 gives the reused block plus two new ones, while 0 or a null
            // first stub gives none.
            for (int i = 0; canhoto != null && i < ViewModel.QuantidadeCanhotos; i++)
                blocos.Add(i == 0 ? canhoto : docAux.Bloco_Canhoto(ViewModel, largura));
            // Null blocks from the document kind are dropped, so the later loops need no checks.
            blocos.AddRange(docAux.Bloco_Todos(ViewModel, largura).Where(b => b != null));
            ElementoBase produtos = docAux.Bloco_Produtos(ViewModel, largura);
            if (produtos != null)
                produtos.Width = largura;

            if (ViewModel.Is80mm)
                GerarContinuo(blocos, produtos, largura);
            else
                GerarFolhas(blocos, produtos, largura);
        }

        /// <summary>
        /// Continuous paper: one page as long as its content. The item table follows the first block,
        /// the other blocks come after it in their order.
        /// </summary>
        private void GerarContinuo(List<BlocoBase> blocos, ElementoBase produtos, float largura)
        {
            float margem = ViewModel.Margem;
            // The width must be set before AlturaNecessaria, because column widths and line
            // wrapping depend on it.
            if (produtos?.Tabela != null)
                produtos.Tabela.Width = largura;
            float alturaProdutos = produtos?.Tabela?.AlturaNecessaria() ?? 0f;
            if (produtos != null)
                produtos.Height = alturaProdutos + Estilo_CabecalhoAltura(produtos) + 1f;
            var ordem = new List<DrawableBase>();
            // The order is the first block, then the item table, then the remaining blocks. With
            // no blocks, the table stands alone.
            for (int i = 0; i < blocos.Count; i++)
            {
                ordem.Add(blocos[i]);
                if (i == 0 && produtos != null)
                    ordem.Add(produtos);
            }
            if (blocos.Count == 0 && produtos != null)
                ordem.Add(produtos);
            foreach (var d in ordem)
                d.Width = largura;
            float altura = ordem.Sum(d => d.Height);
            var tamanho = TamanhoFolha(altura);
            // With the roll layout on A4, the sheet is A4 wide, and its height grows past A4 when
            // the content needs more.
            if (ViewModel.Orientacao == Orientacao.Continuo_80mmEmA4)
                tamanho = new SizeF(Utils.A4Largura, Math.Max(Utils.A4Altura, altura + 2 * margem));
            var gfx = NovaPagina(tamanho);
            float y = margem;
            foreach (var d in ordem)
            {
                d.SetPosition(margem, y);
                d.Draw(gfx);
                y += d.Height;
            }
            TotalPaginas = 1;
        }

        /// <summary>
        /// No style means no title line, so 0 is added.
        /// </summary>
        private static float Estilo_CabecalhoAltura(ElementoBase e) => e.Estilo?.FonteBlocoCabecalho.AlturaLinha ?? 0f;

        /// <summary>
        /// Sheets: the blocks of the page loop (IsPaintLoop) with the item table, then, when the
        /// document kind prints events and has some, the other blocks with the event table on
        /// sheets of their own. The sheets are numbered once all are laid out.
        /// </summary>
        private void GerarFolhas(List<BlocoBase> blocos, ElementoBase produtos, float largura)
        {
            // Each sheet's Gfx and page-number box are gathered during layout and written at the
            // end, when the total is known.
            var numeros = new List<Tuple<Gfx, RectangleF>>();
            int paginas = DesenharFolhas(blocos.Where(b => b.IsPaintLoop).ToList(), produtos, largura, numeros);

            var blocosEventos = blocos.Where(b => !b.IsPaintLoop).ToList();
            if (blocosEventos.Count > 0)
            {
                ElementoBase eventos;
                try
                {
                    // NotSupportedException means the document kind has no event table, so the
                    // remaining blocks are not printed.
                    eventos = ViewModel.DocAuxiliar.Bloco_Eventos(ViewModel, largura);
                }
                catch (NotSupportedException)
                {
                    eventos = null;
                }
                // An event table that already reports it is completely drawn has nothing to print,
                // so no extra sheets are made.
                if (eventos != null && !eventos.CompletamenteDesenhada)
                    paginas += DesenharFolhas(blocosEventos, eventos, largura, numeros);
            }

            TotalPaginas = paginas;
            // With three sheets, the second box gets "Folha 2/3". Entries come only from blocks,
            // so blocos is never empty when Estilo_Folhas takes its first.
            for (int i = 0; i < numeros.Count; i++)
                numeros[i].Item1.DrawString(string.Format("Folha {0}/{1}", i + 1, TotalPaginas), numeros[i].Item2, Estilo_Folhas(blocos), AlinhamentoHorizontal.Centro, AlinhamentoVertical.Centro);
        }

        /// <summary>
        /// Top blocks from the top margin down, bottom blocks from the bottom margin up, and the
        /// table element in the space between; sheets are added until every row is drawn. Blocks
        /// visible only on the first sheet are left out of the following ones.
        /// </summary>
        private int DesenharFolhas(List<BlocoBase> blocos, ElementoBase tabela, float largura, List<Tuple<Gfx, RectangleF>> numeros)
        {
            float margem = ViewModel.Margem;
            var tamanho = TamanhoFolha(0);
            int pagina = 0;
            do
            {
                pagina++;
                var gfx = NovaPagina(tamanho);
                // From the second sheet on, blocks with VisivelSomentePrimeiraPagina are left out.
                // BlocoBase defaults it to true, so a block repeats only if it overrides it.
                var visiveis = blocos.Where(b => pagina == 1 || !b.VisivelSomentePrimeiraPagina).ToList();
                float topo = margem;
                foreach (var b in visiveis.Where(b => b.Posicao == PosicaoBloco.Topo))
                {
                    b.Width = largura;
                    b.SetPosition(margem, topo);
                    b.Draw(gfx);
                    topo += b.Height;
                    if (b.RetanguloNumeroFolhas.HasValue)
                        numeros.Add(Tuple.Create(gfx, b.RetanguloNumeroFolhas.Value));
                }
                float baseY = tamanho.Height - margem;
                // Bottom blocks are placed upward from the last one, so they keep list order from
                // top to bottom. With A then B, B sits on the bottom margin and A sits just above
                // it.
                foreach (var b in visiveis.Where(b => b.Posicao == PosicaoBloco.Base).Reverse())
                {
                    b.Width = largura;
                    baseY -= b.Height;
                    b.SetPosition(margem, baseY);
                    b.Draw(gfx);
                }
                // Without a table, only one sheet is drawn.
                if (tabela == null)
                    break;
                tabela.SetPosition(margem, topo);
                tabela.Width = largura;
                // The table gets the gap between the top and bottom blocks, clamped to 0 when
                // those blocks overlap.
                tabela.Height = Math.Max(0f, baseY - topo);
                tabela.Draw(gfx);
                // Stops a table that keeps reporting unfinished rows. The check comes after
                // drawing, so the exception is thrown on sheet 501.
                if (pagina > 500)
                    throw new InvalidOperationException("Os itens não cabem na folha.");
            }
            while (!tabela.CompletamenteDesenhada);
            return pagina;
        }

        /// <summary>
        /// Page numbers use the first block's style, cloned with size 8.
        /// </summary>
        private static Fonte Estilo_Folhas(List<BlocoBase> blocos) => blocos.First().Estilo.FonteNumeroFolhas.Clonar(8f);

        private Gfx NovaPagina(SizeF tamanhoMm)
        {
            // Sizes are in millimetres everywhere else, but the PDF page needs points.
            var page = new Page(PdfDocument, new SizeF(tamanhoMm.Width * PtPorMm, tamanhoMm.Height * PtPorMm));
            PdfDocument.Pages.Add(page);
            // Each page gets its own composer. GerarFolhas keeps the returned Gfx so page numbers
            // can be drawn on earlier pages later.
            return new Gfx(new PrimitiveComposer(page));
        }

        public void Salvar(Stream stream)
        {
            if (!_gerado)
                throw new InvalidOperationException("Chame Gerar antes de Salvar.");
            File.Save(stream, SerializationModeEnum.Standard);
        }

        public void Salvar(string path)
        {
            // File.Create replaces an existing file, and the stream is closed after saving even if
            // saving throws.
            using (var fs = System.IO.File.Create(path))
                Salvar(fs);
        }

        public void Dispose()
        {
            // The null checks let Dispose run on a model whose document or file is missing.
            ViewModel.DocAuxiliar?.File?.Dispose();
        }
    }
}
