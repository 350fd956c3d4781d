using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Blocos
{
    /// <summary>
    /// One column of a Tabela. Largura is a percentage of the table width; 0 shares what the other
    /// columns leave.
    /// </summary>
    public class TabelaColuna
    {
        public TabelaColuna(string[] cabecalho, float largura, AlinhamentoHorizontal alinhamento, int casasDecimais, bool quebrarLinha)
        {
            Cabecalho = cabecalho ?? new string[0];
            Largura = largura;
            Alinhamento = alinhamento;
            CasasDecimais = casasDecimais;
            QuebrarLinha = quebrarLinha;
        }

        public string[] Cabecalho { get; }
        public float Largura { get; set; }
        public AlinhamentoHorizontal Alinhamento { get; }
        public int CasasDecimais { get; }
        public bool QuebrarLinha { get; }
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

        public Fonte FonteCabecalho => Estilo.FonteCampoCabecalho;

        public Fonte FonteConteudo => Estilo.CriarFonteRegular(Estilo.FonteCampoConteudo.Tamanho - 1f);

        public Tabela ComColuna(float larguraP, AlinhamentoHorizontal alinhamentoHorizontal, int casasDecimais, bool quebrarLinha, params string[] cabecalho)
        {
            _colunas.Add(new TabelaColuna(cabecalho, larguraP, alinhamentoHorizontal, casasDecimais, quebrarLinha));
            return this;
        }

        public void AdicionarLinha(List<string> linha)
        {
            if (linha.Count != _colunas.Count)
                throw new ArgumentException("A linha deve ter o mesmo número de colunas da tabela.", nameof(linha));
            _linhas.Add(linha);
        }

        /// <summary>Columns of width 0 share equally what the others leave of 100%.</summary>
        public void AjustarLarguraColunas()
        {
            float soma = _colunas.Sum(c => c.Largura);
            var livres = _colunas.Where(c => c.Largura == 0).ToList();
            if (livres.Count > 0)
                foreach (var c in livres)
                    c.Largura = Math.Max(0, 100f - soma) / livres.Count;
        }

        private float[] Larguras()
        {
            float soma = _colunas.Sum(c => c.Largura);
            return _colunas.Select(c => soma > 0 ? Width * c.Largura / soma : Width / _colunas.Count).ToArray();
        }

        private float AlturaCabecalho => _colunas.Count == 0 ? 0 : _colunas.Max(c => Math.Max(1, c.Cabecalho.Length)) * FonteCabecalho.AlturaLinha + 0.5f;

        private float AlturaLinha(List<string> linha, float[] larguras)
        {
            int n = 1;
            for (int i = 0; i < linha.Count; i++)
                n = Math.Max(n, Gfx.QuebrarLinhas(linha[i] ?? string.Empty, FonteConteudo, larguras[i] - 1f).Count);
            return n * FonteConteudo.AlturaLinha + 0.5f;
        }

        /// <summary>Height that the header and every row still to be drawn need.</summary>
        public float AlturaNecessaria()
        {
            var larguras = Larguras();
            return AlturaCabecalho + _linhas.Skip(LinhaAtual).Sum(l => AlturaLinha(l, larguras));
        }

        public override void Draw(Gfx gfx)
        {
            var larguras = Larguras();
            float x = X;
            for (int i = 0; i < _colunas.Count; i++)
            {
                var r = new System.Drawing.RectangleF(x, Y, larguras[i], AlturaCabecalho).InflatedRetangle(0.25f, 0.25f, 0.5f);
                gfx.DrawString(string.Join("\n", _colunas[i].Cabecalho), r, FonteCabecalho, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Centro);
                x += larguras[i];
            }
            float y = Y + AlturaCabecalho;
            gfx.DrawLine(X, y, X + Width, y, 0.25f);

            while (LinhaAtual < _linhas.Count)
            {
                var linha = _linhas[LinhaAtual];
                float h = AlturaLinha(linha, larguras);
                if (y + h > Y + Height)
                    break;
                x = X;
                for (int i = 0; i < linha.Count; i++)
                {
                    var r = new System.Drawing.RectangleF(x, y, larguras[i], h).InflatedRetangle(0.25f, 0.25f, 0.5f);
                    gfx.DrawString(linha[i], r, FonteConteudo, _colunas[i].Alinhamento, AlinhamentoVertical.Topo);
                    x += larguras[i];
                }
                y += h;
                LinhaAtual++;
            }
            if (PossuiContorno)
                gfx.StrokeRectangle(BoundingBox, 0.25f);
        }
    }
}
