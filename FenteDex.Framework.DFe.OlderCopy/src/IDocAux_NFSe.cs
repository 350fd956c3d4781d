/*
 * Builds the printable auxiliary document for an electronic service invoice: it turns one of two
 * XML response layouts into a DanfeViewModel and supplies the layout blocks that draw that model
 * into a PDF. A caller first gets the view model through ReadXml, whose nested reader picks the
 * Lote or Resp branch and fills issuer, recipient, tax totals and a single service line. The block
 * factory methods then build the private block classes from that view model, all sharing the
 * lazily created BaseDocAux for the PDF document and default style. Each block lays out its rows
 * in its constructor, while the nested elements compute coordinates and paint text, boxes and
 * images when Draw is called.
 */
using org.pdfclown.documents;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FenteDex.Framework.DFe.Blocos;
using FenteDex.Framework.DFe.Graphics;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// Only portrait orientation and the authorization sample XML are offered; events are not
    /// supported, so IsExist_Evento is false and Bloco_Eventos throws NotSupportedException.
    /// </summary>
    public class IDocAux_NFSe : IDocAux
    {
        /// <summary>
        /// Backing field for BaseDoc; it stays null until the property is first read, after which
        /// every block built by this instance shares the same BaseDocAux.
        /// </summary>
        private BaseDocAux _BaseDoc;

        /// <summary>
        /// A new list is built on each read; Bloco_Todos checks the view model's orientation
        /// against it, so any orientation other than Retrato is rejected.
        /// </summary>
        public List<Orientacao> OrientacaosDisponiveis => new List<Orientacao>
        {
            Orientacao.Retrato
        };

        /// <summary>
        /// Only Autorizacao is listed, which matches the only status for which Xml returns a
        /// non-empty sample.
        /// </summary>
        public List<StatusXML> XmlsDisponiveis => new List<StatusXML>
        {
            StatusXML.Autorizacao
        };

        public BaseDocAux BaseDoc
        {
            get
            {
                // Lazy creation: the first access constructs BaseDocAux with false and later
                // accesses return that same object, so the PDF document and default style stay the
                // same across all blocks.
                if (_BaseDoc == null)
                    _BaseDoc = new BaseDocAux(false);

                return _BaseDoc;
            }
        }

        /// <summary>
        /// Leaves BaseDoc uncreated; the first member that reads BaseDoc, such as Bloco_Todos or
        /// Bloco_Canhoto, triggers its construction.
        /// </summary>
        public IDocAux_NFSe()
        {
            _BaseDoc = null;
        }

        /// <summary>
        /// Returns the five main blocks in this order: identification, recipient, additional
        /// information, tax totals and ISSQN; whether each sits at the top or the bottom is
        /// declared by its own Posicao.
        /// </summary>
        public List<BlocoBase> Bloco_Todos(DanfeViewModel viewModel)
        {
            // The check runs before any style is created, so an unsupported orientation throws
            // InvalidOperationException without touching BaseDoc.
            if (!OrientacaosDisponiveis.Contains(viewModel.Orientacao))
            {
                throw new InvalidOperationException("Orientação de Documento Auxiliar não existente para essa modalidade NFSe!");
            }

            // Two compact styles derived from the shared PDF document: 4.75-point text on 8-point
            // rows for the tax totals and 5.75-point text on 6-point rows for the additional
            // information; the other blocks use BaseDoc.EstiloPadrao. Reading BaseDoc here creates
            // it on the first call.
            var padraoEstiloCalculoImposto = Utils.CriarEstiloNew(BaseDoc.PdfDocument, fontBold: false, tamanhoFonte: 4.75f, alturaLinha: 8F);
            var padraoEstiloInformacoesImportantes = Utils.CriarEstiloNew(BaseDoc.PdfDocument, fontBold: false, tamanhoFonte: 5.75f, alturaLinha: 6F);

            var retval = new List<BlocoBase>
            {
                Utils.AdicionarBloco<NFSe_BlocoIdentificacao>(viewModel,BaseDoc.EstiloPadrao),
                Utils.AdicionarBloco<NFSe_BlocoDestinatarioRemetente>(viewModel,BaseDoc.EstiloPadrao),
                Utils.AdicionarBloco<NFSe_BlocoDadosAdicionais>(viewModel,padraoEstiloInformacoesImportantes),
                Utils.AdicionarBloco<NFSe_BlocoCalculoImposto>(viewModel,padraoEstiloCalculoImposto),
                Utils.AdicionarBloco<NFSe_BlocoCalculoIssqn>(viewModel,BaseDoc.EstiloPadrao)
            };

            return retval;
        }

        /// <summary>
        /// The receipt stub is built separately from Bloco_Todos, with the default style.
        /// </summary>
        public BlocoBase Bloco_Canhoto(DanfeViewModel viewModel)
        {
            return Utils.AdicionarBloco<NFSe_BlocoCanhoto>(viewModel, BaseDoc.EstiloPadrao);
        }

        /// <summary>
        /// The service table is returned as an element rather than a BlocoBase and is constructed
        /// directly, not through Utils.AdicionarBloco.
        /// </summary>
        public ElementoBase Bloco_Produtos(DanfeViewModel viewModel)
        {
            return new NFSe_BlocoTabelaProdutosServicos(viewModel, BaseDoc.EstiloPadrao);
        }

        public ElementoBase Bloco_Eventos(DanfeViewModel viewModel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Tries the NFSe_Root1 layout first; only when that deserialization yields null is the
        /// text parsed again as NFSe_Root. Both layouts expose the same two response properties,
        /// which are handed to a fresh NFSe_ReadXml.
        /// </summary>
        public DanfeViewModel ReadXml(string xml)
        {
            var nfse_root = Utils.UnSerializer<DFe.NFS.NFSe_Root1>(xml);

            if (nfse_root != null)
            {
                var classe = new NFSe_ReadXml();
                return classe.ReadXml(nfse_root.EnviarLoteRpsSincronoResposta, nfse_root.GerarNfseResposta);
            }
            else
            {
                var nfse_root2 = Utils.UnSerializer<DFe.NFS.NFSe_Root>(xml);
                var classe = new NFSe_ReadXml();
                return classe.ReadXml(nfse_root2.EnviarLoteRpsSincronoResposta, nfse_root2.GerarNfseResposta);
            }
        }
        /// <summary>
        /// Maps a status to its sample XML; statuses outside the three cases fall through to an
        /// empty string, and Cancelamento and Evento also produce empty strings.
        /// </summary>
        public string Xml(StatusXML status)
        {
            switch (status)
            {
                case StatusXML.Autorizacao:
                    return Xml_Autorizacao();
                case StatusXML.Cancelamento:
                    return Xml_Cancelamento();
                case StatusXML.Evento:
                    return Xml_Evento();
            }
            return string.Empty;
        }
        /// <summary>
        /// Reports that this document type has no events, in line with Bloco_Eventos throwing.
        /// </summary>
        public bool IsExist_Evento => false;
        /// <summary>
        /// Returns a fixed sample in the NFSe_Root layout holding one CompNfse under
        /// GerarNfseResposta and no EnviarLoteRpsSincronoResposta element.
        /// </summary>
        private string Xml_Autorizacao()
        {
            return @"<?xml version=""1.0"" encoding=""utf-8""?><NFSe_Root><GerarNfseResposta><ListaNfse><CompNfse><Nfse><InfNfse Id=""30c27f42-f9ad-459a-9c46-63c9dd7d16d0""><Numero>19861</Numero><CodigoVerificacao>459a</CodigoVerificacao><DataEmissao>2019-06-04T16:10:24.67</DataEmissao><NfseSubstituida>0</NfseSubstituida><DescricaoCancelamento /><DescricaoSubstituicao /><Status>0</Status><Observacao>  NOTA FISCAL REFERENTE A MENSALIDADE DE JULHO/2019  BOLETO COM VENCIMENTO 01/07/2019  </Observacao><IssRetido>0</IssRetido><ValoresNfse><BaseCalculo>499.00</BaseCalculo><Aliquota>3.00</Aliquota><ValorIss>14.97</ValorIss><ValorServicos>499.0000</ValorServicos><ValorDeducoes>0.0000</ValorDeducoes><ValorPis>0.00</ValorPis><ValorCofins>0.00</ValorCofins><ValorInss>0.00</ValorInss><ValorIr>0.00</ValorIr><ValorCsll>0.00</ValorCsll><OutrasRetencoes>0.00</OutrasRetencoes><DescontoIncondicionado>0.00</DescontoIncondicionado><DescontoCondicionado>0.00</DescontoCondicionado></ValoresNfse><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Servico><ItemListaServico>01.05.000</ItemListaServico><Discriminacao>LICENCIAMENTO OU CESSAO DE DIREITO DE USO DE PROGRAMAS DE COMPUTACAO</Discriminacao><CodigoMunicipio>5218805</CodigoMunicipio><MunicipioIncidencia>5201405</MunicipioIncidencia></Servico><Prestador><CpfCnpj><Cnpj>00.000.000/0001-00</Cnpj></CpfCnpj><InscricaoMunicipal>0000</InscricaoMunicipal></Prestador><Tomador><IdentificacaoTomador><CpfCnpj><Cnpj>11111111000111</Cnpj></CpfCnpj></IdentificacaoTomador><RazaoSocial>EMPRESA EXEMPLO LTDA - ME</RazaoSocial><Endereco><Endereco>AVENIDA EXEMPLO</Endereco><Numero>0</Numero><Complemento>QUADRA 1 LOTE 1</Complemento><Bairro>CENTRO</Bairro><CodigoMunicipio>5201405</CodigoMunicipio><Cep>00000-000</Cep></Endereco><Contato><Telefone /><Email /></Contato></Tomador></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></GerarNfseResposta></NFSe_Root>";
        }
        private string Xml_Cancelamento()
        {
            return string.Empty;
        }
        private string Xml_Evento()
        {
            return string.Empty;
        }

        /// <summary>
        /// Converts the deserialized response objects into the view model. The Lote and Resp
        /// layouts keep the same data in different places, so each mapping step has a plain variant
        /// and a _Lote_ variant.
        /// </summary>
        private class NFSe_ReadXml
        {
            /// <summary>
            /// Lote wins when both are present; when both are null an empty DanfeViewModel is
            /// returned. Only the first CompNfse of the list is read, so any further invoices in
            /// the same response are not mapped.
            /// </summary>
            public DanfeViewModel ReadXml(DFe.NFS.NFSe_EnviarLoteRpsSincronoResposta Lote, DFe.NFS.NFSe_GerarNfseResposta Resp)
            {
                var retval = new DanfeViewModel();

                if (Lote != null)
                {
                    var compNfse = Lote.ListaNfse.CompNfse.FirstOrDefault();
                    var infNfse = compNfse.Nfse.InfNfse;
                    var infDeclaracao = infNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;

                    // Order matters: the issuer is mapped before the tax totals because
                    // CalculoImposto_NFSe_Lote_From copies model.Emitente.IM into
                    // CalculoIssqn.InscricaoMunicipal.
                    Identificacao_NFSe_Lote_From(retval.Vm_NFSe, infNfse);
                    // The Lote branch takes the issuer from InfNfse.PrestadorServico, which
                    // carries name and address, while the Resp branch below only has the
                    // identification held in the declaration.
                    Emitente_NFSe_Lote_From(retval.Vm_NFSe, infNfse.PrestadorServico);
                    Destinatario_NFSe_Lote_From(retval.Vm_NFSe, infDeclaracao.Tomador);
                    CalculoImposto_NFSe_Lote_From(retval.Vm_NFSe, infNfse.ValoresNfse, infDeclaracao.Servico);
                    Produto_NFSe_Lote_From(retval.Vm_NFSe, infDeclaracao.Servico);

                    // Appends the InfNfse Id to whatever prefix UrlConsultaQrCode already holds;
                    // the result is the text NFSe_BlocoDadosAdicionais hands to its QR code
                    // element.
                    retval.Vm_NFSe.UrlConsultaQrCode = retval.Vm_NFSe.UrlConsultaQrCode + infNfse.Id;
                }
                else if (Resp != null)
                {
                    var compNfse = Resp.ListaNfse.CompNfse.FirstOrDefault();
                    var infNfse = compNfse.Nfse.InfNfse;
                    var infDeclaracao = infNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;

                    // Same sequence as the Lote branch; here too the issuer must be set before
                    // CalculoImposto_NFSe_From reads model.Emitente.IM.
                    Identificacao_NFSe_From(retval.Vm_NFSe, infNfse);
                    Emitente_NFSe_From(retval.Vm_NFSe, infDeclaracao.Prestador);
                    Destinatario_NFSe_From(retval.Vm_NFSe, infDeclaracao.Tomador);
                    CalculoImposto_NFSe_From(retval.Vm_NFSe, infNfse.ValoresNfse);
                    Produto_NFSe_From(retval.Vm_NFSe, infDeclaracao.Servico, infNfse.ValoresNfse);

                    retval.Vm_NFSe.UrlConsultaQrCode = retval.Vm_NFSe.UrlConsultaQrCode + infNfse.Id;
                }

                return retval;
            }

            /// <summary>
            /// Maps the invoice header. long.Parse and DateTime.Parse throw on a missing or
            /// malformed number or date, which aborts the whole ReadXml; DateTime.Parse reads the
            /// date with the current culture.
            /// </summary>
            private void Identificacao_NFSe_From(vm_NFSe model, DFe.NFS.NFSe_tcInfNfse proc)
            {
                model.NfNumero = long.Parse(proc.Numero);
                model.DataHoraEmissao = DateTime.Parse(proc.DataEmissao);
                model.NfCodigoVerificacao = proc.CodigoVerificacao;
                model.InformacoesAdicionaisFisco = proc.OutrasInformacoes;
            }

            /// <summary>
            /// The Resp layout provides only the CPF/CNPJ and the municipal registration of the
            /// provider. The CNPJ is preferred, and the CPF is used when the CNPJ is null, empty or
            /// whitespace.
            /// </summary>
            private void Emitente_NFSe_From(vm_NFSe model, DFe.NFS.NFSe_tcIdentificacaoPrestador dadosPrestador)
            {
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = string.Empty,
                    CnpjCpf = !string.IsNullOrWhiteSpace(dadosPrestador.CpfCnpj.Cnpj) ? dadosPrestador.CpfCnpj.Cnpj : dadosPrestador.CpfCnpj.Cpf,
                    IM = dadosPrestador.InscricaoMunicipal,
                    NomeFantasia = string.Empty
                };

                // The address fields are set to empty strings rather than left null, so on this
                // path the identification block can call ToUpper on Municipio and EnderecoUf and
                // join them with a slash.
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
            /// The municipality name and the state come from Formatador.GetNomeMunicipio, looked up
            /// with the XML state and municipality code; the code itself is also kept in
            /// CodigoMunicipio.
            /// </summary>
            private void Destinatario_NFSe_From(vm_NFSe model, DFe.NFS.NFSe_tcDadosTomador destinatario)
            {
                var cidade = Formatador.GetNomeMunicipio(destinatario.Endereco.Uf, destinatario.Endereco.CodigoMunicipio);

                model.Destinatario = new EmpresaViewModel
                {
                    CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.IdentificacaoTomador.CpfCnpj.Cnpj) ? destinatario.IdentificacaoTomador.CpfCnpj.Cnpj : destinatario.IdentificacaoTomador.CpfCnpj.Cpf,
                    IM = string.IsNullOrEmpty(destinatario.IdentificacaoTomador.InscricaoMunicipal) ? string.Empty : destinatario.IdentificacaoTomador.InscricaoMunicipal,
                    RazaoSocial = destinatario.RazaoSocial,
                    Email = destinatario.Contato.Email,
                    Telefone = destinatario.Contato.Telefone,
                    EnderecoBairro = destinatario.Endereco.Bairro,
                    EnderecoLogadrouro = destinatario.Endereco.Endereco,
                    EnderecoCep = destinatario.Endereco.Cep,
                    EnderecoNumero = destinatario.Endereco.Numero,
                    Municipio = cidade.Cidade,
                    CodigoMunicipio = destinatario.Endereco.CodigoMunicipio,
                    EnderecoUf = cidade.UF,
                    EnderecoComplemento = destinatario.Endereco.Complemento
                };
            }

            /// <summary>
            /// Adds the single service line with quantity 1. Withholdings, unconditional discount
            /// and income tax are summed into ValorOutras and subtracted from the gross value.
            /// Example: ValorServicos 100, OutrasRetencoes 2, DescontoIncondicionado 3 and ValorIr
            /// 5 give ValorUnitario 100, ValorOutras 10 and ValorTotal 90.
            /// </summary>
            private void Produto_NFSe_From(vm_NFSe model, DFe.NFS.NFSe_tcDadosServico servico, DFe.NFS.NFSe_tcValoresNfse total)
            {
                model.Produtos.Add(new ProdutoViewModel
                {
                    CodigoCNAE = servico.CodigoCnae,
                    CodigoListaServico = servico.ItemListaServico,
                    Descricao = servico.Discriminacao,
                    Quantidade = 1d,
                    ValorOutras = total.OutrasRetencoes.ToDouble() + total.DescontoIncondicionado.ToDouble() + total.ValorIr.ToDouble(),
                    ValorUnitario = total.ValorServicos.ToDouble(),
                    ValorTotal = total.ValorServicos.ToDouble() - total.OutrasRetencoes.ToDouble() - total.DescontoIncondicionado.ToDouble() - total.ValorIr.ToDouble()
                });
            }

            /// <summary>
            /// Fills both tax panels from ValoresNfse. Mostrar is set to true, so
            /// NFSe_BlocoCalculoIssqn renders its header and fields. ValorTotalNota repeats the
            /// formula used for the product line's ValorTotal, so with the earlier example both
            /// show 90.
            /// </summary>
            private void CalculoImposto_NFSe_From(vm_NFSe model, DFe.NFS.NFSe_tcValoresNfse total)
            {
                // Relies on Emitente having been assigned earlier in ReadXml.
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
            /// Unlike the Resp variant, the printed number comes from the RPS identification inside
            /// the declaration, not from InfNfse.Numero.
            /// </summary>
            private void Identificacao_NFSe_Lote_From(vm_NFSe model, DFe.NFS.NFSe_tcInfNfse proc)
            {
                model.NfNumero = long.Parse(proc.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero);
                model.DataHoraEmissao = DateTime.Parse(proc.DataEmissao);
                model.NfCodigoVerificacao = proc.CodigoVerificacao;
                model.InformacoesAdicionaisFisco = proc.OutrasInformacoes;
            }

            /// <summary>
            /// In this layout the provider carries a name, a trade name and an optional address.
            /// When Endereco is null, the address fields keep whatever EmpresaViewModel starts with
            /// and no municipality lookup is done.
            /// </summary>
            private void Emitente_NFSe_Lote_From(vm_NFSe model, DFe.NFS.NFSe_tcDadosPrestador dadosPrestador)
            {
                model.Emitente = new EmpresaViewModel
                {
                    RazaoSocial = dadosPrestador.RazaoSocial,
                    CnpjCpf = !string.IsNullOrWhiteSpace(dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cnpj) ? dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cnpj : dadosPrestador.IdentificacaoPrestador.CpfCnpj.Cpf,
                    IM = dadosPrestador.IdentificacaoPrestador.InscricaoMunicipal,
                    NomeFantasia = dadosPrestador.NomeFantasia
                };

                var endereco = dadosPrestador.Endereco;

                // Only a present address triggers the lookup and fills the address fields;
                // Telefone is set to an empty string in that case.
                if (endereco != null)
                {
                    // As for the recipient, the municipality name and the state come from the
                    // lookup, not from the XML text.
                    var cidade = Formatador.GetNomeMunicipio(endereco.Uf, endereco.CodigoMunicipio);

                    model.Emitente.EnderecoLogadrouro = endereco.Endereco;
                    model.Emitente.EnderecoNumero = endereco.Numero;
                    model.Emitente.EnderecoBairro = endereco.Bairro;
                    model.Emitente.EnderecoUf = cidade.UF;
                    model.Emitente.CodigoMunicipio = endereco.CodigoMunicipio;
                    model.Emitente.Municipio = cidade.Cidade;
                    model.Emitente.EnderecoCep = endereco.Cep;
                    model.Emitente.Telefone = string.Empty;
                }
            }

            /// <summary>
            /// Same mapping as Destinatario_NFSe_From, except that the municipal registration is
            /// copied as is, so it may remain null instead of becoming an empty string.
            /// </summary>
            private void Destinatario_NFSe_Lote_From(vm_NFSe model, DFe.NFS.NFSe_tcDadosTomador destinatario)
            {
                var cidade = Formatador.GetNomeMunicipio(destinatario.Endereco.Uf, destinatario.Endereco.CodigoMunicipio);

                model.Destinatario = new EmpresaViewModel
                {
                    CnpjCpf = !string.IsNullOrWhiteSpace(destinatario.IdentificacaoTomador.CpfCnpj.Cnpj) ? destinatario.IdentificacaoTomador.CpfCnpj.Cnpj : destinatario.IdentificacaoTomador.CpfCnpj.Cpf,
                    IM = destinatario.IdentificacaoTomador.InscricaoMunicipal,
                    RazaoSocial = destinatario.RazaoSocial,
                    Email = destinatario.Contato.Email,
                    Telefone = destinatario.Contato.Telefone,
                    EnderecoBairro = destinatario.Endereco.Bairro,
                    EnderecoLogadrouro = destinatario.Endereco.Endereco,
                    EnderecoCep = destinatario.Endereco.Cep,
                    EnderecoNumero = destinatario.Endereco.Numero,
                    Municipio = cidade.Cidade,
                    CodigoMunicipio = destinatario.Endereco.CodigoMunicipio,
                    EnderecoUf = cidade.UF,
                    EnderecoComplemento = destinatario.Endereco.Complemento
                };
            }

            /// <summary>
            /// In the Lote layout the line's values come from the declaration's service values:
            /// deductions go to ValorOutras and ValorTotal equals the gross value with nothing
            /// subtracted. Example: ValorServicos 100 and ValorDeducoes 4 give ValorUnitario 100,
            /// ValorOutras 4 and ValorTotal 100.
            /// </summary>
            private void Produto_NFSe_Lote_From(vm_NFSe model, DFe.NFS.NFSe_tcDadosServico servico)
            {
                model.Produtos.Add(new ProdutoViewModel
                {
                    CodigoCNAE = servico.CodigoCnae,
                    CodigoListaServico = servico.ItemListaServico,
                    Descricao = servico.Discriminacao,
                    Quantidade = 1d,
                    ValorOutras = servico.Valores.ValorDeducoes.ToDouble(),
                    ValorUnitario = servico.Valores.ValorServicos.ToDouble(),
                    ValorTotal = servico.Valores.ValorServicos.ToDouble()
                });
            }

            /// <summary>
            /// The ISSQN base, rate and amount come from ValoresNfse, but the service total and the
            /// note total both use ValorLiquidoNfse, and the federal taxes are read from the
            /// declaration's service values instead of ValoresNfse.
            /// </summary>
            private void CalculoImposto_NFSe_Lote_From(vm_NFSe model, DFe.NFS.NFSe_tcValoresNfse total, DFe.NFS.NFSe_tcDadosServico servico)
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
        /// Receipt stub: one row with the receipt date and signature fields on the left and the
        /// NFS-e number box on the right, followed by a dashed separator line.
        /// </summary>
        private class NFSe_BlocoCanhoto : BlocoBase
        {
            public const float TextoRecebimentoAltura = 10F;
            /// <summary>
            /// Height of the date and signature row; the outer row copies it through
            /// line_dn.Height.
            /// </summary>
            public const float AlturaLinha2 = 9F;

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public NFSe_BlocoCanhoto(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                // ifd is the number box drawn by NFSe_NumeroNfCanhoto, given its own size before
                // it is placed in the row.
                var ifd = new NFSe_NumeroNfCanhoto(Estilo, ViewModel) { Height = 19F, Width = 25F };

                // The LinhaCampos is cast to FlexibleLine so it can be nested as an element of the
                // outer row; its two labelled fields have null values and get widths 30 and 0.
                var line_dn = (FlexibleLine)new DFe.Elementos.LinhaCampos(Estilo) { Height = AlturaLinha2 }
                    .ComCampo("Data de Recebimento", null, AlinhamentoHorizontal.Esquerda)
                    .ComCampo("Identificação e assinatura do recebedor", null, AlinhamentoHorizontal.Esquerda)
                    .ComLarguras(new float[] { 30, 0 });

                // Outer row: the field row first and the number box second, with widths 0 and 14,
                // at the same height as the field row.
                var flex_num_dn_nfe = new FlexibleLine { Height = line_dn.Height }
                    .ComElemento(line_dn)
                    .ComElemento(ifd)
                    .ComLarguras(new float[] { 0, 14 });

                // The dashed line is added after the row, so it separates the stub from the blocks
                // that follow.
                this.MainVerticalStack.Add(flex_num_dn_nfe, new LinhaTracejada());
            }

            /// <summary>
            /// Draws the stub's title and invoice number inside its bounding box shrunk by 1.
            /// </summary>
            private class NFSe_NumeroNfCanhoto : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public NFSe_NumeroNfCanhoto(Estilo estilo, DanfeViewModel viewModel)
                    : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    var rect = BoundingBox.InflatedRetangle(1);

                    var fonte_nfe = Estilo.CriarFonteNegrito(14);

                    var fonte_numero_folhas = Estilo.CriarFonteNegrito(11);

                    gfx.DrawString("NFS-e", rect, fonte_nfe, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                    // The drawing area moves below the title by one line height of the 14-point
                    // bold font, so the number stack starts under it.
                    rect = rect.CutTop(fonte_nfe.AlturaLinha);

                    var stack = new TextStack(rect) { AlinhamentoHorizontal = AlinhamentoHorizontal.Centro, AlinhamentoVertical = AlinhamentoVertical.Centro, LineHeightScale = 1F };
                    // The format escapes the dots as literals, so 12345 prints as 000.012.345, and
                    // a ten-digit value such as 1234567890 prints as 1234.567.890.
                    stack.AddLine("Nº.: " + ViewModel.Vm_NFSe.NfNumero.ToString("000\\.000\\.000"), fonte_numero_folhas);
                    // The series line is added only for view models whose Documento is not NFSe,
                    // so a regular NFS-e stub shows just the number.
                    if (ViewModel.Documento != Documento.NFSe)
                        stack.AddLine($"Série: {ViewModel.Vm_NFSe.NfSerie}", fonte_numero_folhas);

                    stack.Draw(gfx, PossuiContorno, danfe);
                }
            }
        }
        /// <summary>
        /// Header block: a row with the issuer's municipal heading on the left and number, issue
        /// date and verification code stacked on the right, then the PRESTADOR DE SERVIÇOS caption
        /// and a two-column label and value list describing the provider.
        /// </summary>
        private class NFSe_BlocoIdentificacao : BlocoBase
        {
            public const float LarguraCampoChaveNFe = 93f;
            public const float AlturaLinha1 = 30F;

            /// <summary>
            /// Kept as fields so RetanguloNumeroFolhas can forward to ifdNfe's rectangle.
            /// </summary>
            private NFSe_NumeroEmitente ifdNfe;
            private NFSe_IdentificacaoEmitente idEmitente;

            public override PosicaoBloco Posicao => PosicaoBloco.Topo;
            public override bool VisivelSomentePrimeiraPagina => false;
            /// <summary>
            /// Forwards the rectangle NFSe_NumeroEmitente stores at the end of its Draw; until that
            /// Draw runs it holds the default empty RectangleF.
            /// </summary>
            public override RectangleF? RetanguloNumeroFolhas => ifdNfe.RetanguloNumeroFolhas;

            public NFSe_BlocoIdentificacao(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                idEmitente = new NFSe_IdentificacaoEmitente(Estilo, ViewModel);
                ifdNfe = new NFSe_NumeroEmitente(Estilo, ViewModel);

                // Three fields of equal height, 0.675 of TamanhoPadraoStack each; the stack that
                // holds them sets the height of the whole top row.
                var NumeroNfeCanhoto = new Campo("Número da Nota", ViewModel.Vm_NFSe.NfNumero.ToString(), Estilo, AlinhamentoHorizontal.Centro)
                {
                    Height = .675F * TamanhoPadraoStack
                };

                var DataHoraEmissaoCanhoto = new Campo("Data e Hora de Emissão", ViewModel.Vm_NFSe.DataHoraEmissao.FormatarDataHora(), Estilo, AlinhamentoHorizontal.Centro)
                {
                    Height = .675F * TamanhoPadraoStack
                };

                var CodigoVerificacao = new Campo("Código de Verificação", ViewModel.Vm_NFSe.NfCodigoVerificacao, Estilo, AlinhamentoHorizontal.Centro)
                {
                    Height = .675F * TamanhoPadraoStack
                };

                var stack_num_eidnfe = new VerticalStack();
                stack_num_eidnfe.Add(NumeroNfeCanhoto, DataHoraEmissaoCanhoto, CodigoVerificacao);

                // Issuer heading with width 0 and the stacked fields with width 20; the row height
                // is the stack's total height.
                var flexLine_numeroNota_Canhoto_idEmitente_2 = new FlexibleLine { Height = stack_num_eidnfe.Height }
                    .ComElemento(idEmitente)
                    .ComElemento(stack_num_eidnfe)
                    .ComLarguras(new float[] { 0, 20 });

                MainVerticalStack.Add(flexLine_numeroNota_Canhoto_idEmitente_2);

                var fonte_8_Regular = Estilo.CriarFonteRegular(8);
                var fonte_8_Negrito = Estilo.CriarFonteNegrito(8);

                // Area shared by both text stacks of the provider list: the bounding box shrunk by
                // 0.75, as known when the constructor runs.
                var retPrestador = BoundingBox.InflatedRetangle(.75f);

                // Caption for the provider section, sized from the style's block header font and
                // aligned to the baseline.
                var Trantero4 = new TextoSimples(Estilo, "PRESTADOR DE SERVIÇOS")
                {
                    Height = Estilo.FonteBlocoCabecalho.AlturaLinha,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
                    AlinhamentoVertical = AlinhamentoVertical.Base,
                    TamanhoFonte = Estilo.FonteBlocoCabecalho.Tamanho
                };
                var LinePrestador = new FlexibleLine();
                // The caption row gets a fixed height of 3.
                LinePrestador.Height = 3;
                LinePrestador.ComElemento(Trantero4)
                .ComLarguras(new float[] { 0 });

                MainVerticalStack.Add(LinePrestador);

                // Label column. Its seven lines pair by position with the seven value lines of
                // EmitenteTextStack, so adding or removing a label needs the same change on the
                // value side.
                var PreTitulo = new TextStack(retPrestador);

                PreTitulo.LineHeightScale = 1f;

                PreTitulo.AddLine("Razão Social: ", fonte_8_Regular)
                             .AddLine("Nome Fantasia: ", fonte_8_Regular)
                             .AddLine("CNPJ: ", fonte_8_Regular)
                             .AddLine("Insc. Municipal: ", fonte_8_Regular)
                             .AddLine("Endereço: ", fonte_8_Regular)
                             .AddLine("Municipio: ", fonte_8_Regular)
                             .AddLine("Telefone: ", fonte_8_Regular);
                // Labels are right aligned so they end next to the left-aligned values in the
                // second column.
                PreTitulo.AlinhamentoHorizontal = AlinhamentoHorizontal.Direita;
                PreTitulo.AlinhamentoVertical = AlinhamentoVertical.Centro;

                var EmitenteTextStack = new TextStack(retPrestador);

                EmitenteTextStack.LineHeightScale = 1f;

                // Null name, trade name, CPF/CNPJ, registration and phone print as empty text, and
                // Strings.ToCpfCnpj formats the number. Municipio and EnderecoUf go straight to
                // ToUpper; the Resp mapping stores empty strings there, so they are not null on
                // that path.
                EmitenteTextStack.AddLine($"{ViewModel.Vm_NFSe.Emitente.RazaoSocial?.ToUpper() ?? ""}", fonte_8_Negrito)
                                 .AddLine($"{ViewModel.Vm_NFSe.Emitente.NomeFantasia?.ToUpper() ?? ""}", fonte_8_Negrito)
                                 .AddLine($"{Strings.ToCpfCnpj(ViewModel.Vm_NFSe.Emitente.CnpjCpf) ?? ""}", fonte_8_Negrito)
                                 .AddLine($"{ViewModel.Vm_NFSe.Emitente.IM ?? ""}", fonte_8_Negrito)
                                 .AddLine($"{ViewModel.Vm_NFSe.Emitente.EnderecoLinha4.ToUpper() ?? ""}", fonte_8_Negrito)
                                 .AddLine($"{ViewModel.Vm_NFSe.Emitente.Municipio.ToUpper() + "/" + ViewModel.Vm_NFSe.Emitente.EnderecoUf.ToUpper()}", fonte_8_Negrito)
                                 .AddLine($"{ViewModel.Vm_NFSe.Emitente.Telefone ?? ""}", fonte_8_Negrito);
                EmitenteTextStack.AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda;

                EmitenteTextStack.AlinhamentoVertical = AlinhamentoVertical.Centro;

                var Titulo_Num_Chave_Line = new FlexibleLine();

                // The row height follows the label stack plus one, so adding label lines also
                // grows the row; labels get width 15 and values width 0.
                Titulo_Num_Chave_Line.Height = PreTitulo.Height + 1;

                Titulo_Num_Chave_Line.ComElemento(PreTitulo)
                .ComElemento(EmitenteTextStack)
                .ComLarguras(new float[] { 15, 0 });

                MainVerticalStack.Add(Titulo_Num_Chave_Line);
            }

            /// <summary>
            /// Draws the issuer heading: an optional logo square at the left, then three centered
            /// lines naming the state, the city hall of the municipality and the document title.
            /// </summary>
            private class NFSe_IdentificacaoEmitente : ElementoBase
            {
                public DanfeViewModel ViewModel { get; private set; }

                public NFSe_IdentificacaoEmitente(Estilo estilo, DanfeViewModel viewModel)
                    : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    var rect = BoundingBox.InflatedRetangle(.75f);

                    var fonte_12_negrito = Estilo.CriarFonteNegrito(12);
                    var fonte_8_negrito = Estilo.CriarFonteNegrito(8);
                    var fonte_8_Regular = Estilo.CriarFonteRegular(8);

                    if (ViewModel.LogoMarca != null)
                    {
                        // The logo square is as tall as the area and is taken before CutLeft,
                        // which then removes the same width from the area.
                        RectangleF rectLogo = new RectangleF(rect.X, rect.Y, rect.Height, rect.Height);
                        rect = rect.CutLeft(rect.Height);
                        gfx.ShowXObject(ViewModel.LogoMarca, rectLogo);
                    }

                    // The text stack gets the area left after the logo, or the whole inflated box
                    // when there is no logo.
                    var stackEmitente = new TextStack(rect) { LineHeightScale = 1F };

                    var fonte = Estilo.CriarFonteRegular(12);

                    // The state name comes from Formatador.GetNomeUF applied to the issuer's state
                    // abbreviation; the municipality name is upper-cased.
                    stackEmitente.AddLine(
                        "ESTADO DE " + Formatador.GetNomeUF(ViewModel.Vm_NFSe.Emitente.EnderecoUf), fonte
                    )
                       .AddLine(
                           "PREFEITURA MUNICIPAL DE " + ViewModel.Vm_NFSe.Emitente.Municipio.ToUpper(), fonte_12_negrito
                    )
                       .AddLine(
                           "NOTA FISCAL DE SERVIÇOS ELETRÔNICA (NFS-e)", fonte_12_negrito
                    );

                    stackEmitente.AlinhamentoHorizontal = AlinhamentoHorizontal.Centro;
                    stackEmitente.AlinhamentoVertical = AlinhamentoVertical.Centro;

                    stackEmitente.Draw(gfx, PossuiContorno, danfe);
                }
            }

            /// <summary>
            /// Draws the DANFSE title box from top to bottom, then anchors the number and series to
            /// the bottom edge; RetanguloNumeroFolhas is assigned only at the end of Draw.
            /// </summary>
            private class NFSe_NumeroEmitente : ElementoBase
            {
                public RectangleF RetanguloNumeroFolhas { get; private set; }
                public DanfeViewModel ViewModel { get; private set; }

                public NFSe_NumeroEmitente(Estilo estilo, DanfeViewModel viewModel)
                    : base(estilo)
                {
                    ViewModel = viewModel;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    const float offsetInflatePX = 2.5F;

                    var retanguloEmit = BoundingBox.InflatedRetangle(1, .5f, offsetInflatePX);
                    var rect = retanguloEmit;

                    var fonte_12_negrito = Estilo.CriarFonteNegrito(12);

                    var fontHeight_12_negrito = fonte_12_negrito.AlturaLinha;

                    gfx.DrawString("DANFSE", rect, fonte_12_negrito, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Topo);
                    // Each CutTop moves the area below what was just printed: here the title
                    // height plus 0.5.
                    rect = rect.CutTop(fontHeight_12_negrito + .5f);

                    var fontRegular = Estilo.CriarFonteRegular(8);
                    var fontHeightRegular = (float)fontRegular.AlturaLinha;

                    new TextStack(rect) { AlinhamentoVertical = AlinhamentoVertical.Topo }
                        .AddLine("Documento Auxiliar da Nota", fontRegular)
                        .AddLine("Fiscal de Serviço Eletrônica", fontRegular)
                        .Draw(gfx, PossuiContorno, danfe);

                    // Skips the two subtitle lines plus 1.5 before the entry and exit legend.
                    rect = rect.CutTop(fontHeightRegular * 2 + 1.5F);

                    new TextStack(rect) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda }
                        .AddLine("0 - ENTRADA", fontRegular)
                        .AddLine("1 - SAÍDA", fontRegular)
                        .Draw(gfx, PossuiContorno, danfe);

                    // The TipoNF square is 1.75 line heights on each side, right aligned and
                    // centred on the two legend lines. With a line height of 8 it is 14 wide and
                    // starts 1 unit below the legend top, since (16 - 14) / 2 = 1.
                    float SimboloTipoNfSize = fontHeightRegular * 1.75F;
                    RectangleF BorderTipoNf = new RectangleF(rect.Right - SimboloTipoNfSize, rect.Y + ((fontHeightRegular * 2) - SimboloTipoNfSize) / 2, SimboloTipoNfSize, SimboloTipoNfSize);

                    gfx.StrokeRectangle(BorderTipoNf, .25F);
                    // Prints the text of ViewModel.TipoNF inside the square in the page-number
                    // font.
                    gfx.DrawString(ViewModel.TipoNF.ToString(), BorderTipoNf, Estilo.FonteNumeroFolhas, AlinhamentoHorizontal.Centro, AlinhamentoVertical.Centro);

                    var stackNumeroNFe_fonte = Estilo.FonteNumeroFolhas;
                    var NumeroNFe_fontHeight = Estilo.FonteNumeroFolhas.AlturaLinha;

                    // The number stack needs two lines of the page-number font at 1.25 spacing
                    // plus one regular line. With heights 10 and 8 that is 10 * 2 * 1.25 + 8 = 33,
                    // and setting Y to Bottom - 33 pins the stack to the lower edge whatever sits
                    // above it.
                    rect.Height = (NumeroNFe_fontHeight * 2 * 1.25F) + fontHeightRegular;

                    rect.Y = retanguloEmit.Bottom - rect.Height;

                    var stackNumeroNFe = new TextStack(rect) { AlinhamentoVertical = AlinhamentoVertical.Topo, AlinhamentoHorizontal = AlinhamentoHorizontal.Centro };

                    // Uses the same 000.000.000 pattern as the stub, but here the series line is
                    // printed for every document type.
                    stackNumeroNFe.AddLine("Nº.: " + ViewModel.Vm_NFSe.NfNumero.ToString("000\\.000\\.000"), stackNumeroNFe_fonte)
                        .AddLine($"Série: {ViewModel.Vm_NFSe.NfSerie}", stackNumeroNFe_fonte);

                    stackNumeroNFe.Draw(gfx, PossuiContorno, danfe);

                    // Bottom strip of the title box, one page-number font line high and full
                    // width, exposed to the block through RetanguloNumeroFolhas.
                    RetanguloNumeroFolhas = new RectangleF(retanguloEmit.Left, retanguloEmit.Bottom - Estilo.FonteNumeroFolhas.AlturaLinha, retanguloEmit.Width, Estilo.FonteNumeroFolhas.AlturaLinha);
                }
            }
        }

        /// <summary>
        /// Recipient block under the TOMADOR DE SERVIÇOS header: labels and values in two columns
        /// of widths 15 and 0, six lines each, paired by position.
        /// </summary>
        private class NFSe_BlocoDestinatarioRemetente : BlocoBase
        {
            public override string Cabecalho => "TOMADOR DE SERVIÇOS";
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public NFSe_BlocoDestinatarioRemetente(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                var fonteRegular = Estilo.CriarFonteRegular(8);
                var fonteNegrito = Estilo.CriarFonteNegrito(8);

                var ret = BoundingBox.InflatedRetangle(.75f);

                var DestinatarioTitulo = new TextStack(ret)
                {
                    LineHeightScale = 1
                };

                DestinatarioTitulo.AddLine("Nome/Razão Social: ", fonteRegular)
                             .AddLine("CNPJ/CPF: ", fonteRegular)
                             .AddLine("Insc. Estadual: ", fonteRegular)
                             .AddLine("Endereço: ", fonteRegular)
                             .AddLine("Municipio: ", fonteRegular)
                             .AddLine("Email: ", fonteRegular);

                DestinatarioTitulo.AlinhamentoHorizontal = AlinhamentoHorizontal.Direita;
                DestinatarioTitulo.AlinhamentoVertical = AlinhamentoVertical.Centro;

                var DadosDestinatarioTextStack = new TextStack(ret)
                {
                    LineHeightScale = 1
                };

                // The name falls back to NomeFantasia when RazaoSocial is null or empty; the third
                // value line shows Destinatario.Ie, and the order of these six lines must match
                // the labels above.
                DadosDestinatarioTextStack.AddLine($"{(!String.IsNullOrEmpty(ViewModel.Vm_NFSe.Destinatario.RazaoSocial) ? ViewModel.Vm_NFSe.Destinatario.RazaoSocial : ViewModel.Vm_NFSe.Destinatario.NomeFantasia).ToUpper() ?? ""}", fonteNegrito)
                             .AddLine($"{Strings.ToCpfCnpj(ViewModel.Vm_NFSe.Destinatario.CnpjCpf) ?? ""}", fonteNegrito)
                             .AddLine($"{ViewModel.Vm_NFSe.Destinatario.Ie ?? ""}", fonteNegrito)
                             .AddLine($"{ViewModel.Vm_NFSe.Destinatario.EnderecoLinha4.ToUpper() ?? ""}", fonteNegrito)
                             .AddLine($"{ViewModel.Vm_NFSe.Destinatario.Municipio.ToUpper() + "/" + ViewModel.Vm_NFSe.Destinatario.EnderecoUf.ToUpper() }", fonteNegrito)
                             .AddLine($"{ViewModel.Vm_NFSe.Destinatario.Email ?? ""}", fonteNegrito);

                DadosDestinatarioTextStack.AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda;
                DadosDestinatarioTextStack.AlinhamentoVertical = AlinhamentoVertical.Centro;

                // Fixed row height of 1.7 times TamanhoPadraoStack (0.85 * 2), whatever the number
                // of lines in the stacks.
                var Param_flexLine_dsd = new FlexibleLine { Height = .85f * TamanhoPadraoStack * 2 }
                    .ComElemento(DestinatarioTitulo)
                    .ComElemento(DadosDestinatarioTextStack);

                Param_flexLine_dsd.ComLarguras(new float[] { 15, 0 });

                MainVerticalStack.Add(Param_flexLine_dsd);
            }
        }
        /// <summary>
        /// A single row of six equal-width numeric fields holding the federal taxes and the note
        /// total computed in NFSe_ReadXml.
        /// </summary>
        private class NFSe_BlocoCalculoImposto : BlocoBase
        {
            public override string Cabecalho => "Cálculo do Imposto";
            public override PosicaoBloco Posicao => PosicaoBloco.Topo;

            public NFSe_BlocoCalculoImposto(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                var c = ViewModel.Vm_NFSe.CalculoImposto;

                AdicionarLinhaCampos()
                    .ComCampoNumerico("PIS", c.ValorPis)
                    .ComCampoNumerico("COFINS", c.ValorCofins)
                    .ComCampoNumerico("INSS", c.ValorInss)
                    .ComCampoNumerico("IR", c.ValorIr)
                    .ComCampoNumerico("CSLL", c.ValorCsll)
                    .ComCampoNumerico("VALOR TOTAL DA NOTA", c.ValorTotalNota)
                    .ComLargurasIguais();
            }
        }
        /// <summary>
        /// ISSQN panel. When CalculoIssqn.Mostrar is false, both the header text and the field row
        /// are left out; both NFSe_ReadXml branches set it to true.
        /// </summary>
        private class NFSe_BlocoCalculoIssqn : BlocoBase
        {
            public override PosicaoBloco Posicao => PosicaoBloco.Base;
            public override string Cabecalho
            {
                get
                {
                    if (ViewModel.Vm_NFSe.CalculoIssqn.Mostrar == false)
                        return String.Empty;
                    else
                        return "CÁLCULO DO ISSQN";
                }
            }

            public NFSe_BlocoCalculoIssqn(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                if (ViewModel.Vm_NFSe.CalculoIssqn.Mostrar)
                {
                    var c = ViewModel.Vm_NFSe.CalculoIssqn;

                    // The registration comes from CalculoIssqn.InscricaoMunicipal, which
                    // NFSe_ReadXml copied from the issuer.
                    AdicionarLinhaCampos()
                        .ComCampo("INSCRIÇÃO MUNICIPAL", c.InscricaoMunicipal, AlinhamentoHorizontal.Centro)
                        .ComCampoNumerico("VALOR TOTAL DOS SERVIÇOS", c.ValorTotalServicos)
                        .ComCampoNumerico("BASE DE CÁLCULO DO ISSQN", c.BaseIssqn)
                        .ComCampoNumerico("ALIQUOTA DO ISSQN", c.Aliquota)
                        .ComCampoNumerico("VALOR TOTAL DO ISSQN", c.ValorIssqn)
                        .ComLargurasIguais();
                }
            }
        }

        /// <summary>
        /// Bottom block: the important-information text on the left, the QR code on the right and
        /// the footer from Utils.CreateRodape beneath them.
        /// </summary>
        private class NFSe_BlocoDadosAdicionais : BlocoBase
        {
            /// <summary>
            /// Height of the QR code row; the QR element also uses it as the side length of the
            /// image.
            /// </summary>
            public const float AlturaMinima = 25F;
            public const float InfComplementaresLarguraPorcentagem = 75F;

            public override PosicaoBloco Posicao => PosicaoBloco.Base;
            public override bool VisivelSomentePrimeiraPagina => false;
            public override string Cabecalho => "INFORMAÇÕES IMPORTANTES";

            public NFSe_BlocoDadosAdicionais(DanfeViewModel viewModel, Estilo estilo)
                : base(viewModel, estilo)
            {
                // The QR element takes the whole of this inner row.
                var line_aux = new FlexibleLine { Height = AlturaMinima }
                    .ComElemento(new NFSe_BlocoDadosAdicionais_QrCode(ViewModel.Vm_NFSe.UrlConsultaQrCode, Estilo))
                    .ComLarguras(new float[] { 0 });

                // Fixed notice lines come first, then the fiscal information followed by a blank
                // line only when present, then the complementary information. Example: with empty
                // fiscal text, the notice's closing blank line is followed directly by
                // InformacoesComplementares.
                TextoSimples tw = new TextoSimples(Estilo, "ME ou EPP optante pelo Simples Nacional. Recolhimento: ISS a recolher pelo PRESTADOR.\nEssa nota não gera direito a crédito fiscal do ISSQN.\n\n" + (String.IsNullOrEmpty(ViewModel.Vm_NFSe.InformacoesAdicionaisFisco) ? String.Empty : ViewModel.Vm_NFSe.InformacoesAdicionaisFisco + "\n\n") + ViewModel.Vm_NFSe.InformacoesComplementares)
                {
                    Height = Estilo.FonteBlocoCabecalho.AlturaLinha,
                    AlinhamentoHorizontal = AlinhamentoHorizontal.Esquerda,
                    AlinhamentoVertical = AlinhamentoVertical.Base,
                    TamanhoFonte = 9.00f,
                };

                // The outer row is 10 taller than the QR row, 35 in all; the text gets width 75
                // and the QR element width 0.
                var IrfomacoesComplementares_FlexLine = new FlexibleLine { Height = line_aux.Height + 10 }
                                            .ComElemento(tw)
                                            .ComElemento(line_aux)
                                            .ComLarguras(new float[] { InfComplementaresLarguraPorcentagem, 0 });

                MainVerticalStack.Add(IrfomacoesComplementares_FlexLine);

                var fonte_6 = Estilo.CriarFonteNegrito(6);

                // The footer spans the block's bounding box shrunk by 0.75 and uses a 6-point bold
                // font.
                var rodape = Utils.CreateRodape(BoundingBox.InflatedRetangle(.75f), fonte_6);

                MainVerticalStack.Add(rodape);
            }

            public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
            {
                base.Draw(gfx, PossuiContorno, danfe);
            }

            /// <summary>
            /// Draws the QR code for Code; when Code is null or empty nothing is drawn beyond the
            /// base element.
            /// </summary>
            internal class NFSe_BlocoDadosAdicionais_QrCode : ElementoBase
            {
                public String Code { get; private set; }

                public NFSe_BlocoDadosAdicionais_QrCode(String code, Estilo estilo)
                    : base(estilo)
                {
                    Code = code;
                }

                public override void Draw(Gfx gfx, bool PossuiContorno, Document danfe)
                {
                    base.Draw(gfx, PossuiContorno, danfe);

                    var rect = BoundingBox.InflatedRetangle(.75f);

                    if (!String.IsNullOrEmpty(Code))
                    {
                        var imqrCode = new QrCode(Code, danfe, Estilo, false);

                        if (imqrCode.Logo != null)
                        {
                            // The image is a 25 by 25 square placed 20 units right of the area's
                            // left edge, at its top; it is drawn only when QrCode produced a Logo.
                            RectangleF rectQrCode = new RectangleF(rect.X + 20, rect.Y, AlturaMinima, AlturaMinima);
                            rect = rect.CutLeft(AlturaMinima);
                            gfx.ShowXObject(imqrCode.Logo, rectQrCode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Service table element: a CabecalhoBloco caption at the top and a ten-column Tabela below
        /// it, with one row per product in the view model.
        /// </summary>
        private class NFSe_BlocoTabelaProdutosServicos : ElementoBase
        {
            public CabecalhoBloco CabecalhoBloco { get; private set; }
            public override Blocos.Tabela Tabela { get; set; }
            public DanfeViewModel ViewModel { get; private set; }

            /// <summary>
            /// Area below the caption: the bounding box minus the caption height at the top.
            /// </summary>
            public RectangleF RetanguloTabela => BoundingBox.CutTop(CabecalhoBloco.Height);

            /// <summary>
            /// Drawing counts as complete once the table's current row reaches the product count.
            /// </summary>
            public override bool CompletamenteDesenhada => Tabela.LinhaAtual == ViewModel.Vm_NFSe.Produtos.Count;

            public NFSe_BlocoTabelaProdutosServicos(DanfeViewModel viewModel, Estilo estilo)
                : base(estilo)
            {
                // A null view model is rejected here, before any column or row is built.
                ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

                Tabela = new Tabela(false, Estilo);

                CabecalhoBloco = new CabecalhoBloco(Estilo, "DESCRIMINAÇÃO DOS SERVIÇOS", AlinhamentoHorizontal.Esquerda);

                // Column widths are declared here and adjusted by AjustarLarguraColunas once all
                // columns exist, before any row is added.
                Tabela.ComColuna(0, AlinhamentoHorizontal.Esquerda, 0, false, "ITEM")
                      .ComColuna(6, AlinhamentoHorizontal.Centro, 0, false, "SERVIÇO")
                      .ComColuna(6, AlinhamentoHorizontal.Centro, 0, false, "CNAE")
                      .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "QTDE")
                      .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "VALOR R$")
                      .ComColuna(10, AlinhamentoHorizontal.Direita, 0, false, "BASE CALCULO R$")
                      .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "ALIQ %")
                      .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "ISS R$")
                      .ComColuna(8, AlinhamentoHorizontal.Direita, 0, false, "DEDUÇÃO R$")
                      .ComColuna(6, AlinhamentoHorizontal.Direita, 0, false, "TOTAL R$");

                Tabela.AjustarLarguraColunas();

                // Each row repeats the note-level ISSQN base, rate and amount from CalculoIssqn;
                // quantity and unit value get 3 decimals, the rest use FormatarCasaDecimal's
                // default. Values follow the column order, so this list and the ComColuna calls
                // must stay aligned.
                foreach (var ele in ViewModel.Vm_NFSe.Produtos)
                {
                    Tabela.AdicionarLinha(
                        new List<String>
                        {
                            ele.Descricao,
                            ele.CodigoListaServico,
                            ele.CodigoCNAE,
                            ele.Quantidade.FormatarCasaDecimal(3),
                            ele.ValorUnitario.FormatarCasaDecimal(3),
                            ViewModel.Vm_NFSe.CalculoIssqn.BaseIssqn.FormatarCasaDecimal(),
                            ViewModel.Vm_NFSe.CalculoIssqn.Aliquota.FormatarCasaDecimal(),
                            ViewModel.Vm_NFSe.CalculoIssqn.ValorIssqn.FormatarCasaDecimal(),
                            ele.ValorOutras.FormatarCasaDecimal(),
                            ele.ValorTotal.FormatarCasaDecimal()
                        }
                    );
                }
            }

            /// <summary>
            /// Places the table in RetanguloTabela on every draw, so it follows the element's
            /// current bounds, draws it with the outline flag set, then draws the caption at the
            /// element's top-left corner with the element's width.
            /// </summary>
            public override void Draw(Gfx gfx, bool possuiContorno, Document danfe)
            {
                base.Draw(gfx, possuiContorno, danfe);

                Tabela.SetPosition(RetanguloTabela.Location);
                Tabela.SetSize(RetanguloTabela.Size);
                Tabela.Draw(gfx, true, danfe);

                CabecalhoBloco.SetPosition(X, Y);
                CabecalhoBloco.Width = Width;
                CabecalhoBloco.Draw(gfx, true, danfe);
            }
        }
    }
}
