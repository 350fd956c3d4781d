/*
 * Lays out a text table that can run over several pages and prints it. Columns are added with
 * ComColuna and rows with AdicionarLinha, and then AjustarLarguraColunas fills in the zero widths.
 * Columns with the same Linha form one band, so one data row prints as several stacked bands. Each
 * Draw repeats the header, prints whole rows from LinhaAtual while they fit in Height, and then
 * advances LinhaAtual, so the caller keeps drawing on new pages until every row is printed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Blocos
{
    /// <summary>
    /// One column of a Tabela. A row of the table may take several printed lines: Linha says on
    /// which of them the column is, and Largura is its percentage of that line (0 shares what the
    /// other columns of the line leave).
    /// </summary>
    public class TabelaColuna
    {
        public TabelaColuna(string[] cabecalho, float largura, AlinhamentoHorizontal alinhamento, int linha, bool negrito)
        {
            // A null header becomes an empty array, so it gives an empty header line and
            // string.Join does not throw.
            Cabecalho = cabecalho ?? new string[0];
            Largura = largura;
            Alinhamento = alinhamento;
            Linha = linha;
            Negrito = negrito;
        }

        public string[] Cabecalho { get; }
        /// <summary>
        /// Settable because AjustarLarguraColunas replaces zero widths with the computed share.
        /// </summary>
        public float Largura { get; set; }
        public AlinhamentoHorizontal Alinhamento { get; }
        public int Linha { get; }
        public bool Negrito { get; }
    }

    /// <summary>
    /// A table of text rows that continues across pages: each Draw writes the header and then the
    /// rows from LinhaAtual on while they fit, and moves LinhaAtual past them.
    /// </summary>
    public class Tabela : ElementoBase
    {
        private readonly List<TabelaColuna> _colunas = new List<TabelaColuna>();
        private readonly List<List<string>> _linhas = new List<List<string>>();

        public Tabela(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
        {
        }

        public int LinhaAtual { get; private set; }

        public int QuantidadeLinhas => _linhas.Count;

        private Fonte FonteCabecalho => Estilo.FonteCampoCabecalho;

        private Fonte FonteConteudo => Estilo.CriarFonteRegular(Estilo.FonteCampoConteudo.Tamanho - 1f);

        private Fonte FonteConteudoNegrito => Estilo.CriarFonteNegrito(Estilo.FonteCampoConteudo.Tamanho - 1f);

        /// <summary>
        /// Returns the table so calls can be chained. Each string of cabecalho becomes one header
        /// line, joined with a line break when it is measured and drawn.
        /// </summary>
        public Tabela ComColuna(float larguraP, AlinhamentoHorizontal alinhamentoHorizontal, int linha, bool negrito, params string[] cabecalho)
        {
            _colunas.Add(new TabelaColuna(cabecalho, larguraP, alinhamentoHorizontal, linha, negrito));
            return this;
        }

        public void AdicionarLinha(List<string> linha)
        {
            // A row needs one cell per column, in column order. The list is stored by reference,
            // so later changes to it show up in the printout.
            if (linha.Count != _colunas.Count)
                throw new ArgumentException("A linha deve ter o mesmo número de colunas da tabela.", nameof(linha));
            _linhas.Add(linha);
        }

        /// <summary>
        /// Column indexes grouped by Linha and sorted by it. Inside a group, columns keep the order
        /// in which they were added. The grouping is rebuilt on each access.
        /// </summary>
        private IEnumerable<IGrouping<int, int>> Grupos => Enumerable.Range(0, _colunas.Count).GroupBy(i => _colunas[i].Linha).OrderBy(g => g.Key);

        /// <summary>In each printed line, columns of width 0 share equally what the others leave of 100%.</summary>
        public void AjustarLarguraColunas()
        {
            foreach (var g in Grupos)
            {
                var cols = g.Select(i => _colunas[i]).ToList();
                float soma = cols.Sum(c => c.Largura);
                var livres = cols.Where(c => c.Largura == 0).ToList();
                // Example: widths 30, 20, 0, 0 give soma 50, so each free column gets 50 / 2 = 25.
                // When the fixed widths pass 100, the free ones get 0.
                foreach (var c in livres)
                    c.Largura = Math.Max(0, 100f - soma) / livres.Count;
            }
        }

        /// <summary>Left edge and width of each column, in millimetres.</summary>
        private RectangleF[] Colunas()
        {
            var r = new RectangleF[_colunas.Count];
            foreach (var g in Grupos)
            {
                float soma = g.Sum(i => _colunas[i].Largura);
                float x = X;
                foreach (var i in g)
                {
                    float w = soma > 0 ? Width * _colunas[i].Largura / soma : Width / g.Count();
                    // Widths are taken as parts of the group's sum, so they need not add up to
                    // 100. With Width 180 and widths 25, 25 and 50, the columns get 45, 45 and 90,
                    // and a group whose widths are all 0 is split equally. Only X and Width of the
                    // rectangle are used.
                    r[i] = new RectangleF(x, 0, w, 0);
                    x += w;
                }
            }
            return r;
        }

        private float AlturaGrupo(IGrouping<int, int> g, Func<int, string> texto, Fonte fonte, RectangleF[] cols)
        {
            // A band is as tall as its cell that wraps into the most lines. One unit is kept free
            // when wrapping, and a null cell counts as empty.
            int n = g.Max(i => Gfx.QuebrarLinhas(texto(i) ?? string.Empty, fonte, cols[i].Width - 1f).Count);
            return n * fonte.AlturaLinha + 0.5f;
        }

        private float AlturaCabecalho(RectangleF[] cols) => Grupos.Sum(g => AlturaGrupo(g, i => string.Join("\n", _colunas[i].Cabecalho), FonteCabecalho, cols));

        private float AlturaLinha(List<string> linha, RectangleF[] cols) => Grupos.Sum(g => AlturaGrupo(g, i => linha[i], FonteConteudo, cols));

        /// <summary>Height that the header and every row still to be drawn need.</summary>
        public float AlturaNecessaria()
        {
            var cols = Colunas();
            // Counts only rows from LinhaAtual on, so after a partial Draw this is the height
            // still to print.
            return AlturaCabecalho(cols) + _linhas.Skip(LinhaAtual).Sum(l => AlturaLinha(l, cols)) + 0.5f;
        }

        private float DesenharLinha(Gfx gfx, float y, Func<int, string> texto, Fonte fonte, bool cabecalho, RectangleF[] cols)
        {
            foreach (var g in Grupos)
            {
                float h = AlturaGrupo(g, texto, fonte, cols);
                foreach (var i in g)
                {
                    var r = new RectangleF(cols[i].X, y, cols[i].Width, h).InflatedRetangle(0.25f, 0.25f, 0.5f);
                    // Bold applies only to content cells of bold columns. Header cells always use
                    // the header font and are centred.
                    var f = !cabecalho && _colunas[i].Negrito ? FonteConteudoNegrito : fonte;
                    gfx.DrawString(texto(i), r, f, cabecalho ? AlinhamentoHorizontal.Centro : _colunas[i].Alinhamento, AlinhamentoVertical.Topo);
                }
                y += h;
            }
            return y;
        }

        public override void Draw(Gfx gfx)
        {
            var cols = Colunas();
            // The header is drawn on every call, so each page repeats it.
            float y = DesenharLinha(gfx, Y, i => string.Join("\n", _colunas[i].Cabecalho), FonteCabecalho, true, cols);
            gfx.DrawLine(X, y, X + Width, y, 0.25f);

            while (LinhaAtual < _linhas.Count)
            {
                var linha = _linhas[LinhaAtual];
                // A row is drawn whole or not at all. If it does not fit, LinhaAtual stays on it
                // for the next call.
                if (y + AlturaLinha(linha, cols) > Y + Height)
                    break;
                y = DesenharLinha(gfx, y, i => linha[i], FonteConteudo, false, cols);
                LinhaAtual++;
            }
            if (PossuiContorno)
                gfx.StrokeRectangle(BoundingBox, 0.25f);
        }
    }
}
