/*
 * Defines the form fields, each drawn inside its box minus the style paddings. Campo writes its
 * heading at the top and its content on the baseline. CampoAlinhado puts both on one centred line,
 * and CampoAlinhadoSemBorda also suppresses the outline. CampoMultilinha wraps the content below
 * the heading and derives its height from the wrapped line count. Each Draw runs the ElementoBase
 * outline step first, then the overridable heading and content steps that the subclasses replace.
 */
using System.Drawing;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe.Elementos
{
    /// <summary>
    /// A form field: a small heading at the top-left and its text content at the bottom.
    /// </summary>
    public class Campo : ElementoBase
    {
        /// <summary>
        /// Content starts bold and the height starts at the standard field height; the outline flag
        /// comes from the view model through ElementoBase.
        /// </summary>
        public Campo(DanfeViewModel viewModel, string cabecalho, string conteudo, Estilo estilo, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Esquerda) : base(estilo, viewModel)
        {
            Cabecalho = cabecalho;
            Conteudo = conteudo;
            AlinhamentoHorizontalConteudo = alinhamentoHorizontalConteudo;
            IsConteudoNegrito = true;
            Height = Utils.CampoAltura;
        }

        public string Cabecalho { get; set; }

        public string Conteudo { get; set; }

        public AlinhamentoHorizontal AlinhamentoHorizontalConteudo { get; set; }

        public bool IsCabecalhoNegrito { get; set; }

        public bool IsConteudoNegrito { get; set; }

        /// <summary>
        /// This is recomputed from the current box on each read, so it follows any move or resize
        /// made before Draw.
        /// </summary>
        public RectangleF RetanguloDesenhavel => BoundingBox.InflatedRetangle(Estilo.PaddingSuperior, Estilo.PaddingInferior, Estilo.PaddingHorizontal);

        protected Fonte FonteConteudo => IsConteudoNegrito ? Estilo.FonteCampoConteudoNegrito : Estilo.FonteCampoConteudo;

        protected virtual void DesenharCabecalho(Gfx gfx)
        {
            // A blank heading is skipped. The heading is upper-cased only when drawn; the stored
            // text keeps its case.
            if (!string.IsNullOrWhiteSpace(Cabecalho))
                gfx.DrawString(Cabecalho.ToUpper(), RetanguloDesenhavel, IsCabecalhoNegrito ? Estilo.FonteCampoCabecalhoNegrito : Estilo.FonteCampoCabecalho, AlinhamentoHorizontal.Esquerda, AlinhamentoVertical.Topo);
        }

        protected virtual void DesenharConteudo(Gfx gfx)
        {
            if (!string.IsNullOrWhiteSpace(Conteudo))
                gfx.DrawString(Conteudo, RetanguloDesenhavel, FonteConteudo, AlinhamentoHorizontalConteudo, AlinhamentoVertical.Base);
        }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            DesenharCabecalho(gfx);
            DesenharConteudo(gfx);
        }
    }

    /// <summary>
    /// A field whose heading and content share one line, vertically centred.
    /// </summary>
    public class CampoAlinhado : Campo
    {
        public CampoAlinhado(DanfeViewModel viewModel, string cabecalho, string conteudo, Estilo estilo, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Esquerda) : base(viewModel, cabecalho, conteudo, estilo, alinhamentoHorizontalConteudo)
        {
            // Unlike Campo, the content is regular weight by default; IsNegrito makes it bold
            // together with the heading.
            IsConteudoNegrito = false;
        }

        /// <summary>
        /// The heading is written apart from the content: the content with its alignment, the
        /// heading with its own in the room the content leaves on the line.
        /// </summary>
        public CampoAlinhado(DanfeViewModel viewModel, string cabecalho, string conteudo, Estilo estilo, AlinhamentoHorizontal alinhamentoHorizontalConteudo, AlinhamentoHorizontal alinhamentoHorizontalCabecalho) : this(viewModel, cabecalho, conteudo, estilo, alinhamentoHorizontalConteudo)
        {
            AlinhamentoHorizontalCabecalho = alinhamentoHorizontalCabecalho;
        }

        public AlinhamentoHorizontal? AlinhamentoHorizontalCabecalho { get; set; }

        /// <summary>Writes both the heading and the content in bold.</summary>
        public bool IsNegrito
        {
            get => IsConteudoNegrito;
            set { IsConteudoNegrito = value; IsCabecalhoNegrito = value; }
        }

        /// <summary>
        /// Left empty so that the base Draw writes no separate heading at the top; DesenharConteudo
        /// writes it on the content line instead.
        /// </summary>
        protected override void DesenharCabecalho(Gfx gfx)
        {
        }

        protected override void DesenharConteudo(Gfx gfx)
        {
            if (AlinhamentoHorizontalCabecalho.HasValue)
            {
                var r = RetanguloDesenhavel;
                // The measured width plus a gap of 1 marks where the content ends and where the
                // heading's room begins.
                float larguraConteudo = FonteConteudo.MedirLarguraTexto(Conteudo) + 1f;
                gfx.DrawString(Conteudo, r, FonteConteudo, AlinhamentoHorizontalConteudo, AlinhamentoVertical.Centro);
                // Left-aligned content leaves its room to the right, so the heading box starts
                // after the content. Otherwise the heading keeps the left part of the box. For
                // example, in a 50-wide box with content 12 wide, the heading gets 37, starting at
                // x + 13 or at x.
                var rc = AlinhamentoHorizontalConteudo == AlinhamentoHorizontal.Esquerda
                    ? new RectangleF(r.X + larguraConteudo, r.Y, r.Width - larguraConteudo, r.Height)
                    : new RectangleF(r.X, r.Y, r.Width - larguraConteudo, r.Height);
                gfx.DrawString(Cabecalho, rc, FonteConteudo, AlinhamentoHorizontalCabecalho.Value, AlinhamentoVertical.Centro);
                return;
            }
            // Without a heading only the content is written. With a heading "UF" and content "SP"
            // the line is "UF: SP", and a null content still prints "UF: ".
            string texto = string.IsNullOrWhiteSpace(Cabecalho) ? Conteudo : Cabecalho + ": " + Conteudo;
            if (!string.IsNullOrWhiteSpace(texto))
                gfx.DrawString(texto, RetanguloDesenhavel, FonteConteudo, AlinhamentoHorizontalConteudo, AlinhamentoVertical.Centro);
        }
    }

    /// <summary>
    /// A CampoAlinhado that never draws an outline.
    /// </summary>
    public class CampoAlinhadoSemBorda : CampoAlinhado
    {
        public CampoAlinhadoSemBorda(DanfeViewModel viewModel, string cabecalho, string conteudo, Estilo estilo, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Esquerda) : base(viewModel, cabecalho, conteudo, estilo, alinhamentoHorizontalConteudo)
        {
            PossuiContorno = false;
        }

        /// <summary>
        /// Because this is overridden, setting the flag has no effect, including the assignment
        /// ElementoBase's constructor makes from the view model.
        /// </summary>
        public override bool PossuiContorno { get => false; set { } }
    }

    /// <summary>
    /// A field whose content wraps over as many lines as its width needs; unless a height is set,
    /// the height follows the wrapped text.
    /// </summary>
    public class CampoMultilinha : Campo
    {
        private float? _height;

        public CampoMultilinha(DanfeViewModel viewModel, string cabecalho, string conteudo, Estilo estilo, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Esquerda) : base(viewModel, cabecalho, conteudo, estilo, alinhamentoHorizontalConteudo)
        {
            _height = null;
        }

        /// <summary>
        /// The heading takes one line of the heading font only when it is present, and
        /// DesenharConteudo cuts that much off the top before writing the content.
        /// </summary>
        private float AlturaCabecalho => string.IsNullOrWhiteSpace(Cabecalho) ? 0f : Estilo.FonteCampoCabecalho.AlturaLinha;

        public override float Height
        {
            get
            {
                if (_height.HasValue)
                    return _height.Value;
                // With no width yet, one line is assumed; otherwise the content wraps to the width
                // less both horizontal paddings. For example, 3 lines at line height 3 with a
                // 2-high heading and paddings of 0.25 and 0.15 give 2 + 9 + 0.4 = 11.4.
                int linhas = Width <= 0 ? 1 : Gfx.QuebrarLinhas(Conteudo ?? string.Empty, FonteConteudo, Width - 2 * Estilo.PaddingHorizontal).Count;
                return AlturaCabecalho + linhas * FonteConteudo.AlturaLinha + Estilo.PaddingSuperior + Estilo.PaddingInferior;
            }
            // Once a height is set it is kept; the computed height applies only while none has
            // been set.
            set => _height = value;
        }

        protected override void DesenharConteudo(Gfx gfx)
        {
            if (!string.IsNullOrWhiteSpace(Conteudo))
                gfx.DrawString(Conteudo, RetanguloDesenhavel.CutTop(AlturaCabecalho), FonteConteudo, AlinhamentoHorizontalConteudo, AlinhamentoVertical.Topo);
        }
    }
}
