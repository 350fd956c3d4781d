/*
 * Turns an NF-e XML of model 55 into a DanfeViewModel and supplies the blocks and item table that
 * lay out its A4 DANFE. ReadXml must run first. It calls RecreatePdfDocument, which creates the
 * PDF document and the default style that every block method passes on; calling those methods
 * earlier hands them a null style. Bloco_Todos returns the identification, recipient, tax and
 * additional-data blocks, while the stub comes from Bloco_Canhoto and the item table from
 * Bloco_Produtos. Each block is a private nested class that builds all its rows in its constructor
 * from the view model, so the model must be complete before any block is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// The A4 DANFE of an NF-e (model 55): issuer and key at the top, recipient and totals, the
    /// item table across as many sheets as it needs, and the additional data at the bottom.
    /// </summary>
    public class IDocAux_NFe : IDocAux
    {
        /// <summary>
        /// Compared with ide.mod as a string; ReadXml rejects every other model.
        /// </summary>
        private const string Modelo = "55";

        /// <summary>
        /// A new list is built on each read, holding portrait and landscape; Bloco_Todos checks the
        /// view model's orientation against it.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao> { Orientacao.Retrato, Orientacao.Paisagem };

        /// <summary>
        /// Null until RecreatePdfDocument runs. Every block and the item table receive this same
        /// style.
        /// </summary>
        private Estilo EstiloPadrao { get; set; }

        /// <summary>
        /// Replaced, together with PdfDocument, by every RecreatePdfDocument call, and so by every
        /// ReadXml.
        /// </summary>
        public org.pdfclown.files.File File { get; private set; }

        public org.pdfclown.documents.Document PdfDocument { get; private set; }

        /// <summary>
        /// Always an empty list, so no XML status is offered for this document type.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML>();

        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha)
        {
            // An orientation outside the list fails here, before any block is built.
            if (!OrientacaosDisponiveis.Contains(viewModel.Orientacao))
                throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade NFe!");
            // Blocks are built in this order with the same style and sheet width. The stub is not
            // part of this list.
            return new List<BlocoBase>
            {
                Utils.AdicionarBloco<NFe_BlocoIdentificacao>(viewModel, EstiloPadrao, widhtFolha),
                Utils.AdicionarBloco<NFe_BlocoDestinatario>(viewModel, EstiloPadrao, widhtFolha),
                Utils.AdicionarBloco<NFe_BlocoCalculoImposto>(viewModel, EstiloPadrao, widhtFolha),
                Utils.AdicionarBloco<NFe_BlocoDadosAdicionais>(viewModel, EstiloPadrao, widhtFolha),
            };
        }

        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha) => Utils.AdicionarBloco<NFe_BlocoCanhoto>(viewModel, EstiloPadrao, widhtFolha);

        /// <summary>
        /// The table gets its position and size from the element only when Draw is called.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha) => new NFe_TabelaProdutos(viewModel, EstiloPadrao);

        /// <summary>
        /// Event printouts are not offered for this document, so any call throws
        /// NotSupportedException.
        /// </summary>
        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel, float widhtFolha) => throw new NotSupportedException();

        /// <summary>
        /// Returns an empty string for every status.
        /// </summary>
        public string Xml(StatusXML status) => string.Empty;

        public void RecreatePdfDocument(Orientacao orientacao)
        {
            File = new org.pdfclown.files.File();
            PdfDocument = File.Document;
            // The style is built on the new document, so it is rebuilt each time the document is
            // replaced.
            EstiloPadrao = Utils.CriarEstiloNew(PdfDocument, false, 5.75f, 8f);
        }

        /// <summary>
        /// Reads an nfeProc (or a bare NFe) of model 55. Numbers in the XML use a dot as the decimal
        /// separator.
        /// </summary>
        public DanfeViewModel ReadXml(string xml, Orientacao orientacao)
        {
            // Every read starts with a fresh PDF document and style, so one instance can read
            // several XMLs in turn.
            RecreatePdfDocument(orientacao);
            // The XML is first read as an nfeProc, and read again as a bare NFe when that gives no
            // NFe. Only the first read can supply the authorisation protocol.
            var proc = Utils.UnSerializer<NFeProc_Root>(xml);
            var nfe = proc?.NFe ?? Utils.UnSerializer<NFe_Root>(xml);
            // Neither shape held NF-e data, so the read stops here.
            var inf = nfe?.Dados ?? throw new InvalidOperationException("O Xml não contém uma NF-e.");
            // Only model 55 passes. For example, an NFC-e with mod 65 throws
            // NotSupportedException.
            if (inf.Identificacao.mod != Modelo)
                throw new NotSupportedException("Modelo difere de 55 (NFe) para este documento.");

            var model = new DanfeViewModel(orientacao);
            var vm = model.vm_NFeNFCe;
            var ide = inf.Identificacao;
            // int.Parse and long.Parse throw when these fields are missing or not plain integers,
            // so a malformed identification stops the whole read.
            model.TipoAmbiente = int.Parse(ide.tpAmb);
            model.TipoNF = int.Parse(ide.tpNF);
            model.VersionXml = inf.versao;
            model.Sistema = ide.verProc;
            // The Id attribute is "NFe" followed by the 44-digit key, so removing the prefix
            // leaves the key alone. A missing Id gives an empty key.
            vm.ChaveAcesso = (inf.Id ?? string.Empty).Replace("NFe", string.Empty);
            vm.NfNumero = long.Parse(ide.nNF);
            vm.NfSerie = long.Parse(ide.serie);
            vm.NfModelo = long.Parse(ide.mod);
            vm.NaturezaOperacao = ide.natOp;
            // The code is cast without a check, so a tpEmis that FormaEmissao does not name still
            // becomes an unnamed enum value.
            vm.TipoEmissao = (FormaEmissao)int.Parse(ide.tpEmis);
            // DateTimeOffset.DateTime keeps the clock time written in the XML and drops the UTC
            // offset, so the time is not converted to this machine's zone.
            if (!string.IsNullOrEmpty(ide.dhEmi))
                vm.DataHoraEmissao = DateTimeOffset.Parse(ide.dhEmi).DateTime;
            if (!string.IsNullOrEmpty(ide.dhSaiEnt))
                vm.DataSaidaEntrada = DateTimeOffset.Parse(ide.dhSaiEnt).DateTime;

            // Only the first protocol is used, and only when the XML was an nfeProc; otherwise the
            // protocol fields stay unset.
            var prot = proc?.Protocolo?.FirstOrDefault()?.infProt;
            if (prot != null)
            {
                vm.Protocolo = prot.Protocolo;
                vm.DataHoraRecto = DateTimeOffset.Parse(prot.DataRecebimento).DateTime;
                // The display text is the protocol number, then " - ", then the formatted receipt
                // time.
                vm.ProtocoloComDtHr = prot.Protocolo + " - " + Formatador.FormatarDataHora(vm.DataHoraRecto);
            }

            var e = inf.Emitente;
            // The CNPJ wins over the CPF when both are given. Every address field is read
            // null-safely, so an issuer without an address still maps, with blank fields.
            vm.Emitente = new EmpresaViewModel
            {
                RazaoSocial = e.xNome, NomeFantasia = e.xFant, CnpjCpf = e.CNPJ ?? e.CPF, Ie = e.IE, IeSt = e.IEST, IM = e.IM, CRT = e.CRT,
                EnderecoLogadrouro = e.Endereco?.xLgr, EnderecoNumero = e.Endereco?.nro, EnderecoComplemento = e.Endereco?.xCpl,
                EnderecoBairro = e.Endereco?.xBairro, Municipio = e.Endereco?.xMun, EnderecoUf = e.Endereco?.UF, EnderecoCep = e.Endereco?.CEP,
                Telefone = e.Endereco?.fone, Pais = e.Endereco?.xPais,
            };
            var d = inf.Destinatario;
            // With no recipient element, the model keeps its default Destinatario;
            // NFe_BlocoDestinatario covers a null one with an empty model.
            if (d != null)
                vm.Destinatario = new EmpresaViewModel
                {
                    RazaoSocial = d.xNome, CnpjCpf = d.CNPJ ?? d.CPF, Ie = d.IE, Email = d.email,
                    EnderecoLogadrouro = d.Endereco?.xLgr, EnderecoNumero = d.Endereco?.nro, EnderecoComplemento = d.Endereco?.xCpl,
                    EnderecoBairro = d.Endereco?.xBairro, Municipio = d.Endereco?.xMun, EnderecoUf = d.Endereco?.UF, EnderecoCep = d.Endereco?.CEP,
                    Telefone = d.Endereco?.fone, Pais = d.Endereco?.xPais,
                };

            // A missing item list gives a DANFE with no items rather than an error.
            foreach (var det in inf.ProdutosServicos ?? new List<NFe_H>())
            {
                // The ICMS group has one property per tax variant. Reflection reads each property
                // and keeps the first value that is an ICMS_Base, or null when none is.
                var icms = det.Imposto?.ICMS?.GetType().GetProperties().Select(p => p.GetValue(det.Imposto.ICMS) as ICMS_Base).FirstOrDefault(i => i != null);
                // O/CST joins origin, CST and CSOSN, and a null part adds nothing. Origin 0 with
                // CST 00 gives "000"; origin 0 with CSOSN 102 gives "0102". Without an ICMS group
                // the ICMS values are 0. CFOP "5102" becomes 5102.
                vm.Produtos.Add(new ProdutoViewModel
                {
                    CodigoItem = int.Parse(det.nItem),
                    Codigo = det.Produto.cProd,
                    Descricao = det.Produto.xProd,
                    InformacoesAdicionais = det.InformacoesAdicionais,
                    Ncm = det.Produto.NCM,
                    Cest = det.Produto.CEST,
                    Cfop = int.Parse(det.Produto.CFOP),
                    Unidade = det.Produto.uCom,
                    Quantidade = det.Produto.qCom.ToDouble(),
                    ValorUnitario = det.Produto.vUnCom.ToDouble(),
                    ValorTotal = det.Produto.vProd.ToDouble(),
                    ValorDesconto = det.Produto.vDesc.ToDouble(),
                    OCst = icms == null ? null : icms.orig + icms.CST + icms.CSOSN,
                    BaseIcms = icms?.vBC.ToDouble() ?? 0,
                    ValorIcms = icms?.vICMS.ToDouble() ?? 0,
                    AliquotaIcms = icms?.pICMS.ToDouble() ?? 0,
                    IsCombustivel = det.Produto.Combustiveis != null,
                    EncInicial = det.Produto.Combustiveis?.encerrante?.vEncIni.ToDouble() ?? 0,
                    EncFinal = det.Produto.Combustiveis?.encerrante?.vEncFin.ToDouble() ?? 0,
                });
            }

            // Totals are copied only when ICMSTot is present; otherwise CalculoImposto keeps the
            // values it was created with.
            var tot = inf.Totais?.ICMSTot;
            if (tot != null)
            {
                var c = vm.CalculoImposto;
                c.BaseCalculoIcms = tot.vBC.ToDouble(); c.ValorIcms = tot.vICMS.ToDouble();
                c.BaseCalculoIcmsSt = tot.vBCST.ToDouble(); c.ValorIcmsSt = tot.vST.ToDouble();
                c.ValorTotalProdutos = tot.vProd.ToDouble(); c.ValorFrete = tot.vFrete.ToDouble(); c.ValorSeguro = tot.vSeg.ToDouble();
                c.Desconto = tot.vDesc.ToDouble(); c.OutrasDespesas = tot.vOutro.ToDouble(); c.ValorIpi = tot.vIPI.ToDouble();
                c.ValorTotalNota = tot.vNF.ToDouble(); c.ValorAproximadoTributos = tot.vTotTrib.ToDouble();
            }
            // Either text may be null; NFe_BlocoDadosAdicionais drops blank ones when it joins
            // them.
            vm.InformacoesComplementar = inf.InformacoesAdicionais?.infCpl;
            vm.InformacoesFisco = inf.InformacoesAdicionais?.infAdFisco;
            return model;
        }

        /// <summary>
        /// The receipt stub has three parts: the receipt text beside the note number and series, a
        /// row left empty for the date and the receiver's signature, and a dashed line under it.
        /// </summary>
        private class NFe_BlocoCanhoto : BlocoBase
        {
            public NFe_BlocoCanhoto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var vm = viewModel.vm_NFeNFCe;
                // The number is padded to nine digits and the series to three: number 123 with
                // series 1 prints as "Nº 000000123 Série 001".
                AdicionarLinhaCampos().ComCampo(null, vm.TextoRecebimento(viewModel.Orientacao), AlinhamentoHorizontal.Esquerda)
                    .ComCampo("NF-e", string.Format("Nº {0:000000000} Série {1:000}", vm.NfNumero, vm.NfSerie), AlinhamentoHorizontal.Centro).ComLarguras(0, 22);
                // Both fields have null content, leaving empty boxes to be filled in by hand.
                AdicionarLinhaCampos().ComCampo("Data de recebimento", null).ComCampo("Identificação e assinatura do recebedor", null).ComLarguras(22, 0);
                MainVerticalStack.Add(new LinhaTracejada(viewModel, 1f));
            }

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
        }

        private class NFe_BlocoIdentificacao : BlocoBase
        {
            /// <summary>
            /// Kept as a field so RetanguloNumeroFolhas can read the DANFE field's position and
            /// size whenever it is asked. The sheet-number box is 3.5 mm tall and starts 4 mm above
            /// the field's bottom.
            /// </summary>
            private readonly CampoMultilinha danfe;

            /// <summary>The sheet number goes under the DANFE title.</summary>
            public override System.Drawing.RectangleF? RetanguloNumeroFolhas => new System.Drawing.RectangleF(danfe.X, danfe.Y + danfe.Height - 4f, danfe.Width, 3.5f);

            public NFe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var vm = viewModel.vm_NFeNFCe;
                // The issuer box stacks the name and three address lines. string.Join treats null
                // as empty, so a missing line shows as a blank line.
                var emitente = new CampoMultilinha(viewModel, "Identificação do emitente", string.Join("\n", vm.Emitente.RazaoSocial, vm.Emitente.EnderecoLinha1, vm.Emitente.EnderecoLinha2, vm.Emitente.EnderecoLinha3), estilo, AlinhamentoHorizontal.Centro);
                // TipoNF 0 prints "0 - Entrada", and any other value prints "Saída", for example
                // "1 - Saída". Number and series are padded as in the stub.
                danfe = new CampoMultilinha(viewModel, null, string.Format("DANFE\nDocumento Auxiliar da Nota Fiscal Eletrônica\n{0} - {1}\nNº {2:000000000}\nSérie {3:000}", viewModel.TipoNF, viewModel.TipoNF == 0 ? "Entrada" : "Saída", vm.NfNumero, vm.NfSerie), estilo, AlinhamentoHorizontal.Centro);
                // The key column stacks three parts: an 11 mm tall barcode of the access key, the
                // key as Formatador formats it, and a 6 mm non-bold line on where to check it.
                var chave = new VerticalStack(viewModel).Add(
                    new Barcode128C(viewModel, vm.ChaveAcesso, estilo, 75f) { Height = 11f },
                    new CampoMultilinha(viewModel, "Chave de acesso", Formatador.FormatarChaveAcesso(vm.ChaveAcesso), estilo, AlinhamentoHorizontal.Centro),
                    new CampoMultilinha(viewModel, null, "Consulta de autenticidade no portal nacional da NF-e www.nfe.fazenda.gov.br/portal ou no site da Sefaz Autorizadora", estilo, AlinhamentoHorizontal.Centro) { IsConteudoNegrito = false, Height = 6f });
                // One 26 mm row holds the issuer, DANFE and key fields side by side, with widths
                // 0, 22 and 45.
                MainVerticalStack.Add(new FlexibleLine(viewModel) { Height = 26f }.ComElemento(emitente).ComElemento(danfe).ComElemento(chave).ComLarguras(0, 22, 45));
                AdicionarLinhaCampos().ComCampo("Natureza da operação", vm.NaturezaOperacao).ComCampo("Protocolo de autorização de uso", vm.ProtocoloComDtHr, AlinhamentoHorizontal.Centro).ComLarguras(0, 45);
                // Three fields sharing the row width equally. The CNPJ field shows whatever
                // CnpjCpf holds, CNPJ or CPF, through FormatarCpfCnpj.
                AdicionarLinhaCampos().ComCampo("Inscrição estadual", vm.Emitente.Ie).ComCampo("Insc. estadual do subst. trib.", vm.Emitente.IeSt).ComCampo("CNPJ", Formatador.FormatarCpfCnpj(vm.Emitente.CnpjCpf)).ComLargurasIguais();
            }

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            /// <summary>
            /// Overridden to false, so this block is not limited to the first page.
            /// </summary>
            public override bool VisivelSomentePrimeiraPagina => false;
        }

        private class NFe_BlocoDestinatario : BlocoBase
        {
            public NFe_BlocoDestinatario(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var vm = viewModel.vm_NFeNFCe;
                // A missing recipient is replaced by an empty model, so every field is still
                // drawn, just blank.
                var d = vm.Destinatario ?? new EmpresaViewModel();
                AdicionarLinhaCampos().ComCampo("Nome / Razão social", d.RazaoSocial).ComCampo("CNPJ / CPF", Formatador.FormatarCpfCnpj(d.CnpjCpf), AlinhamentoHorizontal.Centro)
                    .ComCampo("Data da emissão", Formatador.FormatarData(vm.DataHoraEmissao), AlinhamentoHorizontal.Centro).ComLarguras(0, 25, 20);
                AdicionarLinhaCampos().ComCampo("Endereço", d.EnderecoLinhaCompletoSemCep_SemRegiao).ComCampo("CEP", Formatador.FormatarCEP(d.EnderecoCep), AlinhamentoHorizontal.Centro)
                    .ComCampo("Data da saída", Formatador.FormatarData(vm.DataSaidaEntrada), AlinhamentoHorizontal.Centro).ComLarguras(0, 25, 20);
                // The last two widths add up to 45 here, as in the rows above (25 + 20), so the
                // first column ends at the same place in all three rows.
                AdicionarLinhaCampos().ComCampo("Município", d.Municipio).ComCampo("UF", d.EnderecoUf, AlinhamentoHorizontal.Centro)
                    .ComCampo("Inscrição estadual", d.Ie, AlinhamentoHorizontal.Centro).ComLarguras(0, 10, 35);
            }

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override string Cabecalho => "Destinatário / Remetente";
        }

        private class NFe_BlocoCalculoImposto : BlocoBase
        {
            public NFe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var c = viewModel.vm_NFeNFCe.CalculoImposto;
                // The first row holds five equal-width totals. The second row holds six, so its
                // cells are narrower than these.
                AdicionarLinhaCampos().ComCampoNumerico("Base de cálculo do ICMS", c.BaseCalculoIcms).ComCampoNumerico("Valor do ICMS", c.ValorIcms)
                    .ComCampoNumerico("Base de cálculo ICMS ST", c.BaseCalculoIcmsSt).ComCampoNumerico("Valor do ICMS ST", c.ValorIcmsSt)
                    .ComCampoNumerico("Valor total dos produtos", c.ValorTotalProdutos).ComLargurasIguais();
                AdicionarLinhaCampos().ComCampoNumerico("Valor do frete", c.ValorFrete).ComCampoNumerico("Valor do seguro", c.ValorSeguro)
                    .ComCampoNumerico("Desconto", c.Desconto).ComCampoNumerico("Outras despesas", c.OutrasDespesas)
                    .ComCampoNumerico("Valor do IPI", c.ValorIpi).ComCampoNumerico("Valor total da nota", c.ValorTotalNota).ComLargurasIguais();
            }

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public override string Cabecalho => "Cálculo do imposto";
        }

        private class NFe_BlocoDadosAdicionais : BlocoBase
        {
            public NFe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var vm = viewModel.vm_NFeNFCe;
                // The fiscal information comes first, then the complementary text, each on its own
                // line. Blank ones are dropped, and when both are blank the field is empty.
                var texto = string.Join("\n", new[] { vm.InformacoesFisco, vm.InformacoesComplementar }.Where(t => !string.IsNullOrWhiteSpace(t)));
                MainVerticalStack.Add(new CampoMultilinha(viewModel, "Informações complementares", texto, estilo) { IsConteudoNegrito = false });
            }

            /// <summary>
            /// Placed at the base of the sheet, unlike the other blocks in this file, which sit at
            /// the top.
            /// </summary>
            public override PosicaoBloco Posicao => PosicaoBloco.Base;

            public override string Cabecalho => "Dados adicionais";
        }

        /// <summary>
        /// The item table with its section header. It counts as finished only when the table's
        /// current row reaches its row count.
        /// </summary>
        private class NFe_TabelaProdutos : ElementoBase
        {
            private readonly CabecalhoBloco _cabecalho;

            public NFe_TabelaProdutos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
            {
                _cabecalho = new CabecalhoBloco(viewModel, estilo, "Dados dos produtos / serviços", AlinhamentoHorizontal.Esquerda);
                // Twelve columns; each row added below must supply twelve values in this same
                // order. Only the description column is given width 0.
                Tabela = new Tabela(viewModel, estilo)
                    .ComColuna(9f, AlinhamentoHorizontal.Centro, 0, false, "CÓDIGO")
                    .ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, "DESCRIÇÃO")
                    .ComColuna(7f, AlinhamentoHorizontal.Centro, 0, false, "NCM/SH")
                    .ComColuna(4.5f, AlinhamentoHorizontal.Centro, 0, false, "O/CST")
                    .ComColuna(4.5f, AlinhamentoHorizontal.Centro, 0, false, "CFOP")
                    .ComColuna(4f, AlinhamentoHorizontal.Centro, 0, false, "UN")
                    .ComColuna(8f, AlinhamentoHorizontal.Direita, 0, false, "QUANT.")
                    .ComColuna(8f, AlinhamentoHorizontal.Direita, 0, false, "VALOR", "UNIT.")
                    .ComColuna(8f, AlinhamentoHorizontal.Direita, 0, false, "VALOR", "TOTAL")
                    .ComColuna(7f, AlinhamentoHorizontal.Direita, 0, false, "B.CÁLC", "ICMS")
                    .ComColuna(7f, AlinhamentoHorizontal.Direita, 0, false, "VALOR", "ICMS")
                    .ComColuna(4.5f, AlinhamentoHorizontal.Direita, 0, false, "ALÍQ.", "ICMS");
                // Quantity and unit value are formatted with four decimals, and the money values
                // and the rate with two.
                foreach (var p in viewModel.vm_NFeNFCe.Produtos)
                    Tabela.AdicionarLinha(new List<string>
                    {
                        p.Codigo, p.DescricaoCompleta, p.Ncm, p.OCst, p.Cfop.ToString(), p.Unidade,
                        Formatador.FormatarCasaDecimal(p.Quantidade, 4), Formatador.FormatarCasaDecimal(p.ValorUnitario, 4),
                        Formatador.FormatarCasaDecimal(p.ValorTotal, 2), Formatador.FormatarCasaDecimal(p.BaseIcms, 2),
                        Formatador.FormatarCasaDecimal(p.ValorIcms, 2), Formatador.FormatarCasaDecimal(p.AliquotaIcms, 2),
                    });
                // Runs after every row has been added.
                Tabela.AjustarLarguraColunas();
            }

            public override Tabela Tabela { get; set; }

            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == Tabela.QuantidadeLinhas;

            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
                // The header is placed first because the table starts right under it and gets the
                // remaining height. In a 100 mm element with a 4 mm header, the table is 96 mm
                // tall at Y + 4.
                _cabecalho.SetPosition(X, Y);
                _cabecalho.Width = Width;
                _cabecalho.Draw(gfx);
                Tabela.SetPosition(X, Y + _cabecalho.Height);
                Tabela.SetSize(new System.Drawing.SizeF(Width, Height - _cabecalho.Height));
                Tabela.Draw(gfx);
            }
        }
    }
}
