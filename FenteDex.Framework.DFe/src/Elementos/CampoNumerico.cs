using System.Drawing;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Elementos
{
    /// <summary>
    /// Numeric form field: an upper-case heading at the top-left and a formatted value at the
    /// bottom, both inside the same padded box.
    /// </summary>
    internal class CampoNumerico : ElementoBase
    {
        /// <summary>
        /// Casar decimais exibidas no campo.
        /// </summary>
        public int CasasDecimais { get; set; }

        /// <summary>
        /// Texto exibido no cabecalho.
        /// </summary>
        public string Cabecalho { get; set; }

        /// <summary>
        /// Texto exibido no conteudo.
        /// </summary>
        public double? Conteudo { get; set; }

        /// <summary>
        /// Alinhamento horizontal que sera aplicado no conteudo.
        /// </summary>
        public AlinhamentoHorizontal AlinhamentoHorizontalConteudo { get; set; }

        /// <summary>
        /// Indica se a fonte do cabecalho deve ser negrito.
        /// </summary>
        public bool IsCabecalhoNegrito { get; set; }

        /// <summary>
        /// Indica se a fonte do conteudo deve ser negrito.
        /// </summary>
        public bool IsConteudoNegrito { get; set; }

        /// <summary>
        /// The bounding box shrunk by the style's paddings. The heading and the value share this
        /// box, so only their vertical alignment keeps them apart.
        /// </summary>
        public RectangleF RetanguloDesenhavel => BoundingBox.InflatedRetangle(
                topo: Estilo.PaddingSuperior,
                base_: Estilo.PaddingInferior,
                horizonal: Estilo.PaddingHorizontal
               );

        /// <summary>
        /// Construtor da Classe.
        /// </summary>
        /// <param name="cabecalho"></param>
        /// <param name="conteudo"></param>
        /// <param name="estilo"></param>
        /// <param name="casasDecimais"></param>
        /// <param name="alinhamentoHorizontalConteudo"></param>
        public CampoNumerico(DanfeViewModel viewModel, string cabecalho, double? conteudo, Estilo estilo, int casasDecimais = 2, AlinhamentoHorizontal alinhamentoHorizontalConteudo = AlinhamentoHorizontal.Direita) : base(estilo, viewModel)
        {
            this.Cabecalho = cabecalho;
            this.Conteudo = conteudo;
            this.AlinhamentoHorizontalConteudo = alinhamentoHorizontalConteudo;
            // Both fonts default to bold. Callers clear these flags after construction to get
            // regular text.
            IsCabecalhoNegrito = true;
            IsConteudoNegrito = true;
            this.CasasDecimais = casasDecimais;
        }

        protected void DesenharCabecalho(Gfx gfx)
        {
            Fonte fonte = IsCabecalhoNegrito ? Estilo.FonteCampoCabecalhoNegrito : Estilo.FonteCampoCabecalho;
            // A null or whitespace-only heading draws nothing, but the base drawing still happens.
            if (!string.IsNullOrWhiteSpace(this.Cabecalho))
                gfx.DrawString(this.Cabecalho.ToUpper(), RetanguloDesenhavel, fonte, horizontalAlign: AlinhamentoHorizontal.Esquerda, verticalAlign: AlinhamentoVertical.Topo);
        }

        protected void DesenharConteudo(Gfx gfx)
        {
            // Uses the "N" format with CasasDecimais digits. For example, 1234.5 with 2 decimals
            // gives 1,234.50 under the invariant culture; Formatador.Cultura decides the
            // separators. A null value gives null and the field is left empty, while zero prints
            // as 0.00.
            string conteudo = this.Conteudo.HasValue ? this.Conteudo.Value.ToString($"N{CasasDecimais}", Formatador.Cultura) : null;
            if (string.IsNullOrWhiteSpace(conteudo))
                return;

            RectangleF retanguloConteudo = RetanguloDesenhavel;

            Fonte fonte = IsConteudoNegrito ? Estilo.FonteCampoConteudoNegrito : Estilo.FonteCampoConteudo;

            // The value is bottom-aligned so it stays below the top-aligned heading.
            gfx.DrawString(conteudo, retanguloConteudo, fonte, horizontalAlign: this.AlinhamentoHorizontalConteudo, verticalAlign: AlinhamentoVertical.Base);
        }

        public override void Draw(Gfx gfx)
        {
            // The base drawing comes first so the heading and value are painted over it.
            base.Draw(gfx);
            DesenharCabecalho(gfx);
            DesenharConteudo(gfx);
        }
    }
}
