using System.Drawing;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Blocos
{
    /// <summary>
    /// A horizontal section of the printout as wide as the sheet: an optional title line and a
    /// vertical stack of elements. Danfe places blocks at the top or the bottom of each page.
    /// </summary>
    public abstract class BlocoBase : ElementoBase
    {
        protected BlocoBase(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(estilo, viewModel)
        {
            IsPaintLoop = isPaintLoop;
            // A block draws no outline of its own; its fields do.
            PossuiContorno = false;
            MainVerticalStack = new VerticalStack(viewModel);
            Width = widhtFolha;
            if (!string.IsNullOrEmpty(Cabecalho))
                _cabecalhoBloco = new CabecalhoBloco(viewModel, estilo, Cabecalho, AlinhamentoHorizontal.Esquerda);
        }

        public bool IsPaintLoop { get; }

        public VerticalStack MainVerticalStack { get; }

        private readonly CabecalhoBloco _cabecalhoBloco;

        public abstract PosicaoBloco Posicao { get; }

        public virtual string Cabecalho => null;

        public virtual bool VisivelSomentePrimeiraPagina => true;

        /// <summary>Where the page number goes, for the block that has a place for it.</summary>
        public virtual RectangleF? RetanguloNumeroFolhas => null;

        private float AlturaCabecalho => _cabecalhoBloco?.Height ?? 0f;

        public override float Height
        {
            get => AlturaCabecalho + MainVerticalStack.Height;
            set { }
        }

        public LinhaCampos AdicionarLinhaCampos()
        {
            var linha = new LinhaCampos(ViewModel, Estilo) { Height = Utils.CampoAltura };
            MainVerticalStack.Add(linha);
            return linha;
        }

        public override void Draw(Gfx gfx)
        {
            base.Draw(gfx);
            if (_cabecalhoBloco != null)
            {
                _cabecalhoBloco.SetPosition(X, Y);
                _cabecalhoBloco.Width = Width;
                _cabecalhoBloco.Draw(gfx);
            }
            MainVerticalStack.SetPosition(X, Y + AlturaCabecalho);
            MainVerticalStack.Width = Width;
            MainVerticalStack.Draw(gfx);
        }
    }
}
