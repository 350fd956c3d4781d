/*
 * Lays out the DACTE header block, which is positioned at the top and not limited to the first
 * page. Its main row has three columns. The left column holds the emitter identity plus the CT-e
 * type, service type, taker and globalised lines. The middle column holds the DACTE title, the
 * model/series/number row, the access-key barcode, the formatted key and the consultation text.
 * The right column shows the modal name over the QR code. Two full-width rows follow. The nested
 * element classes draw their own contents when Draw is called, and CTe_NumeroEmitente also records
 * the sheet-counter rectangle that the block exposes.
 */
using org.pdfclown.documents;
using System;
using System.Drawing;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe
{
    public partial class IDocAux_CTe : IDocAux
    {
        private class CTe_BlocoIdentificacao : BlocoBase
        {
            #region Variaveis Internas

            public const float LarguraCampoChaveNFe = 93f;
            /// <summary>
            /// Total height shared by the middle column's barcode, key and consultation rows; also
            /// the side of the square in which the QR image is drawn.
            /// </summary>
            public const float AlturaLinha1 = 30f;

            private CTe_NumeroEmitente idCTe;
            private CTe_IdentificacaoEmitente idEmitente;

            #endregion

            #region Propriedades

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }
            public override bool VisivelSomentePrimeiraPagina
            {
                get
                {
                    return false; //Mostra Sempre
                }
            }
            /// <summary>
            /// Meaningful only after idCTe has been drawn; until then CTe_NumeroEmitente holds the
            /// default empty rectangle.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas
            {
                get
                {
                    return idCTe.RetanguloNumeroFolhas;
                }
            }
            #endregion

            #region Construtores

            /// <summary>
            /// The middle column is built first because the barcode height and the emitter box
            /// height are derived from its row heights. The left and right columns are then sized
            /// to match.
            /// </summary>
            public CTe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                idEmitente = new CTe_IdentificacaoEmitente(Estilo, ViewModel);
                idCTe = new CTe_NumeroEmitente(Estilo, ViewModel) { Height = 8f };
                TextoSimples txtConsulta = new TextoSimples(Estilo, "Consulta de autenticidade no portal nacional do CT-e www.cte.fazenda.gov.br/portal ou no site da Sefaz Autorizadora")
                {
                    Height = LinhaCampos.AlturaPadrão - 3,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
                    AlinhamentoVertical = AlinhamentoVertical.Centro,
                    TamanhoFonte = 7
                };

                Campo cChave = new Campo("Chave de Acesso", Formatador.FormatarChaveAcesso(ViewModel.Vm_CTe.ChaveAcesso), Estilo, AlinhamentoHorizontal.Centro)
                {
                    Height = LinhaCampos.AlturaPadrão - 3
                };
                // Gets what is left of AlturaLinha1 after the consultation and key rows. For
                // example, with LinhaCampos.AlturaPadrão at 10 both rows are 7 high and the
                // barcode gets 30 − 7 − 7 = 16.
                Barcode128C barChave = new Barcode128C(ViewModel.Vm_CTe.ChaveAcesso, Estilo, 75f)
                {
                    Height = AlturaLinha1 - txtConsulta.Height - cChave.Height
                };
                Campo cModelo = new Campo("Modelo", ViewModel.Vm_CTe.Modelo, Estilo, AlinhamentoHorizontal.Centro); //Centro
                Campo cSerie = new Campo("Serie", ViewModel.Vm_CTe.Serie.ToString(), Estilo, AlinhamentoHorizontal.Centro);//Centro
                Campo cNumero = new Campo("Numero", ViewModel.Vm_CTe.Numero.ToString(), Estilo, AlinhamentoHorizontal.Centro);//Centro
                Campo cEmissao = new Campo("Data e Hora Emissao", Formatador.FormatarDataHora(ViewModel.Vm_CTe.DataHoraEmissao), Estilo, AlinhamentoHorizontal.Centro);//Centro
                Campo cFolha = new Campo("Folha", string.Empty, Estilo, AlinhamentoHorizontal.Centro); //Centro

                // Fields in the order model, series, number, sheet and issue date; ComLarguras
                // gives their widths in the same order, with 0 for the date.
                FlexibleLine linha2Ident = new FlexibleLine()
                {
                    Height = LinhaCampos.AlturaPadrão - 3
                }.ComElemento(cModelo).ComElemento(cSerie).ComElemento(cNumero).ComElemento(cFolha).ComElemento(cEmissao).ComLarguras(14.3f, 12.9f, 19f, 13f, 0f);

                VerticalStack emitenteStack = new VerticalStack();
                // Top-to-bottom order of the middle column: title, identity row, barcode,
                // formatted key, consultation text.
                emitenteStack.Add(idCTe, linha2Ident, barChave, cChave, txtConsulta);

                FlexibleLine lCTeTipoCTe = new LinhaCampos(Estilo) { Height = LinhaCampos.AlturaPadrão - 3 }.ComCampo("Tipo do CT-e", viewModel.Vm_CTe.TipoCTe, AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda
                FlexibleLine lCTeTpServico = new LinhaCampos(Estilo) { Height = LinhaCampos.AlturaPadrão - 3 }.ComCampo("Tipo do Serviço", viewModel.Vm_CTe.TipoServico, AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda

                FlexibleLine linha3Ident = new FlexibleLine()
                {
                    Height = LinhaCampos.AlturaPadrão - 3
                }.ComElemento(lCTeTipoCTe).ComElemento(lCTeTpServico).ComLarguras(50f, 0f);

                FlexibleLine lTomServ = new LinhaCampos(Estilo) { Height = LinhaCampos.AlturaPadrão - 3 }.ComCampo("Tomador do Serviço", viewModel.Vm_CTe.TomadorServico, AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda
                // Prints 1 - SIM when the flag is set, which CTe_ReadXml does whenever the
                // globalised indicator element is present.
                FlexibleLine lGloboCTe = new LinhaCampos(Estilo) { Height = LinhaCampos.AlturaPadrão - 3 }.ComCampo("Indicador de CT-e Globalizado",
                    viewModel.Vm_CTe.IsIndicadorCteGlobalizado ? "1 - SIM" : "0 - NÃO", AlinhamentoHorizontal.Esquerda).ComLarguras(0); //Esquerda

                FlexibleLine linha4Ident = new FlexibleLine()
                {
                    Height = LinhaCampos.AlturaPadrão - 3
                }.ComElemento(lTomServ).ComElemento(lGloboCTe).ComLarguras(50f, 0f);

                // Makes the emitter box as tall as the title, identity row and barcode together.
                // With the two (AlturaPadrão − 3) rows below it, the left column totals 8 + 30 +
                // (AlturaPadrão − 3), the same as the five rows of the middle column.
                idEmitente.Height = idCTe.Height + linha2Ident.Height + barChave.Height;

                VerticalStack identificacaoStack = new VerticalStack();
                identificacaoStack.Add(idEmitente, linha3Ident, linha4Ident);

                Campo mDacte = new Campo("Modal", ViewModel.Vm_CTe.Modal, Estilo, AlinhamentoHorizontal.Centro) { Height = 8f };
                // Takes the left column's height minus the 8-high modal field, so the right column
                // ends level with the other two.
                FlexibleLine mQrCode = new FlexibleLine()
                {
                    Height = identificacaoStack.Height - mDacte.Height
                }.ComElemento(new CTe_QrCode(ViewModel.Vm_CTe.UrlConsultaQrCode, Estilo)).ComLarguras(0);

                VerticalStack modalidadeStack = new VerticalStack();
                modalidadeStack.Add(mDacte, mQrCode);

                // Columns run left, middle, right with widths 0, 39 and 16, and the row height
                // comes from the left stack.
                FlexibleLine linhaPrincipal = new FlexibleLine()
                {
                    Height = identificacaoStack.Height,
                }.ComElemento(identificacaoStack).ComElemento(emitenteStack).ComElemento(modalidadeStack).ComLarguras(0f, 39f, 16f);
                MainVerticalStack.Add(linhaPrincipal);

                // Two full-width rows below the main row, each split into two equal halves.
                AdicionarLinhaCampos()
                    .ComCampo("Natureza da operação", ViewModel.Vm_CTe.NaturezaOperacao, AlinhamentoHorizontal.Esquerda)
                    .ComCampo("Protocolo de autorização", ViewModel.Vm_CTe.Protocolo, AlinhamentoHorizontal.Centro)
                    .ComLargurasIguais();

                AdicionarLinhaCampos()
                    .ComCampo("Origem da Prestação", ViewModel.Vm_CTe.Prestacao_Origem, AlinhamentoHorizontal.Esquerda)
                    .ComCampo("Destino da Prestação", ViewModel.Vm_CTe.Prestacao_Destino, AlinhamentoHorizontal.Esquerda)
                    .ComLargurasIguais();
            }
            #endregion

            #region Classes

            /// <summary>
            /// Draws the emitter's names, address and registration inside its box, with an optional
            /// square logo on the left.
            /// </summary>
            private class CTe_IdentificacaoEmitente : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public CTe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                /// <summary>
                /// Uses one rectangle for two text stacks. The names and address hang from the top,
                /// while CNPJ and IE sit at the base.
                /// </summary>
                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);
                    RectangleF retangleIdentificacaoEmitente = BoundingBox.InflatedRetangle(0.75f);

                    Fonte fonteEmitNome = Estilo.CriarFonteNegrito(12);
                    Fonte fonteEmitRSocial = Estilo.CriarFonteNegrito(8);
                    Fonte fonteEmitInf = Estilo.CriarFonteRegular(8);

                    // The logo is a square whose side equals the box height, and the text
                    // rectangle is cut by that width so the text is centred in what remains.
                    if (ViewModel.LogoMarca != null)
                    {
                        RectangleF retanguloLogo = new RectangleF(
                            retangleIdentificacaoEmitente.X,
                            retangleIdentificacaoEmitente.Y,
                            retangleIdentificacaoEmitente.Height,
                            retangleIdentificacaoEmitente.Height);
                        retangleIdentificacaoEmitente = retangleIdentificacaoEmitente.CutLeft(retangleIdentificacaoEmitente.Height);
                        gfx.ShowXObject(ViewModel.LogoMarca, retanguloLogo);
                    }

                    TextStack strEmitente = new TextStack(retangleIdentificacaoEmitente)
                    {
                        LineHeightScale = 1.0f
                    };

                    // The trade name goes through Formatador.ToUpperFirstLetter and then
                    // ToLineBreaks with a limit of 35. It is then split on newlines, so each piece
                    // becomes its own 12-point bold line; the legal name below gets the same
                    // treatment in 8-point bold.
                    foreach (string linhaNome in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_CTe.Emitente.NomeFantasia), 35).Split('\n'))
                    {
                        strEmitente.AddLine(linhaNome, fonteEmitNome);
                    }
                    foreach (string linhaRazao in Formatador.ToLineBreaks(Formatador.ToUpperFirstLetter(ViewModel.Vm_CTe.Emitente.RazaoSocial), 35).Split('\n'))
                    {
                        strEmitente.AddLine(linhaRazao, fonteEmitRSocial);
                    }
                    // Each of the three address lines is trimmed and drawn in the regular 8-point
                    // font, even when it is empty.
                    strEmitente.AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha1.Trim(), fonteEmitInf);
                    strEmitente.AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha2.Trim(), fonteEmitInf);
                    strEmitente.AddLine(ViewModel.Vm_CTe.Emitente.EnderecoLinha3.Trim(), fonteEmitInf);

                    strEmitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    strEmitente.AlinhamentoVertical = AlinhamentoVertical.Topo;
                    strEmitente.Draw(gfx, PossuiContorno, danfe);

                    TextStack strEmitente2 = new TextStack(retangleIdentificacaoEmitente)
                    {
                        LineHeightScale = 1.0f
                    };

                    // The CNPJ is trimmed before formatting; the IE is printed as stored.
                    strEmitente2.AddLine("CNPJ: " + Formatador.FormatarCpfCnpj(ViewModel.Vm_CTe.Emitente.CnpjCpf.Trim()), fonteEmitInf);
                    strEmitente2.AddLine("IE: " + ViewModel.Vm_CTe.Emitente.Ie, fonteEmitInf);

                    strEmitente2.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    strEmitente2.AlinhamentoVertical = AlinhamentoVertical.Base;
                    strEmitente2.Draw(gfx, PossuiContorno, danfe);
                }
            }

            /// <summary>
            /// Draws the DACTE title and subtitle at the top of the middle column and records the
            /// sheet-number rectangle.
            /// </summary>
            private class CTe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }
                public DanfeViewModel ViewModel { get; private set; }

                public CTe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);
                    RectangleF retangleIdentificacaoEmitente = BoundingBox.InflatedRetangle(1, 0.5f, 2.5f);

                    RectangleF retangle = retangleIdentificacaoEmitente;

                    Fonte fonteNfeCabecalho = Estilo.CriarFonteNegrito(12);
                    float alturaNfeCabecalho = fonteNfeCabecalho.AlturaLinha;
                    gfx.DrawString("DACTE", retangle, fonteNfeCabecalho,
                        AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);

                    // Moves below the title by its line height plus 0.5, so the subtitle does not
                    // touch it.
                    retangle = retangle.CutTop(alturaNfeCabecalho + 0.5f);

                    Fonte fonteNome = Estilo.CriarFonteRegular(7);

                    new TextStack(retangle)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo
                    }
                    .AddLine("Documento Auxiliar do Conhecimento de Tansporte Eletrônico", fonteNome)
                    .Draw(gfx, PossuiContorno, danfe);

                    // Starts 1.5 in from the left. Its top is Bottom − h + Height, where h is the
                    // counter font's line height, so the counter line ends one box height below
                    // this box's bottom.
                    RetanguloNumeroFolhas = new RectangleF(
                            retangleIdentificacaoEmitente.Left + 1.5f,
                            retangleIdentificacaoEmitente.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha + retangleIdentificacaoEmitente.Height,
                            retangleIdentificacaoEmitente.Width,
                            Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }

            /// <summary>
            /// Draws the QR image for the consultation URL. When the code is null or empty, nothing
            /// beyond the base element is drawn.
            /// </summary>
            private class CTe_QrCode : ElementoBase
            {
                public string Code { get; private set; }

                public CTe_QrCode(string code, Estilo estilo) : base(estilo)
                {
                    Code = code;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);
                    RectangleF retangleIdentEmitente = BoundingBox.InflatedRetangle(0.75f);
                    if (!string.IsNullOrEmpty(Code))
                    {
                        // The QrCode is created on the PDF document passed to Draw, and only its
                        // Logo XObject is placed. It goes in a 30 × 30 square offset by 0.5 and 2
                        // from the inflated box's corner.
                        QrCode qrBD = new QrCode(Code, danfe, Estilo, false);
                        if (qrBD.Logo != null)
                        {
                            RectangleF retanguloLogo = new RectangleF(
                                retangleIdentEmitente.X + 0.5f,
                                retangleIdentEmitente.Y + 2,
                                AlturaLinha1,
                                AlturaLinha1);

                            retangleIdentEmitente = retangleIdentEmitente.CutLeft(0);
                            gfx.ShowXObject(qrBD.Logo, retanguloLogo);
                        }
                    }
                }
            }

            #endregion
        }
    }
}
