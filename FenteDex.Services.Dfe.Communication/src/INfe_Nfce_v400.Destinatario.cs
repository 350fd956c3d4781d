/*
 * Fills the recipient, delivery-place, XML-download authorization and referenced-document parts of
 * an NFe_A, using request data from T008_Nfe_Solicitacoes and lookups through DbContext.
 * Destinatario turns the client record into the recipient group, the optional delivery place and
 * the autXML list. DocumentosReferenciados adds the referenced receipts and notes for model 55
 * and, on every path, hands back the movement's DadosAdicionais through its ref parameter. Both
 * methods read or write nfe.Identificacao, so that group must already exist when they run, and
 * Destinatario also reads its cUF.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Infra;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce_v400 : ServiceController, IDocumento
    {
        #region Pre_Emitir_Nfce_v400...
        /// <summary>
        /// Builds nfe.Destinatario from nfCli. A null nfCli is rejected only for model 55; other
        /// models continue with no recipient, and the autXML part still runs.
        /// </summary>
        private void Destinatario(NFe_A nfe, T008_Nfe_Solicitacoes t008, NotasFiscais_Clientes nfCli, C002_Municipios municipio)
        {
            var destinatario_IE = string.Empty;

            if (nfCli != null)
            {
                var destinatario_CPF = string.Empty;
                string destinatario_CNPJ = string.Empty;

                // The document type decides which one of CPF or CNPJ is filled; the other is set
                // to null so only one is sent. An unrecognised number throws with the raw value in
                // the message, and any other enum value throws ArgumentOutOfRangeException.
                switch (nfCli.CPF_CNPJ.GetIdentificationDocType())
                {
                    case TipoDeDocumentoIDEnum.NotDefined:
                        throw new InvalidOperationException("O número informado para CPF/CNPJ do Destinatário é ínválido! [" + nfCli.CPF_CNPJ + "]");
                    case TipoDeDocumentoIDEnum.Cpf:
                        destinatario_CPF = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        destinatario_CNPJ = null;
                        break;
                    case TipoDeDocumentoIDEnum.Cnpj:
                        destinatario_CPF = null;
                        destinatario_CNPJ = nfCli.CPF_CNPJ.RemoveIlegalChars();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }


                // When Config_Dfe_Ambiente is 2, the real name is replaced by the fixed
                // homologation text. Otherwise an empty RazaoSocial becomes null, so xNome is left
                // out instead of being sent blank.
                var destinatario_RazSocial = BaseController.SettingFileStatic.Config_Dfe_Ambiente == 2 ? "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : nfCli.RazaoSocial != string.Empty ? nfCli.RazaoSocial : null;
                destinatario_IE = nfCli.IE.RemoveIlegalChars();

                #region Corrigindo informacoes de municipios...
                //Problema gerado na mudança do plugin de importação da nota fiscal na tela do Salesmobile (2015-06-04)
                //Pelo mapeamento dos dados na importação agora vem o codigo do municipio correto (nfe).
                //Todos anteriores foi pegodo como a coluna municipio (nota_fiscais_cliente)
                if (!(nfCli.Municipio.Equals(municipio.C002_Nome) && nfCli.UF.Equals(municipio.C002_UF)))
                {
                    // Runs only when the municipio passed in differs from the client's name or UF.
                    // In that case it is replaced by the row whose name and UF both match the
                    // client. If no row matches, the method throws with the request's T008_IDNF.
                    // nfCli.Municipio must not be null, since Equals is called on it.
                    municipio = DbContext.C002_Municipios.FirstOrDefault(
                        m => m.C002_Nome == nfCli.Municipio && m.C002_UF == nfCli.UF);
                    if (municipio == null)
                    {
                        throw new Exception("Informações do destinatário[municipio] não encontradas para a requisição n°: " + t008.T008_IDNF);
                    }
                }
                #endregion


                // IE is set here for now and is rewritten below once indIEDest is known.
                NFe_E destinatario = new NFe_E
                {
                    CPF = destinatario_CPF,
                    CNPJ = destinatario_CNPJ,
                    IE = destinatario_IE,
                    xNome = destinatario_RazSocial?.FormatText(),
                };


                // The address group is built only when Endereco has text. If it is empty, the
                // recipient has no address.
                if (!string.IsNullOrEmpty(nfCli.Endereco))
                {
                    // cMun passes the geo code through int.Parse, so leading zeros are dropped
                    // ("04106902" becomes "4106902"), and a non-numeric code throws
                    // FormatException. cPais and xPais are fixed values.
                    destinatario.Endereco = new NFe_E05()
                                                {
                                                    CEP = nfCli.CEP.RemoveIlegalChars(),
                                                    cMun = int.Parse(municipio.C002_GeoCodigo).ToString(),
                                                    cPais = "1058",
                                                    fone = nfCli.Telefone.RemoveIlegalChars(),
                                                    nro = nfCli.Numero.RemoveIlegalChars(),
                                                    UF = nfCli.UF,
                                                    xBairro = nfCli.Bairro.RemoveIlegalChars(),
                                                    xCpl = nfCli.Complemento.RemoveIlegalChars()?.FormatText(),
                                                    xLgr = nfCli.Endereco.RemoveIlegalChars()?.FormatText(),
                                                    xMun = nfCli.Municipio.RemoveIlegalChars(),
                                                    xPais = "BRASIL"
                                                };
                }


                // com base na PT 2016.001_v1.20 :: 
                // IE = AAAAAAAAAAAA Preenchido com o número da IE ou "Isento" se for isento...               
                // QUANDO INFORMAR UMA IE ISENTO TBÉM NÃO É PERMITIDO O INDICADOR indIeDest = 1 OU 2...


                if (string.IsNullOrEmpty(destinatario_IE) || destinatario_IE.Equals("ISENTO"))
                {
                    // An empty IE or the exact text "ISENTO" (case-sensitive, after cleaning)
                    // gives indicator "9" and no IE, following the note above that an exempt IE
                    // must not go with indicator 1 or 2.
                    destinatario.indIEDest = "9";   // QUANDO INFORMAR UM timb ERRADO NA EMISSAO SÒ DA ERRO DE REJEICAO 330 (IMPEDITIVA)N             
                    destinatario.IE = null;           // ASSIM CASO A EMPRESA SEJA ISENTA = "ISENTO", CASO A EMPRESA NÃO SEJA ISENTA = 1
                }
                else
                {
                    // With a real IE, the indicator is "1" only for ICMS contributors and "9"
                    // otherwise, and the IE is kept in both cases. For example, a non-contributor
                    // with a filled IE gets "9" plus the IE.
                    destinatario.indIEDest = nfCli.IsContribuinteICMS ? "1" : "9";
                    destinatario.IE = destinatario_IE;
                }


                // The delivery place is created only when none was set earlier and S010_ID equals
                // "929" exactly. It copies the recipient's CPF/CNPJ, so it must come after the
                // switch above.
                if (nfe.LocalEntrega == null && t008.NotasFiscais_Movimentos.S010_ID.Equals("929"))
                {
                    // Unlike the address group, cMun here takes C002_GeoCodigo as it is, without
                    // the int.Parse step.
                    nfe.LocalEntrega = new NFe_G()
                    {
                        CNPJ = destinatario.CNPJ,
                        CPF = destinatario.CPF,
                        xLgr = nfCli.Endereco.RemoveIlegalChars(),
                        nro = nfCli.Numero.RemoveIlegalChars(),
                        xCpl = nfCli.Complemento.RemoveIlegalChars()?.FormatText(),
                        xBairro = nfCli.Bairro.RemoveIlegalChars()?.FormatText(),
                        cMun = municipio.C002_GeoCodigo,
                        xMun = nfCli.Municipio.RemoveIlegalChars(),
                        UF = nfCli.UF
                    };
                }


                // Assigned last, so every check above has passed before the recipient is attached.
                nfe.Destinatario = destinatario;
            }
            else if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Modelo.Equals("55"))
            {
                throw new InvalidOperationException("Informações do destinatário são obrigatórias para notas fiscais modelo 55 (NF-e)");
            }

            #region Autorizacao de acesso...

            // The constant is reduced to its digits so it can be compared with the cleaned
            // recipient CNPJ. When cUF is not "29" and the recipient is a different CNPJ, the list
            // starts with that CNPJ. When cUF is "29", it starts with the other fixed CNPJ. Either
            // branch replaces any list already on nfe.
            if (nfe.Destinatario?.CNPJ != "11.222.333/0001-81".ToOnlyNumbers()
                && nfe.Identificacao.cUF != "29")
            {
                nfe.autXML = new List<NFe_GA01> { new NFe_GA01() { CNPJ = "11.222.333/0001-81".ToOnlyNumbers() } };
            }
            else if (nfe.Identificacao.cUF == "29")
            {
                nfe.autXML = new List<NFe_GA01> { new NFe_GA01() { CNPJ = "99888777000166" } };
            }

            //Aqui acrescentamos os autorizados ao download do XML baseados na tabela C011 Clientes_AutorizadosDownloadXML...
            if (nfCli != null)
            {
                // Matches Cliente_Id against the raw CPF_CNPJ, not the cleaned one, so the stored
                // ids must use the same formatting. Each entry becomes a CPF authorization only
                // when detected as Cpf; every other result, NotDefined included, goes in as CNPJ.
                var autorizados = DbContext.C011_Clientes_AutorizadosDownloadXML.Where(e => e.Cliente_Id == nfCli.CPF_CNPJ).ToList();
                foreach (var aut in autorizados)
                    nfe.autXML.Add(aut.C011_Id.GetIdentificationDocType() == TipoDeDocumentoIDEnum.Cpf
                        ? new NFe_GA01() { CPF = aut.C011_Id.RemoveIlegalChars() }
                        : new NFe_GA01() { CNPJ = aut.C011_Id.RemoveIlegalChars() });
            }

            #endregion

            //Em caso de duvida na identificação do Grupo/Campo refrenciar caderno RB-TS 3.3.1.1
        }

        /// <summary>
        /// Every path assigns szInfoAdicionais from DadosAdicionais. Referenced documents are built
        /// only for model 55: the avulsa branch, or the branch whose S010_ID contains "929". In the
        /// avulsa branch the assignment comes after the loops, so an exception leaves the caller's
        /// value unchanged.
        /// </summary>
        private void DocumentosReferenciados(NFe_A nfe, T008_Nfe_Solicitacoes t008, ref string szInfoAdicionais)
        {
            // Any model other than "55" skips straight to the else at the end and gets only the
            // additional-info text.
            if (t008.T008_Modelo.Equals("55"))
            {
                #region Aqui devemos pegar todas as notas referenciadas (x,y,...) relacionadas a nota em questão...
                //Em caso de duvida na identificação do Grupo/Campo refrenciar caderno RB-TS 3.3.1.1

                if (t008.NotasFiscais_Movimentos.IsNFAvulsa)
                {
                    //Montando grupo de itens do Cupona Fiscal referenciados vendas da NF-e (55) avulsa...   
                    nfe.Identificacao.NFReferenciada = new List<NFe_B12a>();

                    //Obtendo todos os cupons referenciados por ele...
                    foreach (var notasFiscaisCFReferenciado in t008.NotasFiscais_Movimentos.T014_NFSaida_CFReferenciado)
                    {
                        // Each referenced fiscal receipt becomes an ECF entry, with the COO padded
                        // to six digits and the ECF id to three (COO 123, ECF 7 give "000123" and
                        // "007"). These entries come before the referenced notes in the list.
                        nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                        {
                            ECF = new NFe_B20j()
                            {
                                mod = "2D",
                                nCOO = notasFiscaisCFReferenciado.T014_COO.ToString("000000"),
                                nECF = notasFiscaisCFReferenciado.IDECF.ToString("000")
                            }
                        });
                    }

                    //Obtendo todas as notas referenciadas por ele...
                    foreach (var notasFiscais_NFReferenciada in t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada)
                    {
                        // Referenced models 55 and 65 are identified only by their access key. Any
                        // other model needs the Modelo1A group built in the else branch.
                        if (notasFiscais_NFReferenciada.T015_Modelo.Equals("55") ||
                            notasFiscais_NFReferenciada.T015_Modelo.Equals("65"))
                        {
                            nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                            {
                                refNFe = notasFiscais_NFReferenciada.T015_ChaveAcesso
                            });
                        }
                        else
                        {
                            // The query is filtered by the referenced note's UF only and runs
                            // twice, once for Any and again for First. If no municipality matches,
                            // an exception is thrown before anything is added.
                            var municipios = DbContext.C002_Municipios.Where(c => c.C002_UF == notasFiscais_NFReferenciada.T015_UF);
                            if (!municipios.Any())
                            {
                                throw new Exception("Dados da unidade da federação informada na nota avulsa não encontrados.");
                            }

                            // cUF is the first two characters of the first matching geo code (e.g.
                            // "3550308" gives "35"). AAMM is the two-digit year followed by the
                            // two-digit month of the emission date.
                            nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                            {
                                Modelo1A = new NFe_B14()
                                {
                                    AAMM = notasFiscais_NFReferenciada.T015_DataDeEmissao.ToString("yyMM"),
                                    CNPJ = notasFiscais_NFReferenciada.T015_CPFCNPJ.RemoveIlegalChars(),
                                    cUF = municipios.First().C002_GeoCodigo.Substring(0, 2),
                                    mod = notasFiscais_NFReferenciada.T015_Modelo,
                                    nNF = notasFiscais_NFReferenciada.T015_Numero.ToString(),
                                    serie = notasFiscais_NFReferenciada.T015_Serie
                                }
                            });
                        }
                    }

                    // Assigned only after both loops have finished.
                    szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
                }
                else
                {
                    #region Bloco atendendo casos de NFE referente a nota de simples remessa - entrega futura(929)...           
                    // Uses Contains rather than the exact match used for the delivery place in
                    // Destinatario. Any S010_ID holding "929" takes this branch.
                    if (t008.NotasFiscais_Movimentos.S010_ID.Contains("929"))
                    {
                        // A fresh list replaces any earlier references. If no references are found
                        // below, it stays empty rather than null.
                        nfe.Identificacao.NFReferenciada = new List<NFe_B12a>();


                        //Obtendo todas as notas referenciadas por ele...
                        if (t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada.Any())
                        {
                            // Set before the loop, so the text is already assigned even if a UF
                            // lookup below throws.
                            szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;

                            // Same handling as the avulsa branch: key-only references for models
                            // 55 and 65, and Modelo1A groups for other models.
                            foreach (var notasFiscais_NFReferenciada in t008.NotasFiscais_Movimentos.T015_NFSaida_NFReferenciada)
                            {
                                if (notasFiscais_NFReferenciada.T015_Modelo.Equals("55") ||
                                    notasFiscais_NFReferenciada.T015_Modelo.Equals("65"))
                                {
                                    nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                                    {
                                        refNFe = notasFiscais_NFReferenciada.T015_ChaveAcesso
                                    });
                                }
                                else
                                {
                                    // Same UF lookup as in the avulsa branch: the query runs twice
                                    // and an unknown UF throws.
                                    var municipios = DbContext.C002_Municipios.Where(c => c.C002_UF == notasFiscais_NFReferenciada.T015_UF);
                                    if (!municipios.Any())
                                    {
                                        throw new Exception("Dados da unidade da federação informada na nota avulsa não encontrados.");
                                    }


                                    // Fields are built exactly as in the avulsa branch: AAMM from
                                    // the emission date, cUF from the first two characters of the
                                    // geo code.
                                    nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                                    {
                                        Modelo1A = new NFe_B14()
                                        {
                                            AAMM = notasFiscais_NFReferenciada.T015_DataDeEmissao.ToString("yyMM"),
                                            CNPJ = notasFiscais_NFReferenciada.T015_CPFCNPJ.RemoveIlegalChars(),
                                            cUF = municipios.First().C002_GeoCodigo.Substring(0, 2),
                                            mod = notasFiscais_NFReferenciada.T015_Modelo,
                                            nNF = notasFiscais_NFReferenciada.T015_Numero.ToString(),
                                            serie = notasFiscais_NFReferenciada.T015_Serie
                                        }
                                    });
                                }
                            }
                        }
                        else
                        {
                            // With no explicit referenced notes, the receipts are taken from the
                            // sales behind this movement's items.
                            var vendaIds = new List<int>();

                            // Holds one id per item, so repeated sale codes are allowed. The
                            // contains expression below only filters by them.
                            vendaIds.AddRange(t008.NotasFiscais_Movimentos.NotasFiscais_Itens.Select(item => item.Codigo_Venda));


                            // Loads every sale movement whose IdVenda is in the list.
                            // IdVenda.Value requires a value on each row the filter reads.
                            var vendasReferenciadas = DbContext.Movimentacoes_em_Vendas.Where(DataHandle.BuildContainsExpression<Movimentacoes_em_Vendas, int>(m => m.IdVenda.Value, vendaIds)).ToList();
                            // Assigned before the loop. If the query finds no sales, the reference
                            // list stays empty.
                            szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;

                            // Grouping by receipt number and PDV gives one ECF reference per
                            // distinct pair, however many movement rows share it. Both keys must
                            // have values, because .Value on a null throws.
                            foreach (var referenciada in vendasReferenciadas.GroupBy(m => new { m.Numero_Cupom_Fiscal, m.IdPdv }))
                            {
                                // Uses the same padding as the avulsa receipts: six digits for the
                                // COO and three for the PDV.
                                nfe.Identificacao.NFReferenciada.Add(new NFe_B12a()
                                {
                                    ECF = new NFe_B20j()
                                    {
                                        mod = "2D",
                                        nCOO = referenciada.Key.Numero_Cupom_Fiscal.Value.ToString("000000"),
                                        nECF = referenciada.Key.IdPdv.Value.ToString("000"),
                                    }
                                });
                            }
                        }
                    }
                    else
                    {
                        // Model 55 notes that are neither avulsa nor marked "929" carry no
                        // references, only the additional text.
                        szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
                    }
                    #endregion Bloco atendendo casos de NFE referente a nota de simples remessa - entrega futura(929)...       
                }

                #endregion
            }
            else
            {
                // For models other than 55, nfe.Identificacao.NFReferenciada is left untouched.
                szInfoAdicionais = t008.NotasFiscais_Movimentos.DadosAdicionais;
            }
        }
        #endregion
    }
}
