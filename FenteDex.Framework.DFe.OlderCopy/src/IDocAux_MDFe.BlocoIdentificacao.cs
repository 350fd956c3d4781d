/*
 * Builds the top identification block in its constructor as one row of three columns: an emitente
 * column, a central column with the document title, number fields, barcode and access key, and a
 * QR code column. Heights are derived from AlturaLinha1 so that the emitente and central columns
 * end at the same height, and the QR column takes its height from the emitente column. The
 * page-count rectangle comes from the title element, which records it while it is drawn.
 */
using org.pdfclown.documents;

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
        private partial class MDFe_BlocoIdentificacao : BlocoBase
        {
            public const float LarguraCampoChaveNFe = 93F;

            /// <summary>
            /// Total height shared by the barcode, access key and authenticity message rows, and
            /// also the side length of the square MDFe_QrCode draws.
            /// </summary>
            public const float AlturaLinha1 = 30F;

            /// <summary>
            /// Kept as a field because RetanguloNumeroFolhas reads the rectangle this element
            /// records inside its Draw. Before drawing, that rectangle is an empty RectangleF,
            /// never null.
            /// </summary>
            private readonly MDFe_NumeroEmitente idMDFe;

            private readonly MDFe_IdentificacaoEmitente idEmitente;

            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Informa se esse bloco deve ser visto somente na primeira página de um documento com várias páginas.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;

            #region Construtor

            /// <summary>
            /// Construtor
            /// </summary>
            public MDFe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                //Cria os campos do bloco.
                idEmitente = new MDFe_IdentificacaoEmitente(Estilo, ViewModel);
                idMDFe = new MDFe_NumeroEmitente(Estilo, ViewModel) { Height = 8F };
                // The message embeds the outer class's UrlSiteMDFe constant.
                TextoSimples txtMensagemChaveAcesso = new TextoSimples(Estilo, "Consulta de autenticidade no portal nacional do MDF-e " + UrlSiteMDFe + " ou no site da Sefaz Autorizadora") { Height = 6.75F, AlinhamentoHorizontal = AlinhamentoHorizontal.Centro, AlinhamentoVertical = AlinhamentoVertical.Centro, TamanhoFonte = 7F };
                Campo campoChaveAcesso = new Campo("Chave de Acesso", Formatador.FormatarChaveAcesso(ViewModel.Vm_MDFe.ChaveAcesso), Estilo, AlinhamentoHorizontal.Centro) { Height = 6.75F };

                // The barcode gets what remains of AlturaLinha1 after the two text rows: 30 - 6.75
                // - 6.75 = 16.5. Barcode, key and message rows therefore span 30 together.
                Barcode128C barcode128C = new Barcode128C(ViewModel.Vm_MDFe.ChaveAcesso, Estilo, 75F) { Height = IDocAux_MDFe.MDFe_BlocoIdentificacao.AlturaLinha1 - txtMensagemChaveAcesso.Height - campoChaveAcesso.Height };

                #region Grupo_CentralSuperior

                Campo campoModelo = new Campo("Modelo", ViewModel.Vm_MDFe.Modelo, Estilo, AlinhamentoHorizontal.Centro);
                Campo campoSerie = new Campo("Serie", ViewModel.Vm_MDFe.Serie.ToString(), Estilo, AlinhamentoHorizontal.Centro);
                Campo campoNumero = new Campo("Numero", ViewModel.Vm_MDFe.Numero.ToString(), Estilo, AlinhamentoHorizontal.Centro);
                Campo campoFolhas = new Campo("Folha", string.Empty, Estilo, AlinhamentoHorizontal.Centro);

                Campo campoDataHoraEmissao = new Campo("Data e Hora Emissao", Formatador.FormatarDataHora(ViewModel.Vm_MDFe.DataHoraEmissao), Estilo, AlinhamentoHorizontal.Centro);

                FlexibleLine LinhaCampos2 = new FlexibleLine { Height = 6.75F };
                LinhaCampos2.ComElemento(campoModelo)
                            .ComElemento(campoSerie)
                            .ComElemento(campoNumero)
                            .ComElemento(campoFolhas)
                            .ComElemento(campoDataHoraEmissao)
                            .ComLarguras(14.3F, 12.9F, 19F, 13F, 0F);

                VerticalStack grupoCentralSuperior = new VerticalStack();
                // Stacked top to bottom; the child heights are 8 + 6.75 + 16.5 + 6.75 + 6.75 =
                // 44.75.
                grupoCentralSuperior.Add(idMDFe, LinhaCampos2, barcode128C, campoChaveAcesso, txtMensagemChaveAcesso);

                #endregion
                #region Grupo_SuperiorInferior

                LinhaCampos LinhaCampos1 = new LinhaCampos(Estilo) { Height = 6.75F };
                LinhaCampos1.ComCampo("Protocolo de autorização", ViewModel.Vm_MDFe.Protocolo, AlinhamentoHorizontal.Centro);
                LinhaCampos1.ComLarguras(0F);

                Campo campoMunicipioEnvio = new Campo("UF Carg.", ViewModel.Vm_MDFe.UFCargamento, Estilo, AlinhamentoHorizontal.Centro);
                Campo campoMunicipioDestino = new Campo("UF Desc.", ViewModel.Vm_MDFe.UFDescargamento, Estilo, AlinhamentoHorizontal.Centro);

                FlexibleLine LinhaCampos3 = new FlexibleLine { Height = 6.75F };
                LinhaCampos3.ComElemento(campoMunicipioEnvio)
                            .ComElemento(campoMunicipioDestino)
                            .ComLarguras(50F, 0F);

                // Matches the first three rows of the central column (8 + 6.75 + 16.5 = 31.25), so
                // the emitente box ends at the bottom of the barcode. The two 6.75 lines below it
                // line up with the key and message rows, and this column's children also sum to
                // 44.75.
                idEmitente.Height = idMDFe.Height + LinhaCampos2.Height + barcode128C.Height;
                VerticalStack grupoSuperiorInferior = new VerticalStack();
                grupoSuperiorInferior.Add(idEmitente, LinhaCampos3, LinhaCampos1);

                #endregion
                #region QrCode

                // The QR column takes the emitente column's height, so all three columns share one
                // row height.
                var linhaQrCode = new FlexibleLine { Height = grupoSuperiorInferior.Height };
                linhaQrCode.ComElemento(new MDFe_QrCode(ViewModel.Vm_MDFe.UrlConsultaQrCode, Estilo));
                linhaQrCode.ComLarguras(0);

                #endregion

                //Adiciona os campos ao bloco
                FlexibleLine LinhaBloco1 = new FlexibleLine { Height = grupoSuperiorInferior.Height };
                // Column order is emitente, central, QR code, with widths 0, 39 and 16 passed in
                // that order.
                LinhaBloco1.ComElemento(grupoSuperiorInferior).ComElemento(grupoCentralSuperior).ComElemento(linhaQrCode).ComLarguras(0, 39, 16);

                MainVerticalStack.Add(LinhaBloco1);
            }

            #endregion

            /// <summary>
            /// Representa o retangulo que ocupa o número das folhas.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas => idMDFe.RetanguloNumeroFolhas;
        }
    }
}
