/*
 * Imports one inbound electronic invoice request into the entry-invoice tables tracked by the
 * context. When the request has no XML, the code looks for it in T033_NFeDestinadas. If the
 * record's schema starts with "resNFe", it first calls DoWork_Destinadas_Consulta. It then reuses
 * the stored XML of a "procNFe" record, and falls back to Download if none is found. The XML is
 * deserialized into NFeProc_Root and must name this company as recipient with no ISSQN items. The
 * emitter is then matched to or added as a Fornecedores row. A T016 header with its T017 items is
 * built and added to the context, and nothing in this method saves the context.
 */
#pragma warning disable CA1416
#pragma warning disable CA2236

using System;
using System.Data;
using System.Linq;
using System.Net.Mime;
using System.ServiceModel;
using System.Transactions;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.Infra;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe.NF;
using Environment = System.Environment;
using Fornecedores = FenteDex.Framework.InfraStandard.Model.Fornecedores;

namespace FenteDex.Services.Dfe.Communication
{
    public partial class INfe_Nfce
    {
        /// <summary>
        /// Method use to import Invoice! using this service you receive the XML directly from sefaz...
        /// </summary>
        /// <param name="context"></param>
        /// <param name="t008"></param>
        private void DoWork_Import(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            // Only ImportaNFeEntrada requests are accepted, and any other type throws before any
            // lookup or change is made.
            if (t008.T008_Tipo != (int)SolicitacoesTipo.ImportaNFeEntrada) //procotolo de importação
                throw new Exception("Tipo de solicitação inválida para esse metódo.");

            // XML is only searched for when the request arrives without it. A request that already
            // carries XML goes straight to the emptiness check and deserialization below.
            if (string.IsNullOrEmpty(t008.T008_XML))
            {
                #region Verifica documentos destinadas..(Disponibilizados pela Sefaz Nacional)

                // This first lookup matches by access key alone, whatever the record's schema.
                T033_NFeDestinadas resFeDestinada = context.T033_NFeDestinadas.FirstOrDefault(a => a.T033_chNFe == t008.T008_ChaveAcesso);

                // When no record exists for the key, this branch only writes to the console. The
                // method still goes on to the procNFe lookup and Download.
                if (resFeDestinada == null)
                    Console.Write("Nada Faz!!!");
                else if (resFeDestinada.T033_Schema.StartsWith("resNFe")) //Operação não realizada pelo destinatário.
                {
                    // Only a CommunicationException leaves this block, rethrown with its message.
                    // Any other exception from the call is swallowed and the import continues.
                    try
                    {
                        // The table is queried again after this call, so a procNFe record for the
                        // key that exists once the call returns is picked up by the next lookup.
                        DoWork_Destinadas_Consulta(context, resFeDestinada.T033_NSU, TipoEvento.ConsultaDestinadas, true);
                    }
                    catch (CommunicationException error)
                    {
                        throw new CommunicationException(error.Message);
                    }
                    catch { }
                }


                // This second query accepts only a "procNFe" schema, and its T033_resNFe field is
                // taken as the invoice XML.
                resFeDestinada = context.T033_NFeDestinadas.FirstOrDefault(a => a.T033_chNFe == t008.T008_ChaveAcesso && a.T033_Schema.StartsWith("procNFe"));

                if (resFeDestinada != null) //operação não realizada pelo destinatário
                    t008.T008_XML = resFeDestinada.T033_resNFe;

                #endregion Verifica documentos destinadas..(Disponibilizados pela Sefaz Nacional)

                // Download is the last source tried, and its result may still be empty, which the
                // check below handles.
                if (string.IsNullOrEmpty(t008.T008_XML))
                    t008.T008_XML = Download(context, t008);
            }

            // Also reached by requests that arrived with XML. It throws CommunicationException,
            // the same type the catch above lets through, rather than a plain Exception.
            if (string.IsNullOrEmpty(t008.T008_XML)) //nem no download conseguir achar o XML, verificar essa situação!!!!
                throw new CommunicationException("Não existe XML para ser IMPORTADO, haveriguar instabilidade na SEFAZ NACIONAL!");

            //Se chegou aqui ta na mão 
            NFeProc_Root lote = XmlHandler.UnSerializer(t008.T008_XML, typeof(NFeProc_Root)) as NFeProc_Root;

            //verifica agora se é o destinatario pra poder importar!
            NFe_E tomador = lote.NFe.Dados.Destinatario; //dados do tomador
            // The emitter becomes the supplier, and the recipient is only used for the ownership
            // check below.
            NFe_C emitente = lote.NFe.Dados.Emitente; //dados do emitente

            // This is an exact string comparison, so the company CNPJ must be in the same form
            // that ToCPFCNPJ produces for the recipient's CNPJ.
            if (base.GetEmpresa.CNPJ != tomador.CNPJ.ToCPFCNPJ())
                throw new Exception("Nota Fiscal não pertence a esta empresa, importação cancelada!");

            // A single item with an ISSQN group rejects the whole invoice, even when the other
            // items carry ICMS.
            if (lote.NFe.Dados.ProdutosServicos.Any(a => a.Imposto.ISSQN != null)) //Nota Fiscal de serviço, bye!
                throw new Exception("Nota Fiscal de serviço não é importada pelo sistema!");

            #region Handle Fornecedor

            // CNPJ takes priority and CPF is used only when CNPJ is empty. The single value is
            // then compared with both the CGC and CPF columns, so a supplier stored under either
            // column matches.
            string CnpjOrCpf = string.IsNullOrEmpty(emitente.CNPJ) ? emitente.CPF.ToCPFCNPJ() : emitente.CNPJ.ToCPFCNPJ();
            Fornecedores fornecedor = context.Fornecedores.FirstOrDefault(f => f.CGC.Equals(CnpjOrCpf) || f.CPF.Equals(CnpjOrCpf));

            if (fornecedor == null)
            {
                // Codigo is the largest existing code plus one, padded to six digits: a maximum of
                // "000041" gives 42, which gives "000042". An empty table gives "000001". Max
                // compares the codes as strings, which matches numeric order only while every code
                // has the same padded width, and int.Parse throws if that maximum is not numeric.
                fornecedor = new Fornecedores
                {
                    Área = string.Empty,
                    CaixaPostal = string.Empty,
                    Complemento = string.Empty,
                    Contato = string.Empty,
                    Data_Cadastro = DateTime.Now,
                    Desativado = false,
                    EMail = string.Empty,
                    FAX = string.Empty,
                    HP = string.Empty,
                    IsPermitirNFEntrada = true,
                    OBS = "IMPORTADO DO NF-E(XML)",
                    OutrasFormasDeContato = string.Empty,
                    RG = string.Empty,
                    Saldo = 0.0m,
                    Telefone1 = string.Empty,
                    Telefone2 = string.Empty,
                    Telefone3 = string.Empty,
                    Valor_Último_Movimento = 0.0m,
                    CGC = string.Empty,
                    CPF = string.Empty,
                    Codigo = context.Fornecedores.Any() ? (int.Parse(context.Fornecedores.Max(f => f.Codigo)) + 1).ToString("000000") : "000001"
                };

                // The new supplier is added before its fields are filled. The blocks below run for
                // both new and existing suppliers.
                context.Fornecedores.Add(fornecedor);

            }

            // Each of these blocks writes a field only when the invoice has a value and the
            // supplier field is still empty. Data already stored on an existing supplier is kept,
            // and a new supplier gets its document, name and address here.
            if (!string.IsNullOrEmpty(emitente.CNPJ) && string.IsNullOrEmpty(fornecedor.CGC))
                fornecedor.CGC = emitente.CNPJ.ToCPFCNPJ();

            if (!string.IsNullOrEmpty(emitente.CPF) && string.IsNullOrEmpty(fornecedor.CPF))
                fornecedor.CPF = emitente.CPF.ToCPFCNPJ();

            if (!string.IsNullOrEmpty(emitente.xNome) && string.IsNullOrEmpty(fornecedor.Nome))
                fornecedor.Nome = emitente.xNome.FormatText(60, false);

            if (!string.IsNullOrEmpty(emitente.xFant) && string.IsNullOrEmpty(fornecedor.NomeFantasia))
                fornecedor.NomeFantasia = emitente.xFant.FormatText(60, false);

            if (!string.IsNullOrEmpty(emitente.Endereco.xLgr) && string.IsNullOrEmpty(fornecedor.Endereço))
                fornecedor.Endereço = emitente.Endereco.xLgr.FormatText(60, false);

            // The street number is cut to its first 10 characters by taking characters from the
            // string and joining them back.
            if (!string.IsNullOrEmpty(emitente.Endereco.nro) && string.IsNullOrEmpty(fornecedor.Numero))
                fornecedor.Numero = string.Join("", emitente.Endereco.nro.Take(10));

            if (!string.IsNullOrEmpty(emitente.Endereco.xCpl) && string.IsNullOrEmpty(fornecedor.Complemento))
                fornecedor.Complemento = emitente.Endereco.xCpl.FormatText(60, false);

            if (!string.IsNullOrEmpty(emitente.Endereco.xBairro) && string.IsNullOrEmpty(fornecedor.Bairro))
                fornecedor.Bairro = emitente.Endereco.xBairro;

            // City and UF are set together from the municipality table, matched on the invoice's
            // cMun code. An unknown code aborts the import with an exception.
            if (!string.IsNullOrEmpty(emitente.Endereco.cMun) && string.IsNullOrEmpty(fornecedor.Cidade))
            {
                var _munic = context.C002_Municipios.FirstOrDefault(m => m.C002_GeoCodigo == emitente.Endereco.cMun);
                if (_munic == null)
                    throw new Exception($"Código de munícipio ({emitente.Endereco.cMun}) não encontrado na tabela de municípios!\nPor favor entre em contato com o suporte.");

                fornecedor.Cidade = _munic.C002_Nome;
                fornecedor.UF = _munic.C002_UF;
            }

            if (!string.IsNullOrEmpty(emitente.Endereco.CEP) && string.IsNullOrEmpty(fornecedor.CEP))
                fornecedor.CEP = emitente.Endereco.CEP;

            if (!string.IsNullOrEmpty(emitente.Endereco.fone) && string.IsNullOrEmpty(fornecedor.Telefone1))
                fornecedor.Telefone1 = emitente.Endereco.fone;


            if (!string.IsNullOrEmpty(emitente.IE) && string.IsNullOrEmpty(fornecedor.IE))
                fornecedor.IE = emitente.IE;


            // CRT "1" or "2" sets the Simples flag to true, and no path here sets it back to
            // false. This flag later decides whether the CSOSN and Simples credit fields are
            // copied for each item.
            if (emitente.CRT == "1" || emitente.CRT == "2")
                fornecedor.IsInscritoNoSIMPLESNACIONAL = true;

            #endregion

            #region Import Header NF

            //Identification of NFE...
            NFe_B identNf = lote.NFe.Dados.Identificacao;
            NFe_W02 totalNF = lote.NFe.Dados.Totais.ICMSTot;

            // cNF and finNFe go through int.Parse and throw on empty or non-numeric text. The
            // emission date uses dhEmi and falls back to dEmi. DateTimeOffset.Parse(...).DateTime
            // keeps the clock time written in the string and drops the offset, so
            // "T10:00:00-03:00" is stored as 10:00.
            T016_NFeEntradaCAB nfe_Entrada = new T016_NFeEntradaCAB
            {
                T016_IDFornecedor = fornecedor.Codigo,
                T016_ChaveAcesso = t008.T008_ChaveAcesso,
                T016_cNF = int.Parse(identNf.cNF),
                T016_nNF = identNf.nNF,
                T016_Emissao = DateTimeOffset.Parse(identNf.dhEmi ?? identNf.dEmi).DateTime,
                T016_Serie = identNf.serie,
                T016_Modelo = identNf.mod,
                T016_finNFe = int.Parse(identNf.finNFe),
                T016_vBaseICMS = totalNF.vBC.ToDouble(),
                T016_vBaseICMSST = totalNF.vBCST.ToDouble(),
                T016_vDesconto = totalNF.vDesc.ToDouble(),
                T016_vFrete = totalNF.vFrete.ToDouble(),
                T016_vICMS = totalNF.vICMS.ToDouble(),
                T016_vII = totalNF.vII.ToDouble(),
                T016_vIPI = totalNF.vIPI.ToDouble(),
                T016_vTotalNF = totalNF.vNF.ToDouble(),
                T016_vOutros = totalNF.vOutro.ToDouble(),
                T016_vPIS = totalNF.vPIS.ToDouble(),
                T016_vCOFINS = totalNF.vCOFINS.ToDouble(),
                T016_vProduto = totalNF.vProd.ToDouble(),
                T016_vSeguro = totalNF.vSeg.ToDouble(),
                T016_vICMSST = totalNF.vST.ToDouble()
            };

            // The exit date prefers dSaiEnt, then dhSaiEnt, and otherwise uses the current time.
            // DateTime.Parse converts a value that has an offset to the machine's local time,
            // unlike the emission date above.
            if (!string.IsNullOrEmpty(identNf.dSaiEnt))
                nfe_Entrada.T016_Saida = DateTime.Parse(identNf.dSaiEnt);
            else if (!string.IsNullOrEmpty(identNf.dhSaiEnt))
                nfe_Entrada.T016_Saida = DateTime.Parse(identNf.dhSaiEnt);
            else nfe_Entrada.T016_Saida = DateTime.Now;


            // Both additional-information fields are optional, and only non-empty values are
            // copied.
            if (lote.NFe.Dados.InformacoesAdicionais != null)
            {
                if (!string.IsNullOrEmpty(lote.NFe.Dados.InformacoesAdicionais.infCpl))
                    nfe_Entrada.T016_infCpl = lote.NFe.Dados.InformacoesAdicionais.infCpl;

                if (!string.IsNullOrEmpty(lote.NFe.Dados.InformacoesAdicionais.infAdFisco))
                    nfe_Entrada.T016_infFisco = lote.NFe.Dados.InformacoesAdicionais.infAdFisco;
            }

            // A natOp longer than four characters is treated as description text, and the first
            // CFOP whose description contains it is used, with "0.000" when none matches. Four
            // characters or fewer are treated as a code, with a dot inserted after the first
            // digit: "5102" becomes "5.102". An empty natOp makes Insert throw.
            if (identNf.natOp.Length > 4)
            {
                var cfops = context.S010_CFOP.Where(CFOP => CFOP.S010_Descricao.Contains(identNf.natOp));
                nfe_Entrada.S010_Id = cfops.Any() ? cfops.First().S010_ID : "0.000";
            }
            else
                nfe_Entrada.S010_Id = identNf.natOp.Insert(1, ".");

            if (nfe_Entrada.T016_Saida.Equals(DateTime.MinValue))
                nfe_Entrada.T016_Saida = nfe_Entrada.T016_Emissao;

            // modFrete is parsed only when the transport group exists, and non-numeric text
            // throws.
            if (lote.NFe.Dados.Transporte != null)
                nfe_Entrada.T016_modFrete = int.Parse(lote.NFe.Dados.Transporte.modFrete);



            // Verificar CTs de Reforma Tributária
            var ibsCbsTot = lote.NFe.Dados.Totais.IBSCBSTot;

            // One BaseCalculo fills both the IBS and CBS bases. Each value adds its regular and
            // single-phase parts: a CBS of 10.00 and a single-phase CBS of 2.50 give 12.50, and
            // the same applies to IBS.
            if (ibsCbsTot != null)
            {
                if (!string.IsNullOrEmpty(ibsCbsTot.BaseCalculo))
                {
                    nfe_Entrada.T016_BC_IBS = ibsCbsTot.BaseCalculo.ToDecimal();
                    nfe_Entrada.T016_BC_CBS = ibsCbsTot.BaseCalculo.ToDecimal();
                }
                if (!string.IsNullOrEmpty(ibsCbsTot.CBS?.Valor)) nfe_Entrada.T016_VL_CBS += ibsCbsTot.CBS.Valor.ToDecimal();
                if (!string.IsNullOrEmpty(ibsCbsTot.Monofasica?.ValorCBS)) nfe_Entrada.T016_VL_CBS += ibsCbsTot.Monofasica.ValorCBS.ToDecimal();

                if (!string.IsNullOrEmpty(ibsCbsTot.IBS?.Valor)) nfe_Entrada.T016_VL_IBS += ibsCbsTot.IBS.Valor.ToDecimal();
                if (!string.IsNullOrEmpty(ibsCbsTot.Monofasica?.ValorIBS)) nfe_Entrada.T016_VL_IBS += ibsCbsTot.Monofasica.ValorIBS.ToDecimal();
            }

            var isTot = lote.NFe.Dados.Totais.ISTot;

            // The IS base is copied from the ICMS totals' vBC. Only the IS value itself comes from
            // ISTot.
            if (isTot != null)
            {
                if (!string.IsNullOrEmpty(totalNF.vBC))
                    nfe_Entrada.T016_BC_IS = totalNF.vBC.ToDecimal();

                if (!string.IsNullOrEmpty(isTot.vIS))
                    nfe_Entrada.T016_VL_IS = isTot.vIS.ToDecimal();
            }

            #endregion

            #region Import Items to NFE

            // Only products with an ICMS group become items, and the others are skipped without
            // error. ToList fixes the list before the loop starts.
            foreach (NFe_H prod in lote.NFe.Dados.ProdutosServicos.Where(a => a.Imposto.ICMS != null).ToList()) //Serviço de Importação...
            {
                // Every ICMS field read below, including CST, origin, ST, FCP and Simples values,
                // comes from this one object.
                var icmsData = prod.Imposto.ICMS.GetICMSData();

                // nItem and orig go through int.Parse and throw on non-numeric text. The
                // description has illegal characters removed, underscores replaced by spaces and
                // ends trimmed before FormatText with 120.
                T017_NFeEntradaITEMS nfItems = new T017_NFeEntradaITEMS
                {
                    T017_nItem = int.Parse(prod.nItem),
                    T017_cProduto = prod.Produto.cProd,
                    T017_xProduto = prod.Produto.xProd.RemoveIlegalChars().Replace("_", " ").Trim().TrimEnd().TrimStart().FormatText(120, false),
                    T017_cEAN = prod.Produto.cEAN,
                    T017_NCM = prod.Produto.NCM,
                    T017_CFOP = prod.Produto.CFOP,
                    T017_Unidade = prod.Produto.uCom,
                    T017_Origem = int.Parse(icmsData.orig),
                    T017_CSTICMS = icmsData.CST
                };

                if (!string.IsNullOrEmpty(prod.Produto.qCom))
                    nfItems.T017_Quantidade = prod.Produto.qCom.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vUnCom))
                    nfItems.T017_vUnitario = prod.Produto.vUnCom.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vFrete))
                    nfItems.T017_vFrete = prod.Produto.vFrete.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vSeg))
                    nfItems.T017_vSeguro = prod.Produto.vSeg.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vDesc))
                    nfItems.T017_vDesconto = prod.Produto.vDesc.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vOutro))
                    nfItems.T017_vOutras = prod.Produto.vOutro.ToDouble();

                if (!string.IsNullOrEmpty(prod.Produto.vProd))
                    nfItems.T017_vTotal = prod.Produto.vProd.ToDouble();

                //[ICMS]
                if (!string.IsNullOrEmpty(icmsData.vBC))
                    nfItems.T017_vBaseICMS = icmsData.vBC.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.pICMS))
                    nfItems.T017_vAliquotaICMS = icmsData.pICMS.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vICMS))
                    nfItems.T017_vICMS = icmsData.vICMS.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vBCST))
                    nfItems.T017_vBaseICMSS = icmsData.vBCST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.pICMSST))
                    nfItems.T017_vAliquotaICMSS = icmsData.pICMSST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vICMSST))
                    nfItems.T017_vICMSS = icmsData.vICMSST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vBCSTRet))
                    nfItems.T017_vBC_ST_Ret = icmsData.vBCSTRet.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.pST))
                    nfItems.T017_pST = icmsData.pST.ToDouble();

                // vICMSST is written both here and to T017_vICMSS above, so both fields hold the
                // same amount.
                if (!string.IsNullOrEmpty(icmsData.vICMSST))
                    nfItems.T017_vICMS_ST = icmsData.vICMSST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vICMSSTRet))
                    nfItems.T017_vICMS_ST_Ret = icmsData.vICMSSTRet.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vBCSTDest))
                    nfItems.T017_vBC_ST_Dest = icmsData.vBCSTDest.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vICMSSTDest))
                    nfItems.T017_vICMS_ST_Dest = icmsData.vICMSSTDest.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vBCFCP))
                    nfItems.T017_vBCFCP = icmsData.vBCFCP.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.pFCP))
                    nfItems.T017_pFCP = icmsData.pFCP.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vFCP))
                    nfItems.T017_vFCP = icmsData.vFCP.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vBCFCPST))
                    nfItems.T017_vBCFCPST = icmsData.vBCFCPST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.pFCPST))
                    nfItems.T017_pFCPST = icmsData.pFCPST.ToDouble();

                if (!string.IsNullOrEmpty(icmsData.vFCPST))
                    nfItems.T017_vFCPST = icmsData.vFCPST.ToDouble();

                // Simples fields are copied only for suppliers flagged above. The Simples base
                // reuses vBCST, converted to decimal.
                if (fornecedor.IsInscritoNoSIMPLESNACIONAL)
                {
                    if (!string.IsNullOrEmpty(icmsData.CSOSN))
                        nfItems.T017_CSOSN = icmsData.CSOSN;

                    if (!string.IsNullOrEmpty(icmsData.vBCST))
                        nfItems.T017_BC_ICMS_SN = icmsData.vBCST.ToDecimal();

                    if (!string.IsNullOrEmpty(icmsData.pCredSN))
                        nfItems.T017_AL_ICMS_SN = icmsData.pCredSN.ToDouble();

                    if (!string.IsNullOrEmpty(icmsData.vCredICMSSN))
                        nfItems.T017_VL_ICMS_SN = icmsData.vCredICMSSN.ToDecimal();
                }

                //[IPI]
                if (prod.Imposto.IPI?.IPITrib != null)
                {
                    // The per-unit fields share columns with the percentage fields. qUnid replaces
                    // vBC as the base, and vUnid replaces pIPI as the rate, because they are
                    // assigned later when both are present.
                    var _ipi = prod.Imposto.IPI.IPITrib;
                    if (!string.IsNullOrEmpty(_ipi.vBC))
                        nfItems.T017_vBaseIPI = _ipi.vBC.ToDouble();

                    if (!string.IsNullOrEmpty(_ipi.qUnid))
                        nfItems.T017_vBaseIPI = _ipi.qUnid.ToDouble();

                    if (!string.IsNullOrEmpty(_ipi.pIPI))
                        nfItems.T017_vAliquotaIPI = _ipi.pIPI.ToDouble();

                    if (!string.IsNullOrEmpty(_ipi.vUnid))
                        nfItems.T017_vAliquotaIPI = _ipi.vUnid.ToDouble();

                    if (!string.IsNullOrEmpty(_ipi.vIPI))
                        nfItems.T017_vIPI = _ipi.vIPI.ToDouble();
                }

                //[PIS]
                if (prod.Imposto.PIS != null)
                {
                    // PIS and COFINS each read CST, base, rate and value from a single object
                    // returned by their Get...Data call. Only non-empty values are stored.
                    var _pis = prod.Imposto.PIS.GetPISData();
                    if (!string.IsNullOrEmpty(_pis.CST))
                        nfItems.T017_CSTPIS = _pis.CST;

                    if (!string.IsNullOrEmpty(_pis.vBC))
                        nfItems.T017_vBasePIS = _pis.vBC.ToDouble();

                    if (!string.IsNullOrEmpty(_pis.pPIS))
                        nfItems.T017_vAliquotaPIS = _pis.pPIS.ToDouble();

                    if (!string.IsNullOrEmpty(_pis.vPIS))
                        nfItems.T017_vPIS = _pis.vPIS.ToDouble();
                }

                //[COFINS]
                if (prod.Imposto.COFINS != null)
                {
                    var _cofins = prod.Imposto.COFINS.GetCOFINSData();

                    if (!string.IsNullOrEmpty(_cofins.CST))
                        nfItems.T017_CSTCOFINS = _cofins.CST;

                    if (!string.IsNullOrEmpty(_cofins.vBC))
                        nfItems.T017_vBaseCOFINS = _cofins.vBC.ToDouble();

                    if (!string.IsNullOrEmpty(_cofins.pCOFINS))
                        nfItems.T017_vAliquotaCOFINS = _cofins.pCOFINS.ToDouble();

                    if (!string.IsNullOrEmpty(_cofins.vCOFINS))
                        nfItems.T017_vCOFINS = _cofins.vCOFINS.ToDouble();
                }

                //IVA (Reforma Tributária)
                if (prod.Imposto.IBSCBS != null)
                {
                    // CST and tax class are copied as they are, with no emptiness check.
                    nfItems.S017_ID = prod.Imposto.IBSCBS.CST;
                    nfItems.S018_ID = prod.Imposto.IBSCBS.ClasseTributaria;
                    var _ivaBase = prod.Imposto.IBSCBS.IBSCBS;
                    if (_ivaBase != null)
                    {
                        // IBS_Uf is used without a null check, so it must exist whenever the
                        // IBSCBS subgroup does.
                        if (!string.IsNullOrEmpty(_ivaBase.IBS_Uf.Aliquota)) nfItems.T017_AL_IBS = _ivaBase.IBS_Uf.Aliquota.ToDouble();
                        if (!string.IsNullOrEmpty(_ivaBase.BaseCalculo)) nfItems.T017_BC_IBS = _ivaBase.BaseCalculo.ToDecimal();
                        if (!string.IsNullOrEmpty(_ivaBase.Valor)) nfItems.T017_VL_IBS = _ivaBase.Valor.ToDecimal();

                        if (!string.IsNullOrEmpty(_ivaBase.CBS?.Aliquota)) nfItems.T017_AL_CBS = _ivaBase.CBS.Aliquota.ToDouble();
                        // IBS and CBS share the same base, as in the header totals.
                        if (!string.IsNullOrEmpty(_ivaBase.BaseCalculo)) nfItems.T017_BC_CBS = _ivaBase.BaseCalculo.ToDecimal();
                        if (!string.IsNullOrEmpty(_ivaBase.CBS?.Valor)) nfItems.T017_VL_CBS = _ivaBase.CBS.Valor.ToDecimal();
                    }

                    // The single-phase block runs after the standard one, so any field it sets
                    // replaces the standard value written just before.
                    var _ivaMono = prod.Imposto.IBSCBS.IBS_CBS_Mono?.MonoPadrao;

                    if (_ivaMono != null)
                    {
                        if (!string.IsNullOrEmpty(_ivaMono.AliquotaAdRemIBS)) nfItems.T017_AL_IBS = _ivaMono.AliquotaAdRemIBS.ToDouble();
                        if (!string.IsNullOrEmpty(_ivaMono.BaseCalculo)) nfItems.T017_BC_IBS = _ivaMono.BaseCalculo.ToDecimal();
                        if (!string.IsNullOrEmpty(_ivaMono.ValorMonoIBS)) nfItems.T017_VL_IBS = _ivaMono.ValorMonoIBS.ToDecimal();

                        if (!string.IsNullOrEmpty(_ivaMono.AliquotaAdRemCBS)) nfItems.T017_AL_CBS = _ivaMono.AliquotaAdRemCBS.ToDouble();
                        if (!string.IsNullOrEmpty(_ivaMono.BaseCalculo)) nfItems.T017_BC_CBS = _ivaMono.BaseCalculo.ToDecimal();
                        if (!string.IsNullOrEmpty(_ivaMono.ValorMonoCBS)) nfItems.T017_VL_CBS = _ivaMono.ValorMonoCBS.ToDecimal();
                    }

                    //IMPOSTO SELETIVO (Reforma Tributária)
                    if (prod.Imposto.IS != null)
                    {
                        // IS is read only inside the IBSCBS block, so an item with IS but no
                        // IBSCBS group gets no IS fields.
                        var _is = prod.Imposto.IS;

                        if (_is != null)
                        {
                            if (!string.IsNullOrEmpty(_is.Aliquota)) nfItems.T017_AL_IS = _is.Aliquota.ToDouble();
                            if (!string.IsNullOrEmpty(_is.BaseCalculo)) nfItems.T017_BC_IS = _is.BaseCalculo.ToDecimal();
                            if (!string.IsNullOrEmpty(_is.Valor)) nfItems.T017_VL_IS = _is.Valor.ToDecimal();
                        }
                    }

                }

                // indTot is parsed for every item and throws if it is empty or not numeric.
                nfItems.T017_IndTot = int.Parse(prod.Produto.indTot);

                // Items are attached through the header's collection, so adding the header to the
                // context brings its items with it.
                nfe_Entrada.T017_NFeEntradaITEMS.Add(nfItems);
            }
            #endregion

            // The stored XML is the one actually imported, whether it came with the request, from
            // the destinadas table or from Download.
            nfe_Entrada.T016_XML = t008.T008_XML;
            // The header is only added to the context here, and saving it is done outside this
            // method.
            context.T016_NFeEntradaCAB.Add(nfe_Entrada);
        }
    }
}



#pragma warning restore CA2236
