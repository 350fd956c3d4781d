/*
 * Builds the printable auxiliary document for a service invoice (NFS-e) with PDF Clown. ReadXml
 * first creates a new PDF file and three text styles, then deserializes the response XML into a
 * DanfeViewModel through the nested NFSe_ReadXml mapper. The Bloco_* methods then turn that view
 * model into layout blocks. Top blocks carry identification, prestador, tomador and federal tax
 * data, while base blocks carry the QR code, notes and ISSQN figures; a separate element lays out
 * the service table. The styles are shared state set only by RecreatePdfDocument, so ReadXml or
 * RecreatePdfDocument must run before any Bloco_* method.
 */
using org.pdfclown.documents;
using org.pdfclown.documents.contents.colorSpaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Elementos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.DFe.NFS;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Implements IDocAux for NFS-e. It holds the PDF file and document it last created, together
    /// with the three styles bound to that document.
    /// </summary>
    public class IDocAux_NFSe: IDocAux
    {
        /// <summary>
        /// Only Retrato is offered. A new list is built on every read, so a caller that mutates the
        /// returned list doesn't change the supported set.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis
        {
            get { return new List<Orientacao> { Orientacao.Retrato }; }
        }
        /// <summary>
        /// Style used only by the additional-information block. Like the other two styles, it is
        /// null until RecreatePdfDocument runs.
        /// </summary>
        private Estilo EstiloAdt { get; set; }

        /// <summary>
        /// Style used only by the federal tax block.
        /// </summary>
        private Estilo EstiloDiff { get; set; }

        /// <summary>
        /// Style for the remaining blocks, the receipt stub and the service table.
        /// </summary>
        private Estilo EstiloPadrao { get; set; }

        /// <summary>
        /// Replaced on each RecreatePdfDocument call; PdfDocument is always set to this file's
        /// Document at the same time.
        /// </summary>
        public org.pdfclown.files.File File { get; private set; }

        public org.pdfclown.documents.Document PdfDocument { get; private set; }

        /// <summary>
        /// Only Autorizacao has a sample in Xml; the other statuses return an empty string there.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis
        {
            get { return new List<StatusXML> { StatusXML.Autorizacao }; }
        }

        /// <summary>
        /// Returns the blocks in a fixed order: identification, tomador, additional information
        /// with EstiloAdt, federal tax with EstiloDiff, then ISSQN. Each block's Posicao decides
        /// placement, so the first, second and fourth sit at the top and the other two at the base.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel, float widhtFolha)
        {
            // Any orientation other than Retrato skips the list and throws
            // InvalidOperationException, before any block is built.
            if (OrientacaosDisponiveis.Contains(viewModel.Orientacao))
                return new List<BlocoBase>
                {
                    Utils.AdicionarBloco<NFSe_BlocoIdentificacao>(viewModel, EstiloPadrao, widhtFolha),
                    Utils.AdicionarBloco<NFSe_BlocoDestinatarioRemetente>(viewModel, EstiloPadrao, widhtFolha),
                    Utils.AdicionarBloco<NFSe_BlocoDadosAdicionais>(viewModel, EstiloAdt, widhtFolha),
                    Utils.AdicionarBloco<NFSe_BlocoCalculoImposto>(viewModel, EstiloDiff, widhtFolha),
                    Utils.AdicionarBloco<NFSe_BlocoCalculoIssqn>(viewModel, EstiloPadrao, widhtFolha)
                };

            throw new InvalidOperationException(
                    "Orientação de Documento Auxiliar não existente para essa modalidade NFSe!");
        }

        /// <summary>
        /// Receipt stub with the standard style; unlike Bloco_Todos, it doesn't check the
        /// orientation.
        /// </summary>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel, float widhtFolha)
        {
            return Utils.AdicionarBloco<NFSe_BlocoCanhoto>(viewModel, EstiloPadrao, widhtFolha);
        }

        /// <summary>
        /// widhtFolha isn't passed on: the table takes its position and size from the element's
        /// bounds each time it is drawn.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel, float widhtFolha)
        {
            return new NFSe_BlocoTabelaProdutosServicos(viewModel, EstiloPadrao);
        }

        /// <summary>
        /// Events aren't rendered for NFS-e; every call throws NotSupportedException.
        /// </summary>
        public ElementoBase Bloco_Eventos(Modelo.DanfeViewModel viewModel, float widhtFolha)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps the two deserialized response shapes onto model.Vm_NFSe. Each branch fills
        /// identification, emitente, destinatário, taxes and a single product row. The tax step
        /// reads Emitente.IM, so it runs after the emitente step.
        /// </summary>
        private class NFSe_ReadXml
        {
            /// <summary>
            /// When both arguments are non-null, the lote response wins and Resp is ignored. When
            /// both are null, the model carries only what the DanfeViewModel constructor set. Only
            /// the first CompNfse entry is read; on an empty list FirstOrDefault yields null and
            /// the following lines throw NullReferenceException.
            /// </summary>
            public DanfeViewModel ReadXml(NFSe_EnviarLoteRpsSincronoResposta Lote, NFSe_GerarNfseResposta Resp, Orientacao orientacao)
            {
                var model = new DanfeViewModel(orientacao);

                if (Lote != null)
                {
                    // Lote path: the emitente comes from PrestadorServico, which carries name,
                    // trade name and address.
                    var proc = Lote.ListaNfse.CompNfse.FirstOrDefault();
                    Identificacao_NFSe_Lote_From(model.Vm_NFSe, proc.Nfse.InfNfse);
                    Emitente_NFSe_Lote_From(model.Vm_NFSe, proc.Nfse.InfNfse.PrestadorServico);
                    Destinatario_NFSe_Lote_From(model.Vm_NFSe, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador);
                    // Must stay after Emitente_NFSe_Lote_From, because it copies model.Emitente.IM
                    // into the ISSQN data.
                    CalculoImposto_NFSe_Lote_From(model.Vm_NFSe, proc.Nfse.InfNfse.ValoresNfse, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico);
                    Produto_NFSe_Lote_From(model.Vm_NFSe, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico);

                    // Adicionar a chave do NFS-e ao QrCode а partir do objeto
                    model.Vm_NFSe.UrlConsultaQrCode = model.Vm_NFSe.UrlConsultaQrCode + proc.Nfse.InfNfse.Id;
                }
                else if (Resp != null)
                {
                    // GerarNfse path: the emitente comes from the Prestador inside the service
                    // declaration, which is only read for CNPJ/CPF and municipal registration.
                    var proc = Resp.ListaNfse.CompNfse.FirstOrDefault();
                    Identificacao_NFSe_From(model.Vm_NFSe, proc.Nfse.InfNfse);
                    Emitente_NFSe_From(model.Vm_NFSe, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Prestador);
                    Destinatario_NFSe_From(model.Vm_NFSe, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador);
                    // Same ordering rule as the lote branch: it reads the Emitente.IM set on the
                    // line above.
                    CalculoImposto_NFSe_From(model.Vm_NFSe, proc.Nfse.InfNfse.ValoresNfse);
                    Produto_NFSe_From(model.Vm_NFSe, proc.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Servico, proc.Nfse.InfNfse.ValoresNfse);

                    // Adicionar a chave do NFS-e ao QrCode а partir do objeto
                    model.Vm_NFSe.UrlConsultaQrCode = model.Vm_NFSe.UrlConsultaQrCode + proc.Nfse.InfNfse.Id;
                }

                return model;
            }


            /// <summary>
            /// The number is InfNfse.Numero. long.Parse throws FormatException on text that isn't
            /// an integer, and DateTime.Parse reads the emission date using the current culture.
            /// </summary>
            private void Identificacao_NFSe_From(vm_NFSe model, NFSe_tcInfNfse proc)
            {
                model.NfNumero = long.Parse(proc.Numero);
                model.DataHoraEmissao = DateTime.Parse(proc.DataEmissao);
                model.NfCodigoVerificacao = proc.CodigoVerificacao;
                model.InformacoesAdicionaisFisco = proc.OutrasInformacoes;
            }
            /// <summary>
            /// Only CNPJ/CPF and municipal registration are read here. A non-blank Cnpj is
            /// preferred; otherwise Cpf is taken, even when it is null. Name and address fields are
            /// set to empty strings, so the identification block's ToUpper calls on Municipio and
            /// EnderecoUf get a string rather than null.
            /// </summary>
            private void Emitente_NFSe_From(vm_NFSe model, NFSe_tcIdentificacaoPrestador dadosPrestador)
            {

                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = string.Empty,
                    CnpjCpf = !string.IsNullOrWhiteSpace(dadosPrestador.CpfCnpj.Cnpj) ? dadosPrestador.CpfCnpj.Cnpj : dadosPrestador.CpfCnpj.Cpf,
                    IM = dadosPrestador.InscricaoMunicipal,
                    NomeFantasia = string.Empty
                };

                model.Emitente.EnderecoLogadrouro = string.Empty;
                model.Emitente.EnderecoNumero = string.Empty;
                model.Emitente.EnderecoBairro = string.Empty;
                model.Emitente.EnderecoUf = string.Empty;
                model.Emitente.CodigoMunicipio = string.Empty;
                model.Emitente.Municipio = string.Empty;
                model.Emitente.EnderecoCep = string.Empty;
                model.Emitente.Telefone = string.Empty;
            }
            /// <summary>
            /// GetNomeMunicipio resolves the city name and UF from the address. That result feeds
            /// Municipio and EnderecoUf, while CodigoMunicipio keeps the raw code. Endereco,
            /// Contato and IdentificacaoTomador are dereferenced without checks, so each must be
            /// present in the XML. IM is normalized so that null or empty becomes string.Empty.
            /// </summary>
            private void Destinatario_NFSe_From(vm_NFSe model, NFSe_tcDadosTomador destinatario)
            {
                var codigoUF = Formatador.GetNomeMunicipio(destinatario.Endereco.Uf, destinatario.Endereco.CodigoMunicipio);
                model.Destinatario = new EmpresaViewModel
                {
                    CnpjCpf =
                        !string.IsNullOrWhiteSpace(destinatario.IdentificacaoTomador.CpfCnpj.Cnpj)
                            ? destinatario.IdentificacaoTomador.CpfCnpj.Cnpj
                            : destinatario.IdentificacaoTomador.CpfCnpj.Cpf,
                    IM =
                        (string.IsNullOrEmpty(destinatario.IdentificacaoTomador.InscricaoMunicipal)
                            ? string.Empty
                            : destinatario.IdentificacaoTomador.InscricaoMunicipal),
                    RazaoSocial = destinatario.RazaoSocial,
                    Email = destinatario.Contato.Email,
                    Telefone = destinatario.Contato.Telefone,
                    EnderecoBairro = destinatario.Endereco.Bairro,
                    EnderecoLogadrouro = destinatario.Endereco.Endereco,
                    EnderecoCep = destinatario.Endereco.Cep,
                    EnderecoNumero = destinatario.Endereco.Numero,
                    Municipio = codigoUF.Cidade,
                    CodigoMunicipio = destinatario.Endereco.CodigoMunicipio,
                    EnderecoUf = codigoUF.UF,
                    EnderecoComplemento = destinatario.Endereco.Complemento
                };
            }
            /// <summary>
            /// Adds the only product row, with quantity 1. ValorOutras is the sum of
            /// OutrasRetencoes, DescontoIncondicionado and ValorIr, and ValorTotal subtracts that
            /// same sum from ValorServicos. Example: services 1000, retentions 50, discount 20 and
            /// IR 15 give ValorOutras 85 and ValorTotal 915.
            /// </summary>
            private void Produto_NFSe_From(vm_NFSe model, NFSe_tcDadosServico servico, NFSe_tcValoresNfse total)
            {
                model.Produtos.Add(new ProdutoViewModel
                {
                    CodigoCNAE = servico.CodigoCnae,
                    CodigoListaServico = servico.ItemListaServico,
                    Descricao = servico.Discriminacao,
                    Quantidade = 1,
                    ValorOutras = total.OutrasRetencoes.ToDouble() + total.DescontoIncondicionado.ToDouble() + total.ValorIr.ToDouble(),
                    ValorUnitario = total.ValorServicos.ToDouble(),
                    ValorTotal = total.ValorServicos.ToDouble() - total.OutrasRetencoes.ToDouble() - total.DescontoIncondicionado.ToDouble() - total.ValorIr.ToDouble()
                });
            }
            /// <summary>
            /// ISSQN figures come straight from ValoresNfse, and Mostrar is set so the ISSQN block
            /// renders. ValorTotalNota uses the product row's formula, so the tax block and the
            /// table's TOTAL column agree (915 in the example above).
            /// </summary>
            private void CalculoImposto_NFSe_From(vm_NFSe model, NFSe_tcValoresNfse total)
            {
                // Depends on Emitente being assigned first; reading IM from a null Emitente would
                // throw.
                model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                model.CalculoIssqn.BaseIssqn = total.BaseCalculo.ToDouble();
                model.CalculoIssqn.ValorTotalServicos = total.ValorServicos.ToDouble();
                model.CalculoIssqn.ValorIssqn = total.ValorIss.ToDouble();
                model.CalculoIssqn.Aliquota = total.Aliquota.ToDouble();
                model.CalculoIssqn.Mostrar = true;

                model.CalculoImposto.ValorCofins = total.ValorCofins.ToDouble();
                model.CalculoImposto.ValorPis = total.ValorPis.ToDouble();
                model.CalculoImposto.ValorIr = total.ValorIr.ToDouble();
                model.CalculoImposto.ValorInss = total.ValorInss.ToDouble();
                model.CalculoImposto.ValorCsll = total.ValorCsll.ToDouble();
                model.CalculoImposto.ValorTotalNota = total.ValorServicos.ToDouble() - total.OutrasRetencoes.ToDouble() - total.DescontoIncondicionado.ToDouble() - total.ValorIr.ToDouble();
            }
            /// <summary>
            /// Differs from Identificacao_NFSe_From only in the number: the lote path shows the RPS
            /// number from the service declaration, not InfNfse.Numero.
            /// </summary>
            private void Identificacao_NFSe_Lote_From(vm_NFSe model, NFSe_tcInfNfse proc)
            {
                model.NfNumero = long.Parse(proc.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero);
                model.DataHoraEmissao = DateTime.Parse(proc.DataEmissao);
                model.NfCodigoVerificacao = proc.CodigoVerificacao;
                model.InformacoesAdicionaisFisco = proc.OutrasInformacoes;
            }
            /// <summary>
            /// Fills name, trade name, CNPJ/CPF (a non-blank Cnpj is preferred over Cpf) and
            /// municipal registration from the lote prestador.
            /// </summary>
            private void Emitente_NFSe_Lote_From(vm_NFSe model, NFSe_tcDadosPrestador dadosPrestador)
            {
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = dadosPrestador.RazaoSocial,
                    CnpjCpf = !string.IsNullOrWhiteSpace(dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cnpj) ? dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cnpj : dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cpf,
                    IM = dadosPrestador.IdentificacaoPrestador.InscricaoMunicipal,
                    NomeFantasia = dadosPrestador.NomeFantasia
                };

                var endereco = dadosPrestador.Endereco;
                // Without an address element, the address properties keep whatever
                // EmpresaViewModel starts them with. With one, UF and city name come from
                // GetNomeMunicipio and the phone is blanked.
                if (endereco != null)
                {
                    var codigoUF = Formatador.GetNomeMunicipio(endereco.Uf, endereco.CodigoMunicipio);
                    model.Emitente.EnderecoLogadrouro = endereco.Endereco;
                    model.Emitente.EnderecoNumero = endereco.Numero;
                    model.Emitente.EnderecoBairro = endereco.Bairro;
                    model.Emitente.EnderecoUf = codigoUF.UF;
                    model.Emitente.CodigoMunicipio = endereco.CodigoMunicipio;
                    model.Emitente.Municipio = codigoUF.Cidade;
                    model.Emitente.EnderecoCep = endereco.Cep;
                    model.Emitente.Telefone = string.Empty;
                }
            }
            /// <summary>
            /// Same mapping as Destinatario_NFSe_From, except IM is copied as is, so a null
            /// registration stays null.
            /// </summary>
            private void Destinatario_NFSe_Lote_From(vm_NFSe model, NFSe_tcDadosTomador destinatario)
            {
                var codigoUF = Formatador.GetNomeMunicipio(destinatario.Endereco.Uf, destinatario.Endereco.CodigoMunicipio);
                model.Destinatario = new EmpresaViewModel
                {
                    CnpjCpf =
                        !string.IsNullOrWhiteSpace(destinatario.IdentificacaoTomador.CpfCnpj.Cnpj)
                            ? destinatario.IdentificacaoTomador.CpfCnpj.Cnpj
                            : destinatario.IdentificacaoTomador.CpfCnpj.Cpf,
                    IM = destinatario.IdentificacaoTomador.InscricaoMunicipal,
                    RazaoSocial = destinatario.RazaoSocial,
                    Email = destinatario.Contato.Email,
                    Telefone = destinatario.Contato.Telefone,
                    EnderecoBairro = destinatario.Endereco.Bairro,
                    EnderecoLogadrouro = destinatario.Endereco.Endereco,
                    EnderecoCep = destinatario.Endereco.Cep,
                    EnderecoNumero = destinatario.Endereco.Numero,
                    Municipio = codigoUF.Cidade,
                    CodigoMunicipio = destinatario.Endereco.CodigoMunicipio,
                    EnderecoUf = codigoUF.UF,
                    EnderecoComplemento = destinatario.Endereco.Complemento
                };
            }
            /// <summary>
            /// Lote variant. ValorOutras is the service's ValorDeducoes, and both unit value and
            /// total are ValorServicos. Example: services 1000 with deductions 50 show 50 under
            /// DEDUÇÃO R$ and 1000 under TOTAL R$.
            /// </summary>
            private void Produto_NFSe_Lote_From(vm_NFSe model, NFSe_tcDadosServico servico)
            {
                model.Produtos.Add(new ProdutoViewModel
                {
                    CodigoCNAE = servico.CodigoCnae,
                    CodigoListaServico = servico.ItemListaServico,
                    Descricao = servico.Discriminacao,
                    Quantidade = 1,
                    ValorOutras = servico.Valores.ValorDeducoes.ToDouble(),
                    ValorUnitario = servico.Valores.ValorServicos.ToDouble(),
                    ValorTotal = servico.Valores.ValorServicos.ToDouble()
                });
            }
            /// <summary>
            /// Lote variant. ISSQN base, amount and rate come from ValoresNfse, but the services
            /// total and the note total both use ValorLiquidoNfse. The federal taxes come from the
            /// service's Valores rather than from ValoresNfse.
            /// </summary>
            private void CalculoImposto_NFSe_Lote_From(vm_NFSe model, NFSe_tcValoresNfse total, NFSe_tcDadosServico servico)
            {
                model.CalculoIssqn.InscricaoMunicipal = model.Emitente.IM;
                model.CalculoIssqn.BaseIssqn = total.BaseCalculo.ToDouble();
                model.CalculoIssqn.ValorTotalServicos = total.ValorLiquidoNfse.ToDouble();
                model.CalculoIssqn.ValorIssqn = total.ValorIss.ToDouble();
                model.CalculoIssqn.Aliquota = total.Aliquota.ToDouble();
                model.CalculoIssqn.Mostrar = true;

                model.CalculoImposto.ValorCofins = servico.Valores.ValorCofins.ToDouble();
                model.CalculoImposto.ValorPis = servico.Valores.ValorPis.ToDouble();
                model.CalculoImposto.ValorIr = servico.Valores.ValorIr.ToDouble();
                model.CalculoImposto.ValorInss = servico.Valores.ValorInss.ToDouble();
                model.CalculoImposto.ValorCsll = servico.Valores.ValorCsll.ToDouble();
                model.CalculoImposto.ValorTotalNota = total.ValorLiquidoNfse.ToDouble();
            }
        }

        /// <summary>
        /// Starts a new PDF Clown file and rebuilds all three styles against its document, so no
        /// style from a previous call stays tied to an older file. The 80 mm flag is true when the
        /// orientation is in Utils.Orientacao80mm. The three styles differ only in the two numeric
        /// arguments.
        /// </summary>
        public void RecreatePdfDocument(Orientacao orientacao)
        {
            File = new org.pdfclown.files.File();
            PdfDocument = File.Document;
            EstiloAdt = Utils.CriarEstiloNew(PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 5.75f, 6);
            EstiloDiff = Utils.CriarEstiloNew(PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 4.75f, 8);
            EstiloPadrao = Utils.CriarEstiloNew(PdfDocument, Utils.Orientacao80mm.Contains(orientacao), 6, 8);


        }

        /// <summary>
        /// Must run before the Bloco_* methods, because it creates the styles they hand to each
        /// block.
        /// </summary>
        public DanfeViewModel ReadXml(string xml, Orientacao orientacao)
        {
            RecreatePdfDocument(orientacao);

            var root = Utils.UnSerializer<NFSe_Root1>(xml);
            // NFSe_Root1 is tried first. Only when that yields null is the same XML read again as
            // NFSe_Root; if that also yields null, reading its members throws
            // NullReferenceException.
            if (root != null)
                return new NFSe_ReadXml().ReadXml(root.EnviarLoteRpsSincronoResposta, root.GerarNfseResposta, orientacao);

            var root2 = Utils.UnSerializer<NFSe_Root>(xml);

            return new NFSe_ReadXml().ReadXml(root2.EnviarLoteRpsSincronoResposta, root2.GerarNfseResposta, orientacao);
        }

        /// <summary>
        /// Cancelamento, Evento and any value not listed give an empty string.
        /// </summary>
        public String Xml(StatusXML status)
        {
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return Xml_Cancelamento();
                case StatusXML.Evento:
                    return Xml_Evento();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fixed GerarNfseResposta sample under an NFSe_Root element, the shape the GerarNfse
        /// branch of NFSe_ReadXml maps. Its Prestador has only CNPJ and municipal registration, so
        /// it renders with a blank emitente name and address.
        /// </summary>
        private String Xml_Autorizacao()
        {
            return @"<?xml version=""1.0"" encoding=""utf-8""?><NFSe_Root><GerarNfseResposta><ListaNfse><CompNfse><Nfse><InfNfse Id=""30c27f42-f9ad-459a-9c46-63c9dd7d16d0""><Numero>19861</Numero><CodigoVerificacao>459a</CodigoVerificacao><DataEmissao>2019-06-04T16:10:24.67</DataEmissao><NfseSubstituida>0</NfseSubstituida><DescricaoCancelamento /><DescricaoSubstituicao /><Status>0</Status><Observacao>  NOTA FISCAL REFERENTE A MENSALIDADE DE JULHO/2019  BOLETO COM VENCIMENTO 01/07/2019  </Observacao><IssRetido>0</IssRetido><ValoresNfse><BaseCalculo>499.00</BaseCalculo><Aliquota>3.00</Aliquota><ValorIss>14.97</ValorIss><ValorServicos>499.0000</ValorServicos><ValorDeducoes>0.0000</ValorDeducoes><ValorPis>0.00</ValorPis><ValorCofins>0.00</ValorCofins><ValorInss>0.00</ValorInss><ValorIr>0.00</ValorIr><ValorCsll>0.00</ValorCsll><OutrasRetencoes>0.00</OutrasRetencoes><DescontoIncondicionado>0.00</DescontoIncondicionado><DescontoCondicionado>0.00</DescontoCondicionado></ValoresNfse><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Servico><ItemListaServico>01.05.000</ItemListaServico><Discriminacao>LICENCIAMENTO OU CESSAO DE DIREITO DE USO DE PROGRAMAS DE COMPUTACAO</Discriminacao><CodigoMunicipio>5218805</CodigoMunicipio><MunicipioIncidencia>5201405</MunicipioIncidencia></Servico><Prestador><CpfCnpj><Cnpj>00.000.000/0001-00</Cnpj></CpfCnpj><InscricaoMunicipal>0000</InscricaoMunicipal></Prestador><Tomador><IdentificacaoTomador><CpfCnpj><Cnpj>11111111000111</Cnpj></CpfCnpj></IdentificacaoTomador><RazaoSocial>EMPRESA EXEMPLO LTDA</RazaoSocial><Endereco><Endereco>RUA EXEMPLO</Endereco><Numero>0</Numero><Complemento>QUADRA 1 LOTE 1</Complemento><Bairro>CENTRO</Bairro><CodigoMunicipio>5201405</CodigoMunicipio><Cep>00000-000</Cep></Endereco><Contato><Telefone /><Email /></Contato></Tomador></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></GerarNfseResposta></NFSe_Root>";
        }
        private String Xml_Cancelamento()
        {
            return string.Empty;
        }

        private String Xml_Evento()
        {
            return string.Empty;
        }

        #region BLOCOS
        /// <summary>
        /// Receipt stub at the top: a row holding the two receipt fields beside a small box with
        /// the note number, with a dashed line stacked below it.
        /// </summary>
        private class NFSe_BlocoCanhoto : BlocoBase
        {
            public const float TextoRecebimentoAltura = 10;
            public const float AlturaLinha2 = 9;
            /// <summary>
            /// Draws a centred bold NFS-e title and, in the space left below it, the note number.
            /// </summary>
            private class NFSe_NumeroNfCanhoto : ElementoBase
            {
                public NFSe_NumeroNfCanhoto(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    // The title is drawn at the top of this rectangle. CutTop then removes one
                    // line of the 14-point font, so the number stack is centred in what remains.
                    var labelBounding = BoundingBox.InflatedRetangle(1.0f);
                    var fnt_Negrito = Estilo.CriarFonteNegrito(14);
                    var fnt_Regular_Numero = Estilo.CriarFonteNegrito(11);

                    // Desenha título "NFS-e"
                    gfx.DrawString("NFS-e",
                        labelBounding,
                        fnt_Negrito,
                        AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical.Topo
                        );

                    labelBounding = labelBounding.CutTop(fnt_Negrito.AlturaLinha);

                    // Desenha os valores
                    var ts = new Elementos.TextStack(ViewModel, labelBounding)
                    {
                        AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical = AlinhamentoVertical.Centro,
                        LineHeightScale = 1.0f,
                    };

                    // The custom format pads to nine digits and inserts literal dots: 1234 becomes
                    // 000.001.234.
                    ts.AddLine("Nº.: " + ViewModel.Vm_NFSe.NfNumero.ToString("000\\.000\\.000"), fnt_Regular_Numero);
                    // The series line is skipped when the document is NFS-e, so for these notes
                    // the stub shows only the number.
                    if (ViewModel.Documento != Documento.NFSe)
                        ts.AddLine(string.Format("Série: {0}", ViewModel.Vm_NFSe.NfSerie), fnt_Regular_Numero);
                    ts.Draw(gfx);
                }
            }


            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }

            /// <summary>
            /// The number element asks for height 19, but the row takes the height 9 of the receipt
            /// fields. The receipt fields are given widths 30 and 0, and the row 0 and 14, as
            /// passed to ComLarguras.
            /// </summary>
            public NFSe_BlocoCanhoto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha)
                : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var nfe_NumeroNfe = new NFSe_NumeroNfCanhoto(Estilo, ViewModel)
                {
                    Height = 19,
                    Width = 25,
                };
                var linhaCanhoto = new LinhaCampos(viewModel, Estilo)
                {
                    Height = 9
                }
                .ComCampo("Data de Recebimento", null, AlinhamentoHorizontal.Esquerda)
                .ComCampo("Identificação e assinatura do recebedor", null, AlinhamentoHorizontal.Esquerda)
                .ComLarguras(30, 0);
                var linhaNumeroCanhoto = new FlexibleLine(viewModel)
                {
                    Height = linhaCanhoto.Height,
                }
                .ComElemento(linhaCanhoto)
                .ComElemento(nfe_NumeroNfe)
                .ComLarguras(0, 14);
                
                // The dashed line follows the row in the stack, so it is drawn below the stub.
                MainVerticalStack.Add(linhaNumeroCanhoto, new LinhaTracejada(viewModel, 1));
            }
        }

        /// <summary>
        /// Header block shown on every page, because VisivelSomentePrimeiraPagina is false. It
        /// holds a line with the issuing-authority text beside the number, date and verification
        /// fields, then the prestador section as label and value columns.
        /// </summary>
        private class NFSe_BlocoIdentificacao : BlocoBase
        {
            #region classe
            /// <summary>
            /// Draws the optional logo as a square on the left, with the three centred heading
            /// lines beside it.
            /// </summary>
            private class NFSe_IdentificacaoEmitente : ElementoBase
            {
                public NFSe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);
                    var labelBounding = BoundingBox.InflatedRetangle(0.75f);
                    var fnt_Negrito = Estilo.CriarFonteNegrito(12);
                    var fnt_Negrito_8 = Estilo.CriarFonteNegrito(8);
                    var fnt_Regular_8 = Estilo.CriarFonteRegular(8);


                    // Desenha a logo da empresa e efetua o "cut"
                    if (ViewModel.LogoMarca != null)
                    {
                        // The logo square's side equals the text area's height. CutLeft removes
                        // that width so the headings don't overlap the logo.
                        var logoRectangle = new System.Drawing.RectangleF(labelBounding.X, labelBounding.Y, labelBounding.Height, labelBounding.Height);
                        labelBounding = labelBounding.CutLeft(labelBounding.Height);
                        gfx.ShowXObject(Utils.LoadImageFile(ViewModel), logoRectangle);
                    }

                    // Desenha os endereços da empresa
                    var ts = new Elementos.TextStack(ViewModel, labelBounding)
                    {
                        LineHeightScale = 1.0f,
                    };

                    // Regular 12-point font for the state line; the two lines after it use the
                    // bold 12-point font.
                    var fnt_Negrito_Normal = Estilo.CriarFonteRegular(12);

                    // GetNomeUF turns the UF into the state name. In the GerarNfse path, Municipio
                    // is an empty string, so the municipality line shows only its prefix. A null
                    // Municipio would make ToUpper throw.
                    ts.AddLine("ESTADO DE " + Formatador.GetNomeUF(ViewModel.Vm_NFSe.Emitente.EnderecoUf), fnt_Negrito_Normal)
                        .AddLine("PREFEITURA MUNICIPAL DE " + ViewModel.Vm_NFSe.Emitente.Municipio.ToUpper(), fnt_Negrito)
                        .AddLine("NOTA FISCAL DE SERVIÇOS ELETRÔNICA (NFS-e)", fnt_Negrito);

                    ts.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    ts.AlinhamentoVertical = AlinhamentoVertical.Centro;

                    ts.Draw(gfx);
                }
            }
            /// <summary>
            /// Draws the DANFSE box: title, a two-line description, the entry/exit legend with the
            /// selected type in a small square, and number and series at the bottom. Each section
            /// is drawn and then cut from the top of labelBounding2, while labelBounding stays
            /// whole for anchoring at the bottom.
            /// </summary>
            private class NFSe_NumeroEmitente : ElementoBase
            {
                /// <summary>
                /// A strip one FonteNumeroFolhas line tall at the bottom of the padded area. It is
                /// set only inside Draw and is the empty default before that.
                /// </summary>
                public RectangleF RetanguloNumeroFolhas { get; private set; }

                public NFSe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel) : base(estilo, viewModel)
                {
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    float paddingTxtVertical = 2.5f;
                    // Vertical padding is 2.5. RectangleF is a struct, so labelBounding2 is a copy
                    // and the cuts below never shrink labelBounding.
                    var labelBounding = BoundingBox.InflatedRetangle(1.0f, 0.5f, paddingTxtVertical);
                    RectangleF labelBounding2 = labelBounding;

                    // Desenha título "DANFSE" e efetuar "cut"
                    var fnt_Negrito = Estilo.CriarFonteNegrito(12);
                    // Stored once so the cut below uses the same height as the title line.
                    float alturaTextoDanfe = fnt_Negrito.AlturaLinha;
                    gfx.DrawString("DANFSE",
                        labelBounding2,
                        fnt_Negrito,
                        AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical.Topo
                        );

                    // Removes the title line plus 0.5 of spacing before the description.
                    labelBounding2 = labelBounding2.CutTop(alturaTextoDanfe + 0.5f);

                    var fnt_Regular_8 = Estilo.CriarFonteRegular(8);
                    float alturaFntRegular_8 = fnt_Regular_8.AlturaLinha;

                    // Desenha preâmbulo
                    new Elementos.TextStack(ViewModel, labelBounding2) { AlinhamentoVertical = AlinhamentoVertical.Topo }
                        .AddLine("Documento Auxiliar da Nota", fnt_Regular_8)
                        .AddLine("Fiscal de Serviço Eletrônica", fnt_Regular_8).Draw(gfx);

                    // Removes the two description lines plus 1.5 of spacing, leaving the legend at
                    // the top of labelBounding2.
                    labelBounding2 = labelBounding2.CutTop((2 * alturaFntRegular_8) + 1.5f);

                    // desenha tipo de nota de entrada ou saída
                    new Elementos.TextStack(ViewModel, labelBounding2)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo,
                        AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
                    }
                        .AddLine("0 - ENTRADA", fnt_Regular_8)
                        .AddLine("1 - SAÍDA", fnt_Regular_8)
                        .Draw(gfx);


                    // Desenha tipo de nota selecionada
                    float simboloTipoNfSize = 1.75f * alturaFntRegular_8;
                    // The square's side is 1.75 times the 8-point line height. It sits at the
                    // right edge, centred against the two legend lines. Example: with a line
                    // height of 3 the side is 5.25, and the square starts (6 − 5.25) / 2 = 0.375
                    // below the legend's top.
                    var borderTipoNf = new RectangleF
                    {
                        X = labelBounding2.Right - simboloTipoNfSize,
                        Y = labelBounding2.Y + (((2 * alturaFntRegular_8) - simboloTipoNfSize) / 2),
                        Height = simboloTipoNfSize,
                        Width = simboloTipoNfSize
                    };

                    gfx.StrokeRectangle(borderTipoNf, 0.25f);
                    // The legend text is fixed, while the square shows the result of
                    // TipoNF.ToString().
                    gfx.DrawString(
                        ViewModel.TipoNF.ToString(),
                        borderTipoNf,
                        Estilo.FonteNumeroFolhas,
                        AlinhamentoHorizontal.Centro,
                        AlinhamentoVertical.Centro);


                    // Desenha número/série
                    var fntNumeroSerie = Estilo.FonteNumeroFolhas;
                    float alturaFntNumeroSerie = Estilo.FonteNumeroFolhas.AlturaLinha;
                    // Turns labelBounding2 into a strip ending at labelBounding.Bottom. Its height
                    // is two number-font lines scaled by 1.25 plus one 8-point line: with heights
                    // 4 and 3, that is 2 × 4 × 1.25 + 3 = 13.
                    labelBounding2.Height = (2 * alturaFntNumeroSerie * 1.25f) + alturaFntRegular_8;
                    labelBounding2.Y = labelBounding.Bottom - labelBounding2.Height;

                    new Elementos.TextStack(ViewModel, labelBounding2)
                    {
                        AlinhamentoVertical = AlinhamentoVertical.Topo,
                        AlinhamentoHorizontal = AlinhamentoHorizontal.Centro,
                    }.AddLine("Nº.: " + ViewModel.Vm_NFSe.NfNumero.ToString("000\\.000\\.000"), fntNumeroSerie)
                    .AddLine(string.Format("Série: {0}", ViewModel.Vm_NFSe.NfSerie), fntNumeroSerie)
                    .Draw(gfx);

                    // Guarda o deslocamento necessário caso seja logomarca
                    RetanguloNumeroFolhas = new RectangleF(
                        labelBounding.Left,
                        labelBounding.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha,
                        labelBounding.Width,
                        Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
            #endregion

            public const float LarguraCampoChaveNFe = 93.0f;
            public const float AlturaLinha1 = 30.0f;

            /// <summary>
            /// Kept in a field because RetanguloNumeroFolhas reads the rectangle this element
            /// records while drawing.
            /// </summary>
            private NFSe_NumeroEmitente ifdNfe;
            private NFSe_IdentificacaoEmitente idEmitente;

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
                    return false;
                }
            }

            /// <summary>
            /// Forwards the rectangle recorded by ifdNfe.Draw; before that draw, it is an empty
            /// RectangleF.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas
            {
                get
                {
                    return ifdNfe.RetanguloNumeroFolhas;
                }
            }

            /// <summary>
            /// Builds the header line and the prestador section. The header line puts the
            /// identification text (width 0) beside a stack of three fields 6.75 tall (width 20).
            /// </summary>
            public NFSe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                idEmitente = new NFSe_IdentificacaoEmitente(Estilo, ViewModel);
                ifdNfe = new NFSe_NumeroEmitente(Estilo, ViewModel);

                // Shows NfNumero with plain ToString, unlike the dotted nine-digit format of the
                // other number displays.
                var campo_NFSe_NumeroNota = new Campo(viewModel, "Número da Nota", ViewModel.Vm_NFSe.NfNumero.ToString(), Estilo, AlinhamentoHorizontal.Centro) { Height = 6.75f };
                var campo_NFSe_DataHoraEmissao = new Campo(viewModel, "Data e Hora de Emissão", Formatador.FormatarDataHora(ViewModel.Vm_NFSe.DataHoraEmissao), Estilo, AlinhamentoHorizontal.Centro) { Height = 6.75f, };
                var campo_NFSe_CodigoVerificacao = new Campo(viewModel, "Código de Verificação", ViewModel.Vm_NFSe.NfCodigoVerificacao, Estilo, AlinhamentoHorizontal.Centro) { Height = 6.75f, };
                var stack = new VerticalStack(viewModel);
                stack.Add(campo_NFSe_NumeroNota, campo_NFSe_DataHoraEmissao, campo_NFSe_CodigoVerificacao);

                // The header line's height follows the field stack, so the identification text
                // gets the same height as the three fields.
                var linhaCabecalho = new FlexibleLine(viewModel)
                {
                    Height = stack.Height
                };

                linhaCabecalho.ComElemento(idEmitente).ComElemento(stack).ComLarguras(0, 20);
                MainVerticalStack.Add(linhaCabecalho);

                // EMITENTE
                var fnt_Regular = Estilo.CriarFonteRegular(8);
                var fnt_Negrito = Estilo.CriarFonteNegrito(8);

                // Taken from the block's BoundingBox at construction time, and shared by both
                // prestador text stacks.
                var labelBounding = BoundingBox.InflatedRetangle(0.75f);

                // The caption uses the header font's line height, while the line holding it is
                // fixed at 3.
                TextoSimples txtEmitente = new TextoSimples(viewModel, Estilo, "PRESTADOR DE SERVIÇOS")
                {
                    Height = Estilo.FonteBlocoCabecalho.AlturaLinha,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
                    AlinhamentoVertical = AlinhamentoVertical.Base,
                    TamanhoFonte = Estilo.FonteBlocoCabecalho.Tamanho
                };

                var fl_txtEmitente = new FlexibleLine(viewModel)
                {
                    Height = 3f
                };

                fl_txtEmitente.ComElemento(txtEmitente).ComLarguras(0);

                MainVerticalStack.Add(fl_txtEmitente);

                // Label column: seven right-aligned captions that pair line by line with the seven
                // values below, so any line added or removed must change in both stacks.
                var ts_emitente = new TextStack(ViewModel, labelBounding)
                {
                    LineHeightScale = 1.0f,
                };

                ts_emitente.AddLine("Razão Social: ", fnt_Regular)
                    .AddLine("Nome Fantasia: ", fnt_Regular)
                    .AddLine("CNPJ: ", fnt_Regular)
                    .AddLine("Insc. Municipal: ", fnt_Regular)
                    .AddLine("Endereço: ", fnt_Regular)
                    .AddLine("Municipio: ", fnt_Regular)
                    .AddLine("Telefone: ", fnt_Regular);

                ts_emitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Direita;
                ts_emitente.AlinhamentoVertical = AlinhamentoVertical.Centro;

                var ts_emitente_valores = new TextStack(ViewModel, labelBounding)
                {
                    LineHeightScale = 1.0f,
                };

                // Null values become empty strings, except EnderecoLinha4, Municipio and
                // EnderecoUf, which are upper-cased directly. Municipio and UF are joined as
                // MUNICIPIO/UF; in the GerarNfse path both are empty, leaving a lone slash.
                ts_emitente_valores.AddLine((ViewModel.Vm_NFSe.Emitente.RazaoSocial?.ToUpper() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.NomeFantasia?.ToUpper() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.CnpjCpf.ToCPFCNPJ() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.IM ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.EnderecoLinha4.ToUpper() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.Municipio.ToUpper() + "/" + ViewModel.Vm_NFSe.Emitente.EnderecoUf.ToUpper()), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Emitente.Telefone ?? ""), fnt_Negrito);
                ts_emitente_valores.AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda;
                ts_emitente_valores.AlinhamentoVertical = AlinhamentoVertical.Centro;

                // The line is one unit taller than the label stack. Labels get 15 and values 0 in
                // ComLarguras.
                var fl = new FlexibleLine(viewModel)
                {
                    Height = ts_emitente.Height + 1
                };

                fl.ComElemento(ts_emitente).ComElemento(ts_emitente_valores).ComLarguras(15f, 0);

                MainVerticalStack.Add(fl);
            }
        }

        /// <summary>
        /// Tomador section, again as right-aligned labels beside left-aligned values.
        /// </summary>
        private class NFSe_BlocoDestinatarioRemetente : BlocoBase
        {
            public override string Cabecalho
            {
                get
                {
                    return "TOMADOR DE SERVIÇOS";
                }
            }

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }

            public NFSe_BlocoDestinatarioRemetente(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var fnt_Regular = Estilo.CriarFonteRegular(8);
                var fnt_Negrito = Estilo.CriarFonteNegrito(8);

                var labelBounding = BoundingBox.InflatedRetangle(0.75f);

                var ts_Destinatario = new TextStack(ViewModel, labelBounding)
                {
                    LineHeightScale = 1.0f,
                };

                // Six labels that match the six value lines below one for one.
                ts_Destinatario.AddLine("Nome/Razão Social: ", fnt_Regular)
                    .AddLine("CNPJ/CPF: ", fnt_Regular)
                    .AddLine("Insc. Estadual: ", fnt_Regular)
                    .AddLine("Endereço: ", fnt_Regular)
                    .AddLine("Municipio: ", fnt_Regular)
                    .AddLine("Email: ", fnt_Regular);

                ts_Destinatario.AlinhamentoHorizontal = AlinhamentoHorizontal.Direita;
                ts_Destinatario.AlinhamentoVertical = AlinhamentoVertical.Centro;

                var ts_Destinatario_Valores = new TextStack(ViewModel, labelBounding)
                {
                    LineHeightScale = 1.0f,
                };

                // The name falls back to NomeFantasia when RazaoSocial is null or empty. The
                // Municipio/UF line upper-cases both parts directly, so neither may be null.
                ts_Destinatario_Valores.AddLine(((!string.IsNullOrEmpty(ViewModel.Vm_NFSe.Destinatario.RazaoSocial) ? ViewModel.Vm_NFSe.Destinatario.RazaoSocial : ViewModel.Vm_NFSe.Destinatario.NomeFantasia)?.ToUpper() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Destinatario.CnpjCpf.ToCPFCNPJ() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Destinatario.Ie ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Destinatario.EnderecoLinha4.ToUpper() ?? ""), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Destinatario.Municipio.ToUpper() + "/" + ViewModel.Vm_NFSe.Destinatario.EnderecoUf.ToUpper()), fnt_Negrito)
                    .AddLine((ViewModel.Vm_NFSe.Destinatario.Email ?? ""), fnt_Negrito);
                ts_Destinatario_Valores.AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda;
                ts_Destinatario_Valores.AlinhamentoVertical = AlinhamentoVertical.Centro;

                // Fixed height of 17 for the six lines, unlike the prestador line, whose height
                // follows its label stack.
                var fl = new FlexibleLine(viewModel)
                {
                    Height = 17
                };

                fl.ComElemento(ts_Destinatario).ComElemento(ts_Destinatario_Valores).ComLarguras(15f, 0);

                MainVerticalStack.Add(fl);
            }
        }

        /// <summary>
        /// One line of six equal-width numeric fields: the five federal taxes and the note total
        /// computed by NFSe_ReadXml.
        /// </summary>
        private class NFSe_BlocoCalculoImposto : BlocoBase
        {
            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Topo;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return "Cálculo do Imposto";
                }
            }

            public NFSe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                var vimpostos = ViewModel.Vm_NFSe.CalculoImposto;


                AdicionarLinhaCampos()
                .ComCampoNumerico("PIS", vimpostos.ValorPis)
                .ComCampoNumerico("COFINS", vimpostos.ValorCofins)
                .ComCampoNumerico("INSS", vimpostos.ValorInss)
                .ComCampoNumerico("IR", vimpostos.ValorIr)
                .ComCampoNumerico("CSLL", vimpostos.ValorCsll)
                .ComCampoNumerico("VALOR TOTAL DA NOTA", vimpostos.ValorTotalNota)
                .ComLargurasIguais();
            }
        }

        /// <summary>
        /// ISSQN figures at the base of the page. When CalculoIssqn.Mostrar is false, the block has
        /// no header and no fields; both NFSe_ReadXml paths set Mostrar to true.
        /// </summary>
        private class NFSe_BlocoCalculoIssqn : BlocoBase
        {
            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    // Returns an empty header when hidden, matching the constructor, which adds no
                    // fields in that case.
                    if (!ViewModel.Vm_NFSe.CalculoIssqn.Mostrar)
                        return string.Empty;

                    return "CÁLCULO DO ISSQN";
                }
            }

            public NFSe_BlocoCalculoIssqn(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                if (ViewModel.Vm_NFSe.CalculoIssqn.Mostrar)
                {
                    var issqn = ViewModel.Vm_NFSe.CalculoIssqn;

                    // The municipal registration is the emitente's IM copied by the mapper. The
                    // numbers follow in this order: services total, base, rate, ISSQN amount.
                    AdicionarLinhaCampos()
                    .ComCampo("INSCRIÇÃO MUNICIPAL", issqn.InscricaoMunicipal)
                    .ComCampoNumerico("VALOR TOTAL DOS SERVIÇOS", issqn.ValorTotalServicos)
                    .ComCampoNumerico("BASE DE CÁLCULO DO ISSQN", issqn.BaseIssqn)
                    .ComCampoNumerico("ALIQUOTA DO ISSQN", issqn.Aliquota)
                    .ComCampoNumerico("VALOR TOTAL DO ISSQN", issqn.ValorIssqn)
                    .ComLargurasIguais();
                }
            }
        }

        /// <summary>
        /// Base block with the fixed tax-regime text and notes on the left, the consultation QR
        /// code on the right, and the footer below them.
        /// </summary>
        private class NFSe_BlocoDadosAdicionais : BlocoBase
        {
            #region classe

            /// <summary>
            /// Draws the QR image for Code. A null or empty Code, or a QrCode whose Logo is null,
            /// draws nothing beyond the base element.
            /// </summary>
            internal class NFSe_BlocoDadosAdicionais_QrCode : ElementoBase
            {

                public string Code { get; private set; }

                public NFSe_BlocoDadosAdicionais_QrCode(DanfeViewModel viewModel, string code, Estilo estilo) : base(estilo, viewModel)
                {
                    Code = code;
                }

                public override void Draw(Gfx gfx)
                {
                    base.Draw(gfx);

                    var labelBounding = BoundingBox.InflatedRetangle(0.75f);
                    
                    // Desenha o código QR
                    if (!string.IsNullOrEmpty(Code))
                    {
                        var qr = new Elementos.QrCode(ViewModel, Code, Estilo, false);
                        if (qr.Logo != null)
                        {
                            // The image is a square of side AlturaMinima (25), placed 20 units
                            // right of the text area's left edge.
                            var qrBounding = new RectangleF(labelBounding.X + 20, labelBounding.Y, AlturaMinima, AlturaMinima);
                            labelBounding = labelBounding.CutLeft(AlturaMinima);
                            gfx.ShowXObject(qr.Logo, qrBounding);
                        }
                    }
                }
            }
            #endregion

            /// <summary>
            /// Height of the QR line and side of the QR square.
            /// </summary>
            public const float AlturaMinima = 25.0f;

            /// <summary>
            /// Width passed for the text column in the line that pairs the text with the QR code.
            /// </summary>
            public const float InfComplementaresLarguraPorcentagem = 75.0f;

            public override PosicaoBloco Posicao
            {
                get
                {
                    return PosicaoBloco.Base;
                }
            }

            public override bool VisivelSomentePrimeiraPagina
            {
                get
                {
                    return false;
                }
            }

            public override string Cabecalho
            {
                get
                {
                    return "INFORMAÇÕES IMPORTANTES";
                }
            }

            public NFSe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo, bool isPaintLoop, float widhtFolha) : base(viewModel, estilo, isPaintLoop, widhtFolha)
            {
                // The QR content is UrlConsultaQrCode, to which the mapper appended the InfNfse
                // Id.
                FlexibleLine qrCode = new FlexibleLine(viewModel)
                {
                    Height = AlturaMinima
                }
                .ComElemento(new NFSe_BlocoDadosAdicionais_QrCode(ViewModel, ViewModel.Vm_NFSe.UrlConsultaQrCode, Estilo))
                .ComLarguras(0);

                // The text is the fixed regime lines, then the fisco information followed by a
                // blank line only when that information is present, then
                // InformacoesComplementares.
                TextoSimples txtTributos = new TextoSimples(viewModel, Estilo, "Regime Normal.\n" + 
                                                                                "Recolhimento: ISS a recolher pelo PRESTADOR.\n" + 
                                                                                "NFS-e instituída lei 5.727/2009 CTM " + 
                                                                                "e DECRETO 1441/2019.\n"+ 
                                                                                "http://servicos.rioverde.go.gov.br/notafiscal/verificar\n\n"+
                                (string.IsNullOrEmpty(ViewModel.Vm_NFSe.InformacoesAdicionaisFisco) ? string.Empty :
                                ViewModel.Vm_NFSe.InformacoesAdicionaisFisco + "\n\n") + ViewModel.Vm_NFSe.InformacoesComplementares)
                {
                    // The element's own height is one header-font line, while the line holding it
                    // is 35 tall.
                    Height = Estilo.FonteBlocoCabecalho.AlturaLinha,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
                    AlinhamentoVertical = AlinhamentoVertical.Base,
                    TamanhoFonte = 9
                };

                FlexibleLine linhaPS = new FlexibleLine(viewModel)
                {
                    Height = qrCode.Height + 10f
                }
                .ComElemento(txtTributos)
                .ComElemento(qrCode)
                .ComLarguras(InfComplementaresLarguraPorcentagem, 0);
                
                MainVerticalStack.Add(linhaPS);

                // Footer added last, below the text and QR line, with a 6-point bold font.
                MainVerticalStack.Add(Utils.CreateRodape(viewModel,
                    BoundingBox.InflatedRetangle(0.75f),
                    Estilo.CriarFonteNegrito(6)));
            }

            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);
            }
        }

        /// <summary>
        /// Service table element: a header bar above a ten-column table with one row per entry in
        /// Vm_NFSe.Produtos.
        /// </summary>
        private class NFSe_BlocoTabelaProdutosServicos : ElementoBase
        {
            public CabecalhoBloco CabecalhoBloco { get; private set; }

            public override Blocos.Tabela Tabela { get; set; }

            /// <summary>
            /// The table area is the element's bounds with the header height cut from the top.
            /// </summary>
            public RectangleF RetanguloTabela
            {
                get
                {
                    return BoundingBox.CutTop(CabecalhoBloco.Height);
                }
            }

            /// <summary>
            /// Drawing is complete once the table's current row reaches the product count. The
            /// mapper adds one product, so a single row finishes it.
            /// </summary>
            public override bool CompletamenteDesenhada
            {
                get
                {
                    return Tabela.LinhaAtual == ViewModel.Vm_NFSe.Produtos.Count;
                }
            }

            public NFSe_BlocoTabelaProdutosServicos(DanfeViewModel viewModel, Estilo estilo) : base(estilo, viewModel)
            {
                // The table, its columns and its rows are all fixed in this constructor from the
                // view model as it stands now.
                Tabela = new Blocos.Tabela(viewModel, Estilo);

                // configura bloco de cabeçalho
                CabecalhoBloco = new CabecalhoBloco(viewModel,
                    Estilo,
                    "DESCRIMINAÇÃO DOS SERVIÇOS",
                    AlinhamentoHorizontal.Esquerda);

                // Ten columns. ITEM is given width 0 and holds the description, and the others
                // take the widths listed. AjustarLarguraColunas runs once all columns exist.
                Tabela.ComColuna(0f, AlinhamentoHorizontal.Esquerda, 0, false, "ITEM")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Centro, 0, false, "SERVIÇO")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Centro, 0, false, "CNAE")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Direita, 0, false, "QTDE")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Direita, 0, false, "VALOR R$")
                    .ComColuna(10.0f, AlinhamentoHorizontal.Direita, 0, false, "BASE CALCULO R$")
                    .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "ALIQ %")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Direita, 0, false, "ISS R$")
                    .ComColuna(8.0f, AlinhamentoHorizontal.Direita, 0, false, "DEDUÇÃO R$")
                    .ComColuna(6.0f, AlinhamentoHorizontal.Direita, 0, false, "TOTAL R$");

                Tabela.AjustarLarguraColunas();

                // The base, rate and ISS columns come from the note-level CalculoIssqn, so every
                // row repeats the same values. Quantity and unit value use three decimals; the
                // rest use two.
                foreach (var p in ViewModel.Vm_NFSe.Produtos)
                {
                    Tabela.AdicionarLinha(new List<string>()
                    {
                        p.Descricao,
                        p.CodigoListaServico,
                        p.CodigoCNAE,
                        Formatador.FormatarCasaDecimal(p.Quantidade, 3),
                        Formatador.FormatarCasaDecimal(p.ValorUnitario, 3),
                        Formatador.FormatarCasaDecimal(ViewModel.Vm_NFSe.CalculoIssqn.BaseIssqn, 2),
                        Formatador.FormatarCasaDecimal(ViewModel.Vm_NFSe.CalculoIssqn.Aliquota, 2),
                        Formatador.FormatarCasaDecimal(ViewModel.Vm_NFSe.CalculoIssqn.ValorIssqn, 2),
                        Formatador.FormatarCasaDecimal(p.ValorOutras, 2),
                        Formatador.FormatarCasaDecimal(p.ValorTotal, 2)
                    });
                }
            }

            /// <summary>
            /// Position and size are applied at draw time from the current bounds, so the table
            /// follows wherever the layout places the element. The header is drawn afterwards at
            /// the element's top, at full width.
            /// </summary>
            public override void Draw(Gfx gfx)
            {
                base.Draw(gfx);

                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx);

                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx);
            }
        }

        #endregion
    }
}
