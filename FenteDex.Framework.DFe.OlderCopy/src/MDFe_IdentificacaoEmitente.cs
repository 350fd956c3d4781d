using org.pdfclown.documents;

using System;
using System.Drawing;

using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Representa o Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    public partial class IDocAux_MDFe : IDocAux
    {

        private partial class MDFe_BlocoIdentificacao
        {
            /// <summary>
            /// Left box of the identification block holding the logo, names, address, CNPJ and IE.
            /// </summary>
            private class MDFe_IdentificacaoEmitente : ElementoBase
            {
                /// <summary>
                /// Objeto ViewModel
                /// </summary>
                public DanfeViewModel ViewModel { get; private set; }

                #region Construtor

                /// <summary>
                /// Construtor.
                /// </summary>
                /// <param name="estilo">Estilo visual.</param>
                /// <param name="viewModel">Objeto ViewModel</param>
                public MDFe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                #endregion
                #region Override

                /// <summary>
                /// Desenha na página PDF.
                /// </summary>
                /// <param name="gfx">Superficie de desenho.</param>
                /// <param name="PossuiContorno">Indica se esse elemento deve ser desenhado com contorno de caixa ou sem.</param>
                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    //Desenha o retângulo do elemento.
                    base.Draw(gfx, PossuiContorno, danfe);

                    //Aplica um contorno interno nas dimensões do retângulo.
                    RectangleF cont = BoundingBox.InflatedRetangle(0.75F);

                    //Cria as fontes a serem usadas.
                    Fonte fonteEmitenteNomeFantasia = Estilo.CriarFonteNegrito(12);
                    Fonte fonteEmitenteRazaoSocial = Estilo.CriarFonteNegrito(8);
                    Fonte fonteEmitenteCalmo = Estilo.CriarFonteRegular(8);

                    //Se existir um logo de empresa, cria um retângulo a partir da esquerda, com tamanho igual à altura do bloco e o desenha.
                    if (ViewModel.LogoMarca != null)
                    {
                        // The logo is a square as tall as the inner box, and the text area shrinks
                        // by that width.
                        var retangleLogo = new RectangleF(cont.X, cont.Y, cont.Height, cont.Height);
                        cont = cont.CutLeft(cont.Height);
                        gfx.ShowXObject(ViewModel.LogoMarca, retangleLogo);
                    }

                    //Cria um grupo de linhas de texto.
                    TextStack textoEmitenteDadosFantasia = new TextStack(cont) { LineHeightScale = 1.0F };

                    //Cria o texto do nome fantasia com quebras de linha, e adiciona as linhas ao bloco anterior.
                    var razaoSocialQuebrada = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_MDFe.Emitente.NomeFantasia), 35);
                    // Trade name wrapped at 35 characters. Each line is added separately so the
                    // stack can size them.
                    foreach (string linhaTexto in razaoSocialQuebrada.Split('\n'))
                    {
                        textoEmitenteDadosFantasia.AddLine(linhaTexto, fonteEmitenteNomeFantasia);
                    }

                    //Cria o texto da razão social com quebras de linha, e adiciona as linhas ao bloco anterior.
                    var razaoSocialQuebrada2 = Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_MDFe.Emitente.RazaoSocial), 35);
                    // Legal name wrapped at 35 characters the same way, in a smaller bold font.
                    foreach (string linhaTexto in razaoSocialQuebrada2.Split('\n'))
                    {
                        textoEmitenteDadosFantasia.AddLine(linhaTexto, fonteEmitenteRazaoSocial);
                    }

                    //Cria um bloco com os dados de endereço do emitente.
                    textoEmitenteDadosFantasia.AddLine(ViewModel.Vm_MDFe.Emitente.EnderecoLinha1.Trim(), fonteEmitenteCalmo)
                                 .AddLine(ViewModel.Vm_MDFe.Emitente.EnderecoLinha2.Trim(), fonteEmitenteCalmo)
                                 .AddLine(ViewModel.Vm_MDFe.Emitente.EnderecoLinha3.Trim(), fonteEmitenteCalmo);

                    //Adiciona os textos ao grupo de textos.
                    textoEmitenteDadosFantasia.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    textoEmitenteDadosFantasia.AlinhamentoVertical = AlinhamentoVertical.Topo;
                    textoEmitenteDadosFantasia.Draw(gfx, PossuiContorno, danfe);

                    //Cria um bloco de texto com os dados de CNPJ e IE.
                    TextStack dataEmitenteIdentidadeTributo = new TextStack(cont) { LineHeightScale = 1.0F };
                    // Both the CNPJ and the IE pass through FormatarCpfCnpj.
                    dataEmitenteIdentidadeTributo.AddLine($"CNPJ: {Formatador.FormatarCpfCnpj(ViewModel.Vm_MDFe.Emitente.CnpjCpf.Trim())}", fonteEmitenteCalmo)
                                                 .AddLine($"IE: {Formatador.FormatarCpfCnpj(ViewModel.Vm_MDFe.Emitente.Ie.Trim())}", fonteEmitenteCalmo);
                    dataEmitenteIdentidadeTributo.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    // Anchored to the bottom of the same area, while the names stack from the top.
                    dataEmitenteIdentidadeTributo.AlinhamentoVertical = AlinhamentoVertical.Base;
                    dataEmitenteIdentidadeTributo.Draw(gfx, PossuiContorno, danfe);
                }

                #endregion
            }
        }
    }
}
