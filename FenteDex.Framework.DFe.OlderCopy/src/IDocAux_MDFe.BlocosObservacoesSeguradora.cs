using org.pdfclown.documents;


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
        /// Base block with the cargo notes, followed by the footer from Utils.CreateRodape.
        /// </summary>
        private class MDFe_BlocoDadosObservacoes : BlocoBase
        {

            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Base;

            /// <summary>
            /// Informa se esse bloco deve ser visto somente na primeira página de um documento com várias páginas.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => "Observações";


            #region Construtor

            public MDFe_BlocoDadosObservacoes(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // ReadXml always sets Observacoes to empty and never fills it, so this block
                // prints the placeholder.
                var Carga = string.IsNullOrEmpty(viewModel.Vm_MDFe.Observacoes) ? "Carga sem observações" : viewModel.Vm_MDFe.Observacoes;

                // Bloco Informação da Carga
                var infoCarga = new CampoMultilinha(string.Empty, Carga, Estilo, AlinhamentoHorizontal.Esquerda);
                // Line height comes from the text and the value 143 passed to Utils.CalculeHeight.
                // Long text grows the block instead of being clipped by a fixed height.
                var LinhaBloco = new FlexibleLine { Height = Utils.CalculeHeight(Carga, 143) };
                LinhaBloco.ComElemento(infoCarga);
                LinhaBloco.ComLarguras(0);

                //Adiciona os campos ao bloco
                MainVerticalStack.Add(LinhaBloco);
                // The footer is part of this block, so it always prints right under the
                // observations.
                MainVerticalStack.Add(Utils.CreateRodape(BoundingBox.InflatedRetangle(0.75F), Estilo.CriarFonteNegrito(6)));
            }

            #endregion

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }
        }

        /// <summary>
        /// Base block listing the insurance lines built in ReadXml, one per group.
        /// </summary>
        private class MDFe_BlocoDadosSeguradora : BlocoBase
        {

            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Base;

            /// <summary>
            /// Informa se esse bloco deve ser visto somente na primeira página de um documento com várias páginas.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => "Seguro";


            #region Construtor

            public MDFe_BlocoDadosSeguradora(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Shows a placeholder when no insurance group produced text.
                var Seguro = string.IsNullOrEmpty(viewModel.Vm_MDFe.Seguros) ? "Carga sem seguros" : viewModel.Vm_MDFe.Seguros;

                // Bloco Informação do Seguro
                var infoSeg = new CampoMultilinha(string.Empty, Seguro, Estilo, AlinhamentoHorizontal.Esquerda);
                // Sized like the observations line, so several insurance lines grow the block.
                var LinhaBloco = new FlexibleLine { Height = Utils.CalculeHeight(Seguro, 143) };
                LinhaBloco.ComElemento(infoSeg);
                LinhaBloco.ComLarguras(0);

                //Adiciona os campos ao bloco
                MainVerticalStack.Add(LinhaBloco);
            }

            #endregion

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }
        }
    }
}
