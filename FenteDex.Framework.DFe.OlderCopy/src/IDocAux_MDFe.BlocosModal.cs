/*
 * Defines the modal summary block and four road-modal list blocks, all placed at the top of the
 * document. The summary shows document counts, weight and cargo value. Each list block adds a
 * plain header row of height 4, then one bold row of height 4 per item in a list that
 * MDFe_ReadXml.Modal_Rodoviario fills. Bloco_Todos builds the list blocks only in its default
 * (road) modal case, and only when the list a block reads has items.
 */
using System;
using System.Linq;

using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Representa o Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais.
    /// </summary>
    public partial class IDocAux_MDFe : IDocAux
    {
        /// <summary>
        /// Summary line with five equally weighted fields; its header names the modal from
        /// Vm_MDFe.Modal.
        /// </summary>
        private class MDFe_BlocoModal : BlocoBase
        {

            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => $"Modal {ViewModel.Vm_MDFe.Modal} de Carga";

            #region Construtor

            /// <summary>
            /// Builds its single line through AdicionarLinhaCampos from BlocoBase rather than
            /// through a FlexibleLine.
            /// </summary>
            public MDFe_BlocoModal(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                var linhaCampos1 = AdicionarLinhaCampos();
                // Counts come from the tag MDFe_ReadXml stores in CpfCnpj ("CTe", "NFe" or
                // "MDFe"), one entry per access key across every discharge municipality. A
                // manifest listing two NF-e and one CT-e shows 1, 2 and 0. The comparison is
                // exact, so any other tag counts in none of the three.
                linhaCampos1.ComCampo("Quantidade CT-e", ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "CTe").ToString(), AlinhamentoHorizontal.Centro)
                            .ComCampo("Quantidade NF-e", ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "NFe").ToString(), AlinhamentoHorizontal.Centro)
                            .ComCampo("Quantidade MDF-e", ViewModel.Vm_MDFe.Documentos.Count(a => a.CpfCnpj == "MDFe").ToString(), AlinhamentoHorizontal.Centro)
                            .ComCampo("Peso Total (KG)", Formatador.FormatarCasaDecimal(ViewModel.Vm_MDFe.PesoTotal, 2), AlinhamentoHorizontal.Direita)
                            .ComCampo("Valor Total da Carga", Formatador.FormatarCasaDecimal(ViewModel.Vm_MDFe.ValorTotal, 2), AlinhamentoHorizontal.Direita)
                            .ComLarguras(20, 20, 20, 20, 20);
            }

            #endregion
        }

        /// <summary>
        /// Lists each vehicle from Modal_Rodoviario_Veiculos: type, formatted plate and RNTRC code.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Veiculos : BlocoBase
        {
            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => $"Veiculo de tração e Reboque";

            #region Construtor

            public MDFe_BlocoModal_Rodoviario_Veiculos(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Header
                var LinhaBloco = new FlexibleLine { Height = 4 };
                // Header cells pass the column title as the value with an empty label, the same
                // way data rows pass their values, so titles and data fall into the same three
                // columns.
                LinhaBloco.ComElemento(new CampoAlinhado(string.Empty, "Tipo de Veiculo", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "Placa", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "RNTC", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComLarguras(33.3F, 33.3F, 0);
                MainVerticalStack.Add(LinhaBloco);


                // ReadXml adds the reboque before the tração vehicle, so rows follow that order.
                // Both rows show the same RNTRC, which stays unset when the XML has none.
                foreach (var item in viewModel.Vm_MDFe.Modal_Rodoviario_Veiculos)
                {
                    var tipoVeic = new CampoAlinhado(string.Empty, item.TipoVeiculo, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                    var placa = new CampoAlinhado(string.Empty, Formatador.FormatarPlaca(item.Placa), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                    var rntc = new CampoAlinhado(string.Empty, item.CodigoAntt, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };

                    // Widths repeat the header's 33.3, 33.3, 0 so each cell sits under its title;
                    // changing one set requires changing the other.
                    var linhaCampos = new FlexibleLine { Height = 4 };
                    linhaCampos.ComElemento(tipoVeic)
                               .ComElemento(placa)
                               .ComElemento(rntc)
                               .ComLarguras(33.3F, 33.3F, 0);
                    // Each row is appended after the header, so a manifest with only a tração
                    // vehicle gives two rows of height 4 in total.
                    MainVerticalStack.Add(linhaCampos);
                }
            }

            #endregion
        }

        /// <summary>
        /// Lists drivers and owners from Modal_Rodoviario_Condutores.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Condutor : BlocoBase
        {
            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => "Condutor/Proprietario";

            #region Construtor

            public MDFe_BlocoModal_Rodoviario_Condutor(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Header
                var LinhaBloco = new FlexibleLine { Height = 4 };
                LinhaBloco.ComElemento(new CampoAlinhado(string.Empty, "Tipo", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "CPF/CNPJ", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "Nome/Razão Social", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComLarguras(15, 15, 0);
                MainVerticalStack.Add(LinhaBloco);

                // The header row is added even when the list is empty; Bloco_Todos already leaves
                // this block out in that case.
                if (viewModel.Vm_MDFe.Modal_Rodoviario_Condutores.Count > 0)
                {
                    foreach (var item in viewModel.Vm_MDFe.Modal_Rodoviario_Condutores)
                    {
                        // The Tipo column shows NomeFantasia, which ReadXml sets to the literal
                        // "Condutor" or "Proprietario" rather than to a company name.
                        var tipoVeic = new CampoAlinhado(string.Empty, item.NomeFantasia, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                        // CnpjCpf holds whichever of CNPJ or CPF was present, because ReadXml
                        // concatenates the two; ToCpfCnpj formats the combined string.
                        var tipoCPFCNPJ = new CampoAlinhado(string.Empty, item.CnpjCpf.ToCpfCnpj(), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                        var nome = new CampoAlinhado(string.Empty, item.RazaoSocial, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };

                        // Widths 15, 15, 0 must stay in step with the header row above.
                        var linhaCampos = new FlexibleLine { Height = 4 };
                        linhaCampos.ComElemento(tipoVeic)
                                   .ComElemento(tipoCPFCNPJ)
                                   .ComElemento(nome)
                                   .ComLarguras(15, 15, 0);
                        MainVerticalStack.Add(linhaCampos);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Lists each contracting party's CPF or CNPJ in a single column.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Contratantes : BlocoBase
        {
            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => "Contratantes";

            #region Construtor

            public MDFe_BlocoModal_Rodoviario_Contratantes(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Header
                var LinhaBloco = new FlexibleLine { Height = 4 };
                LinhaBloco.ComElemento(new CampoAlinhado(string.Empty, "CPF/CNPJ", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComLarguras(0);
                MainVerticalStack.Add(LinhaBloco);

                // Same pattern as the other lists: the header always comes first, and rows follow
                // only when the list has entries.
                if (viewModel.Vm_MDFe.Modal_Rodoviario_Contratantes.Count > 0)
                {
                    foreach (var item in viewModel.Vm_MDFe.Modal_Rodoviario_Contratantes)
                    {
                        // CnpjCpf is the concatenation of the contratante's Cnpj and Cpf made in
                        // ReadXml; when only one is set, the other adds nothing.
                        var cpfCNPJ = new CampoAlinhado(string.Empty, item.CnpjCpf.ToCpfCnpj(), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };

                        var linhaCampos = new FlexibleLine { Height = 4 };
                        linhaCampos.ComElemento(cpfCNPJ)
                                   .ComLarguras(0);
                        MainVerticalStack.Add(linhaCampos);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Lists toll voucher entries from Modal_Rodoviario_Pedagios in three columns.
        /// </summary>
        private class MDFe_BlocoModal_Rodoviario_Pedagios : BlocoBase
        {
            /// <summary>
            /// Posição do bloco no documento.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Cabeçalho do bloco.
            /// </summary>
            public override string Cabecalho => "Vale Pedágio";

            #region Construtor

            public MDFe_BlocoModal_Rodoviario_Pedagios(DanfeViewModel viewModel, Estilo estilo) : base(viewModel, estilo)
            {
                // Header
                var LinhaBloco = new FlexibleLine { Height = 4 };
                LinhaBloco.ComElemento(new CampoAlinhado(string.Empty, "Responsavel CPF/CNPJ", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "Fornecedor CNPJ", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComElemento(new CampoAlinhado(string.Empty, "N Comprovante", Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4 })
                          .ComLarguras(33.3F, 33.3F, 0);
                MainVerticalStack.Add(LinhaBloco);

                if (viewModel.Vm_MDFe.Modal_Rodoviario_Pedagios.Count > 0)
                {
                    foreach (var item in viewModel.Vm_MDFe.Modal_Rodoviario_Pedagios)
                    {
                        // EmpresaViewModel fields are reused as carriers: CnpjCpf holds the paying
                        // CNPJ/CPF, Ie holds the supplier CNPJ and CRT holds the voucher number,
                        // exactly as ReadXml stores them. These three lines and that mapping must
                        // change together.
                        var tipoVeic = new CampoAlinhado(string.Empty, item.CnpjCpf.ToCpfCnpj(), Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                        var cnpjFonec = new CampoAlinhado(string.Empty, item.Ie, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };
                        var numeroComp = new CampoAlinhado(string.Empty, item.CRT, Estilo, AlinhamentoHorizontal.Esquerda, AlinhamentoHorizontal.Esquerda) { Height = 4f, IsNegrito = true };

                        // Widths match the header's 33.3, 33.3, 0.
                        var linhaCampos = new FlexibleLine { Height = 4 };
                        linhaCampos.ComElemento(tipoVeic)
                                   .ComElemento(cnpjFonec)
                                   .ComElemento(numeroComp)
                                   .ComLarguras(33.3F, 33.3F, 0);
                        // One row per voucher, so with n vouchers the block's stack holds n + 1
                        // rows of height 4.
                        MainVerticalStack.Add(linhaCampos);
                    }
                }
            }

            #endregion
        }
    }
}
