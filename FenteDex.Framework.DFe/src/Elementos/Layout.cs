/*
 * Provides the containers that place drawables. VerticalStack stacks its children at full width
 * and sums their heights, and FlexibleLine splits its width by percentage among children side by
 * side. LinhaCampos builds such lines from fields, and TextStack writes lines in their own fonts
 * with wrapping and vertical alignment. TextoSimples and LinhaTracejada draw a paragraph and a
 * dashed rule. The containers assign each child's position and width at draw time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Elementos
{
    /// <summary>
    /// Elements placed one below the other, each as wide as the stack.
    /// </summary>
    public class VerticalStack : DrawableBase
    {
        public VerticalStack(DanfeViewModel viewModel) : base(viewModel)
        {
        }

        public List<DrawableBase> Elementos { get; } = new List<DrawableBase>();

        public VerticalStack Add(params DrawableBase[] elementos)
        {
            // Null entries are dropped, so optional elements can be passed straight in; the
            // argument order is the top-to-bottom order.
            Elementos.AddRange(elementos.Where(e => e != null));
            return this;
        }

        /// <summary>
        /// Reading Height changes the children's Width as a side effect. The setter ignores its
        /// value, so a stack's height always comes from its children.
        /// </summary>
        public override float Height
        {
            get
            {
                // Children are sized to the stack width first, so wrapped text reports its height.
                foreach (var e in Elementos)
                    e.Width = Width;
                return Elementos.Sum(e => e.Height);
            }
            set { }
        }

        public override void Draw(Gfx gfx)
        {
            float y = Y;
            foreach (var e in Elementos)
            {
                // Width is set before drawing and before Height is read, so a child whose height
                // depends on its width, such as CampoMultilinha, moves y down by its wrapped
                // height.
                e.Width = Width;
                e.SetPosition(X, y);
                e.Draw(gfx);
                y += e.Height;
            }
        }
    }

    /// <summary>
    /// Elements side by side in one line of a fixed height. ComLarguras gives each element's width
    /// as a percentage of the line; 0 shares what the others leave.
    /// </summary>
    public class FlexibleLine : DrawableBase
    {
        /// <summary>
        /// Stays empty until ComLarguras is called, and LargurasReais then gives every element an
        /// equal share.
        /// </summary>
        private float[] _larguras = new float[0];

        public FlexibleLine(DanfeViewModel viewModel) : base(viewModel)
        {
        }

        public FlexibleLine(DanfeViewModel viewModel, float width, float height) : base(viewModel)
        {
            Width = width;
            Height = height;
        }

        public List<DrawableBase> Elementos { get; } = new List<DrawableBase>();

        public FlexibleLine ComElemento(DrawableBase elemento)
        {
            Elementos.Add(elemento);
            return this;
        }

        public FlexibleLine ComLarguras(params float[] larguras)
        {
            // The widths must be given after all elements are added, one per element; a count
            // mismatch throws.
            if (larguras.Length != Elementos.Count)
                throw new ArgumentException("Informe uma largura para cada elemento da linha.", nameof(larguras));
            _larguras = larguras;
            return this;
        }

        private float[] LargurasReais()
        {
            // If elements were added after ComLarguras and the counts no longer match, every width
            // is treated as free (0).
            var p = _larguras.Length == Elementos.Count ? _larguras : Enumerable.Repeat(0f, Elementos.Count).ToArray();
            float fixas = p.Sum();
            int livres = p.Count(v => v == 0);
            // Fixed entries are percentages of Width, and the free entries split the remaining
            // percentage equally, never below 0. For example, Width 200 with 30, 0, 0 gives 60, 70
            // and 70. With 60, 50, 0 the free element gets 0.
            return p.Select(v => Width * (v == 0 ? Math.Max(0, 100f - fixas) / Math.Max(1, livres) : v) / 100f).ToArray();
        }

        /// <summary>Places every element in the line from X, Y on.</summary>
        public void Posicionar()
        {
            var larguras = LargurasReais();
            float x = X;
            for (int i = 0; i < Elementos.Count; i++)
            {
                Elementos[i].SetPosition(x, Y);
                Elementos[i].Width = larguras[i];
                // Each child takes the line's Height, replacing whatever height it had.
                Elementos[i].Height = Height;
                x += larguras[i];
            }
        }

        public override void Draw(Gfx gfx)
        {
            // Placement is redone on every Draw, so moving or resizing the line before drawing is
            // enough.
            Posicionar();
            foreach (var e in Elementos)
                e.Draw(gfx);
        }
    }

    /// <summary>
    /// A FlexibleLine of form fields.
    /// </summary>
    public class LinhaCampos : FlexibleLine
    {
        public LinhaCampos(DanfeViewModel viewModel, Estilo estilo) : base(viewModel)
        {
            Estilo = estilo;
            Height = Utils.CampoAltura;
        }

        public Estilo Estilo { get; }

        public LinhaCampos ComCampo(string cabecalho, string conteudo, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Esquerda)
        {
            ComElemento(new Campo(ViewModel, cabecalho, conteudo, Estilo, alinhamentoHorizontalConteudo));
            return this;
        }

        public LinhaCampos ComCampoNumerico(string cabecalho, double? conteudo, int casasDecimais = 2)
        {
            ComElemento(new CampoNumerico(ViewModel, cabecalho, conteudo, Estilo, casasDecimais));
            return this;
        }

        public LinhaCampos ComCampos(IEnumerable<Campo> campos)
        {
            foreach (var c in campos)
                ComElemento(c);
            return this;
        }

        /// <summary>Gives every field the same share of the line.</summary>
        public LinhaCampos ComLargurasIguais()
        {
            // Each of n fields gets 100/n percent, and with no fields an empty width list is set.
            // Call this after the fields are added, since ComLarguras checks the count.
            base.ComLarguras(Enumerable.Repeat(100f / Math.Max(1, Elementos.Count), Elementos.Count).ToArray());
            return this;
        }

        /// <summary>
        /// Hides the base method so that chaining keeps the LinhaCampos type.
        /// </summary>
        public new LinhaCampos ComLarguras(params float[] larguras)
        {
            base.ComLarguras(larguras);
            return this;
        }
    }

    /// <summary>
    /// Lines of text, each with its own font, inside a rectangle.
    /// </summary>
    public class TextStack : DrawableBase
    {
        private readonly List<Tuple<string, Fonte>> _linhas = new List<Tuple<string, Fonte>>();

        public TextStack(DanfeViewModel viewModel, RectangleF rect) : base(viewModel)
        {
            SetPosition(rect.Location);
            Width = rect.Width;
            // This writes the base property directly; the overridden Height then reports the
            // larger of this value and the text's height.
            base.Height = rect.Height;
            LineHeightScale = 1f;
            AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
            AlinhamentoVertical = AlinhamentoVertical.Centro;
        }

        public float LineHeightScale { get; set; }

        public AlinhamentoHorizontal AlinhamentoHorizontal { get; set; }

        public AlinhamentoVertical AlinhamentoVertical { get; set; }

        public TextStack AddLine(string text, Fonte fonte)
        {
            _linhas.Add(Tuple.Create(text ?? string.Empty, fonte));
            return this;
        }

        /// <summary>
        /// Each line counts its font line height times LineHeightScale times its wrapped line
        /// count, at least 1, so an empty string still takes a line. For example, two lines of
        /// height 3 at scale 1, the second wrapping to 2, give 3 + 6 = 9.
        /// </summary>
        private float AlturaTexto => _linhas.Sum(l => l.Item2.AlturaLinha * LineHeightScale * Math.Max(1, Gfx.QuebrarLinhas(l.Item1, l.Item2, Width).Count));

        public override float Height
        {
            get => Math.Max(base.Height, AlturaTexto);
            set => base.Height = value;
        }

        public override void Draw(Gfx gfx)
        {
            float altura = AlturaTexto;
            // Topo starts at Y, Base pushes the text down so it ends at the bottom, and any other
            // value centres it. When the text is taller than the set height, Height equals the
            // text height and every case starts at Y.
            float y = AlinhamentoVertical == AlinhamentoVertical.Topo ? Y
                : AlinhamentoVertical == AlinhamentoVertical.Base ? Y + Height - altura
                : Y + (Height - altura) / 2f;
            foreach (var l in _linhas)
            {
                float h = l.Item2.AlturaLinha * LineHeightScale * Math.Max(1, Gfx.QuebrarLinhas(l.Item1, l.Item2, Width).Count);
                // Each line is top-aligned in its own slot, so the offset computed above is what
                // places the whole group.
                gfx.DrawString(l.Item1, new RectangleF(X, y, Width, h), l.Item2, AlinhamentoHorizontal, AlinhamentoVertical.Topo);
                y += h;
            }
        }
    }

    /// <summary>
    /// One paragraph of text in the regular font at TamanhoFonte points.
    /// </summary>
    public class TextoSimples : ElementoBase
    {
        public TextoSimples(DanfeViewModel viewModel, Estilo estilo, string texto) : base(estilo, viewModel)
        {
            Texto = texto;
            TamanhoFonte = 6f;
            AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda;
            AlinhamentoVertical = AlinhamentoVertical.Topo;
            PossuiContorno = false;
            Height = Utils.TamanhoLinhaPadrao;
        }

        public string Texto { get; set; }
        public float TamanhoFonte { get; set; }
        public AlinhamentoHorizontal AlinhamentoHorizontal { get; set; }
        public AlinhamentoVertical AlinhamentoVertical { get; set; }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            // The font is created from TamanhoFonte on every draw, so changing the size needs no
            // other update. Only the horizontal padding insets the box.
            gfx.DrawString(Texto, BoundingBox.InflatedRetangle(0, 0, Estilo.PaddingHorizontal), Estilo.CriarFonteRegular(TamanhoFonte), AlinhamentoHorizontal, AlinhamentoVertical);
        }
    }

    /// <summary>
    /// A dashed rule across the width, with the given margin on each side.
    /// </summary>
    public class LinhaTracejada : DrawableBase
    {
        public LinhaTracejada(DanfeViewModel viewModel, float margemHorizontal = 0f) : base(viewModel)
        {
            MargemHorizontal = margemHorizontal;
            Height = Utils.TamanhoLinhaTracejada;
        }

        public float MargemHorizontal { get; set; }

        public override void Draw(Gfx gfx)
        {
            float y = Y + Height / 2f;
            // The rule runs through the vertical middle of the element, inset by MargemHorizontal
            // at both ends.
            gfx.DrawLine(X + MargemHorizontal, y, X + Width - MargemHorizontal, y, 0.25f, new[] { 1f, 0.75f });
        }
    }
}
