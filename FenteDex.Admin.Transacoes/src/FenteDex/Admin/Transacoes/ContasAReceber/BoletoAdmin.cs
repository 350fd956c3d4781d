/*
 * Builds bank slips (boletos) from receivable titles and writes them to disk, either as per-title
 * PDFs or as one CNAB 240/400 remittance file, and parses bank return files back into boletos.
 * Both output paths go through Get_Titulo_All, which sets up the bank instance and issuer for the
 * account, validates each payer address and maps each title with GetTitulo. Only remittance
 * generation advances the account's remittance and slip counters and stamps them onto the titles;
 * PDF generation reuses the numbers already stored on each title. Files land in month subfolders
 * under base paths supplied by TitulosAdmin.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.FrameworkAdmin;
using FenteDex.Admin.Security;
using FenteDex.Framework.BoletoStandard;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    public class BoletoAdmin
    {
        public static string CONST_Boleto = "BOLETO";
        /// <summary>
        /// Returns the full paths of the PDFs written. A title with no billing (per IsNull) is
        /// rendered alone with its own account. Otherwise only the titles of its billing where
        /// T003_DataHora_Pagamento.HasNotValue() and T003_DataProcessamento has a value are
        /// rendered, so the passed title is skipped if it fails that filter. Child titles are added
        /// through GeraPDF's recursion.
        /// </summary>
        public List<string> GeraAnexosPDF(T003_Titulos t003, C014_Empresa emp)
        {
            var anexos = new List<string>();
            if (t003.T018_Faturamento.IsNull())
            {//Boleto único
                GeraPDF(t003, t003.C035_ContasBancarias, emp, anexos);
            }
            else if (t003.T018_Faturamento != null)
            {
                foreach (T003_Titulos boleto in t003.T018_Faturamento.T003_Titulos.Where(a => a.T003_DataHora_Pagamento.HasNotValue() && a.T003_DataProcessamento.HasValue))
                {
                    GeraPDF(boleto, boleto.C035_ContasBancarias, emp, anexos);
                }
            }
            return anexos;
        }

        /// <summary>
        /// Writes one remittance file for all given titles against one account. Get_Titulo_All must
        /// run before ArquivoRemessa is built, because it raises C035_UltimoNumeroRemessa by one
        /// and that raised number goes into the file and its name: with a last number of 7, the
        /// file is numbered 8 and named "&lt;bank&gt;_8_&lt;NomeArquivo&gt;". The counters change
        /// only on conta; nothing here saves them.
        /// </summary>
        public void GeraTitulos(List<T003_Titulos> titulos, C035_ContasBancarias conta, C014_Empresa emp, List<string> anexos = null)
        {
            #region Geração da remessa

            var boletos = Get_Titulo_All(titulos, conta, emp);
            var objBanco = GetBanco(conta);
            // Only the exact string "240" selects CNAB 240; any other value, null included, gives
            // CNAB 400.
            var tipoArquivo = conta.C035_CNAB == "240" ? TipoArquivo.CNAB240 : TipoArquivo.CNAB400;
            var arquivo = new ArquivoRemessa(objBanco, tipoArquivo, conta.C035_UltimoNumeroRemessa.GetValueOrDefault(), null);
            var conteudoRemessa = new MemoryStream();
            // The whole file is built in memory before anything touches disk.
            arquivo.GerarArquivoRemessa(boletos, conteudoRemessa);

            // The month folder comes from the current time, not from the titles' dates.
            var path = GetPath(System.DateTime.Now, TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.remessa));
            var fileName = Path.Combine(path, $"{conta.C034_IDBanco}_{conta.C035_UltimoNumeroRemessa.GetValueOrDefault()}_{arquivo.NomeArquivo}");
            if (anexos != null)
                anexos.Add(fileName);
            // An existing file with the same name is overwritten.
            File.WriteAllBytes(fileName, conteudoRemessa.ToArray());

            #endregion Geração da remessa
        }

        /// <summary>
        /// Uses the same CNAB rule as remittance, so a wrong C035_CNAB makes the return file parse
        /// with the wrong layout.
        /// </summary>
        public List<Boleto> LerArquivoRetorno(C035_ContasBancarias contaBancaria, string localFile)
        {
            if (File.Exists(localFile))
            {
                var tipoArquivo = contaBancaria.C035_CNAB == "240" ? TipoArquivo.CNAB240 : TipoArquivo.CNAB400;

                var arquivoRetorno = new ArquivoRetorno(GetBanco(contaBancaria), tipoArquivo);

                // The file is read as text and turned back into UTF-8 bytes, so the parser always
                // receives UTF-8.
                var str = File.ReadAllText(localFile);
                return arquivoRetorno.LerArquivoRetorno(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str)));
            }
            // A missing file surfaces as InvalidCastException rather than a file-not-found
            // exception, so callers must catch that type.
            throw new System.InvalidCastException("Arquivo não existente!!!");

        }

        /// <summary>
        /// Renders one title and then, depth first, each of its T003_Titulos1 children, returning
        /// all PDF bytes in that order and adding each written path to anexos when one is given.
        /// </summary>
        private List<byte[]> GeraPDF(T003_Titulos t003, C035_ContasBancarias conta, C014_Empresa emp, List<string> anexos = null)
        {
            // IsGerarRemessa is false, so no counter moves and the slip keeps the T003_NossoNumero
            // already stored; with one title ParcelaInformativo is always "1 de 1".
            var boletos = Get_Titulo_All(new List<T003_Titulos> { t003 }, conta, emp, false);
            List<byte[]> pdfBoletos = new List<byte[]>();
            foreach (Boleto boleto in boletos)
            {
                var boletopdf = new FenteDex.Framework.BoletoStandard.PDF.BoletoBancarioPdf
                {
                    Boleto = boleto,
                    ExibirDemonstrativo = true,
                    MostrarComprovanteEntrega = false,
                    MostrarEnderecoBeneficiario = true,
                    OcultarInstrucoes = false,
                };
                boletopdf.Boleto.ValidarDados();

                var fileByte = boletopdf.MontaBytesPDF(false, null);
                pdfBoletos.Add(fileByte);

                // The month folder follows the slip's issue date, which is the title's
                // T003_DataHora_Movimento.
                var path = GetPath(boleto.DataEmissao, TitulosAdmin.Get_Path(TitulosAdmin.EnumPath.boleto));
                // The name is bank, payer document, issue date and document number, so each
                // title gets its own file.
                var fileName = Path.Combine(path, $"{conta.C034_IDBanco}_{strings.RemoveSpecialChars(boleto.Pagador.CPFCNPJ)}_{boleto.DataEmissao:ddMMyyyy}_{boleto.NumeroDocumento}.pdf");
                if (anexos != null)
                    anexos.Add(fileName);
                File.WriteAllBytes(fileName, fileByte);

                // Children are rendered with the parent's account, and Get_Titulo_All rebinds each
                // child's C035_ContasBancarias to it. The outer loop runs once, since boletos
                // holds the single title.
                if (t003.T003_Titulos1.Any())
                {
                    foreach (T003_Titulos titulo in t003.T003_Titulos1)
                    {
                        pdfBoletos.AddRange(this.GeraPDF(titulo, conta, emp, anexos));
                    }
                }
            }
            return pdfBoletos;
        }

        #region .: Montagem :.
        /// <summary>
        /// Sets up one bank instance with the issuer built from the account and company, then
        /// validates and maps the titles in list order. When IsGerarRemessa is true, the remittance
        /// counter rises once per call and the slip counter once per title. A BoletoException on a
        /// missing account or address field stops the loop, but counters already raised and numbers
        /// already stamped on earlier titles stay changed.
        /// </summary>
        private Boletos Get_Titulo_All(List<T003_Titulos> titulos, C035_ContasBancarias conta, C014_Empresa emp, bool IsGerarRemessa = true)
        {
            var banco = GetBanco(conta);
            banco.Beneficiario = GetCedente_Emissor(conta, emp);
            // FormataBeneficiario runs after the issuer is set and before any slip is built on
            // this bank.
            banco.FormataBeneficiario();

            //Cria informações para geração de arquivos.
            var boletos = new Boletos()
            {
                Banco = banco
            };

            if(IsGerarRemessa)
                conta.C035_UltimoNumeroRemessa = conta.C035_UltimoNumeroRemessa.GetValueOrDefault() + 1;

            // i is the 1-based position, so three titles give ParcelaInformativo "1 de 3", "2 de
            // 3" and "3 de 3".
            int i = 0;
            foreach (var item in titulos)
            {
                i++;

                var cliente = TitulosAdmin.Get_ClientePadrao(item);
                var enderecoCliente = TitulosAdmin.Get_EnderecoPadrao(cliente);

                #region .: Validação :.
                if (string.IsNullOrEmpty(conta.C035_Conta))
                    throw new BoletoException("Não existe conta vinculada ao titulo (boleto)!");

                if (enderecoCliente.IsNull())
                    throw new BoletoException("Não existe endereço para cobrança do Posto.");

                if (string.IsNullOrEmpty(enderecoCliente.C002_Bairro))
                    throw new BoletoException("A informação do bairro do endereço do sacado é obrigatória.");

                if (string.IsNullOrEmpty(enderecoCliente.C001_Municipios.C001_Nome))
                    throw new BoletoException("A informação da cidade do endereço do sacado é obrigatória.");

                if (string.IsNullOrEmpty(enderecoCliente.C001_Municipios.S001_Sigla))
                    throw new BoletoException("A informação da UF do endereço do sacado é obrigatória.");

                if (string.IsNullOrEmpty(enderecoCliente.C002_Logradouro))
                    throw new BoletoException("A informação do endereço do sacado é obrigatória.");

                if (string.IsNullOrEmpty(enderecoCliente.C002_CEP))
                    throw new BoletoException("A informação do CEP do endereço do sacado é obrigatória.");
                #endregion .: Validação :.

                //Alimenta dados de controle de geração de última numeração de remessa e boleto.
                if (IsGerarRemessa)
                {
                    // A null counter counts as 0. With a last slip number of 41 and two titles,
                    // they get NossoNumero "42" and "43" and share one remittance number.
                    conta.C035_UltimoNumeroBoleto = conta.C035_UltimoNumeroBoleto.GetValueOrDefault() + 1;

                    item.T003_NossoNumero = conta.C035_UltimoNumeroBoleto.ToString();
                    item.T003_NumeroRemessa = conta.C035_UltimoNumeroRemessa.ToString();
                }

                // Each title is bound to the account passed in, replacing any earlier one.
                item.C035_ContasBancarias = conta;
                item.C035_IDContaBancaria = conta.C035_ID;

                // Aqui vem a geração do boleto.
                boletos.Add(GetTitulo(item, cliente, enderecoCliente, item.C035_ContasBancarias, banco, i, titulos.Count));
            }
            return boletos;
        }

        /// <summary>
        /// Maps one title, payer and address to a slip: T003_ID is both document number and
        /// participant control number, processing date is the current time, and multa, juros,
        /// instructions and protest settings come from the account.
        /// </summary>
        private Boleto GetTitulo(T003_Titulos t003, C003_EntidadesDeRelacionamentos c003, C002_Enderecos c002, C035_ContasBancarias conta, IBanco banco, int numeroBoleto, int totalBoletos)
        {

            var boleto = new Boleto(banco)
            {
                Pagador = GetCliente(c003, c002),

                DataEmissao = t003.T003_DataHora_Movimento,
                DataProcessamento = System.DateTime.Now,
                DataVencimento = t003.T003_DataVectoBoleto,

                ValorTitulo = t003.T003_ValorDocumento,
                NossoNumero = t003.T003_NossoNumero,

                EspecieDocumento = TipoEspecieDocumento.DM,
                NumeroDocumento = t003.T003_ID.ToString(),

                Aceite = "N",

                ParcelaInformativo = $"{numeroBoleto} de {totalBoletos}",

                //Dados Opcionais
                AvisoDebitoAutomaticoContaCorrente = "2",
                MensagemArquivoRemessa = "Mensagem para o arquivo remessa",

                NumeroControleParticipante = t003.T003_ID.ToString(),

                DiasBaixaDevolucao = 0

            };

            //Algumas configurações básicas ao emitir boletos.
            switch (int.Parse(conta.C034_IDBanco))
            {
                // Only Banco do Brasil changes anything here, with distribution 2 and a registered
                // simple wallet; the other listed codes and any unlisted one keep the library
                // defaults. int.Parse throws if C034_IDBanco is not numeric.
                case (int)Bancos.CECRED: //756
                    break;
                case (int)Bancos.BancoDoBrasil: //001
                    boleto.Distribuicao = 2;
                    boleto.TipoCarteira = TipoCarteira.CarteiraSimplesComRegistro;
                    break;
                case (int)Bancos.Santander_57: //033
                    break;
                case (int)Bancos.CEF: //104
                    break;
                case (int)Bancos.Bradesco: //237
                    break;
                case (int)Bancos.Itau: //341
                    break;
                case (int)Bancos.Sicredi: //748
                    break;
            }


            #region .: Instruções e Mensagens :.
            // Instructions are printed only when the account has text for them.
            if (!string.IsNullOrEmpty(conta.C035_Instrucoes))
            {
                boleto.ImprimirMensagemInstrucao = true;
                boleto.MensagemInstrucoesCaixa = conta.C035_Instrucoes;
            }

            boleto.ImprimirValoresAuxiliares = true;

            #region .: Valor Multa :.
            // C035_TipoDeJuros decides the form of both multa and juros. With "%" and conversion
            // on, the rate becomes an amount rounded to cents: Mora 2 on 150.00 gives 3.00.
            // Math.Round on decimal rounds halves to even, so 0.125 becomes 0.12. Any other type
            // treats Mora as a fixed amount.
            if (conta.C035_Mora > 0)
            {
                if (conta.C035_TipoDeJuros == "%")
                {
                    if (conta.C035_IsConverterPecentualEmValorNaImpressao)
                        boleto.ValorMulta = System.Math.Round((decimal)conta.C035_Mora * t003.T003_ValorDocumento / 100, 2);
                    else
                        boleto.PercentualMulta = (decimal)conta.C035_Mora;
                }
                else
                    boleto.ValorMulta = (decimal)conta.C035_Mora;

                boleto.DataMulta = t003.T003_DataVectoBoleto;
            }
            #endregion  .: Valor Multa :.

            #region .: Valor Juros :.
            // Same choice as multa: Juro 1 on 250.00 with conversion gives 2.50, while an
            // unconverted percentage is marked monthly. Both charges start on the due date.
            if (conta.C035_Juro > 0)
            {
                if (conta.C035_TipoDeJuros == "%")
                {
                    if (conta.C035_IsConverterPecentualEmValorNaImpressao)
                        boleto.ValorJuros = System.Math.Round((decimal)conta.C035_Juro * t003.T003_ValorDocumento / 100, 2);
                    else
                    {
                        boleto.PercentualJuros = (decimal)conta.C035_Juro;
                        boleto.TipoPercentualJuros = TipoPercentualJuros.Mensal;
                    }
                }
                else
                    boleto.ValorJuros = (decimal)conta.C035_Juro;
            
                boleto.DataJuros = t003.T003_DataVectoBoleto;
            }
            #endregion .: Valor Juros :.

            // Every slip gets this protest code with DiasProtesto 0, whatever the account.
            boleto.CodigoProtesto = TipoCodigoProtesto.ProtestarComCodigo10DiasCorridos;
            boleto.DiasProtesto = 0;
            #endregion .: Instruções e Mensagens :.

            // Validation runs last so it sees the bank-specific, charge and protest settings.
            boleto.ValidarDados();

            return boleto;
        }

        /// <summary>
        /// Returns a subfolder named DataGeracao_ plus two-digit month and four-digit year under
        /// locationDir, creating it when missing, after handing the base folder to
        /// TitulosAdmin.Set_CreatePath.
        /// </summary>
        private string GetPath(System.DateTime dtComp, string locationDir)
        {

            TitulosAdmin.Set_CreatePath(locationDir, false);
            var path = Path.Combine(locationDir, $"DataGeracao_{dtComp:MMyyyy}");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        private IBanco GetBanco(C035_ContasBancarias contaBancaria)
        {
            // int.Parse drops leading zeros, so "001" maps to 1; a non-numeric code throws
            // FormatException.
            var idBanco = int.Parse(contaBancaria.C034_IDBanco);
            return Banco.Instancia((Bancos)idBanco);
        }

        private Pagador GetCliente(C003_EntidadesDeRelacionamentos cliente, C002_Enderecos endereco)
        {
            // The payer document goes through RemoveIlegalChars, and the client's C003_ID is
            // written into Observacoes.
            return new Pagador
            {
                CPFCNPJ = strings.RemoveIlegalChars(cliente.C003_CNPJ_CPF),
                Nome = cliente.C003_RazaoSocial,
                Observacoes = $"Codigo Cliente {cliente.C003_ID}",
                Endereco = GetClienteEndereco(endereco)
            };
        }

        private Endereco GetClienteEndereco(C002_Enderecos cliente)
        {
            return new Endereco
            {
                Bairro = cliente.C002_Bairro,
                CEP = cliente.C002_CEP.TrimStart('0').Replace(".", "").Replace("-", ""),
                Cidade = cliente.C001_Municipios.C001_Nome,
                LogradouroEndereco = cliente.C002_Logradouro,
                LogradouroNumero = cliente.C002_Numero,
                UF = cliente.C001_Municipios.S001_Sigla
            };
        }

        private Beneficiario GetCedente_Emissor(C035_ContasBancarias conta, C014_Empresa emp)
        {
            // Codes start empty and are filled per bank below. The bank account is attached before
            // the switch because the Santander branch edits its TipoDocumento.
            var beneficiario = new Beneficiario()
            {
                CPFCNPJ = strings.RemoveIlegalChars(emp.C003_EntidadesDeRelacionamentos.C003_CNPJ_CPF),
                Nome = emp.C003_EntidadesDeRelacionamentos.C003_Nome,
                Endereco = GetEndereco_Emissor(emp),
                Codigo = string.Empty,
                CodigoDV = string.Empty,
                CodigoTransmissao = string.Empty,
            };

            beneficiario.ContaBancaria = GetContaBancaria_Emissor(conta);


            switch (int.Parse(conta.C034_IDBanco))
            {
                case (int)Bancos.CECRED: //756
                    // The contract must be non-empty: all but its last character become Codigo and
                    // Right(1) gives CodigoDV, so "123456" gives Codigo "12345".
                    beneficiario.Codigo = conta.C035_Contrato.Substring(0, conta.C035_Contrato.Length - 1);
                    beneficiario.CodigoDV = conta.C035_Contrato.Right(1);
                    beneficiario.CodigoTransmissao = $"{conta.C035_Convenio}";
                    break;
                case (int)Bancos.Santander_57: //033
                    beneficiario.ContaBancaria.TipoDocumento = TipoDocumento.Pessoa_Juridica;
                    beneficiario.Codigo = $"{conta.C035_Convenio}";
                    beneficiario.CodigoTransmissao = $"{conta.C035_Convenio}";
                    break;
                // Itau keeps empty codes.
                case (int)Bancos.Itau: //341
                    break;
                case (int)Bancos.BancoDoBrasil: //001
                    beneficiario.Codigo = $"{conta.C035_Convenio}";
                    beneficiario.CodigoTransmissao = conta.C035_Contrato;
                    break;
                default:
                    // Other banks split the contract at hyphens: "12345-6" gives Codigo "12345"
                    // and CodigoDV "6"; no hyphen leaves the whole contract as Codigo with
                    // CodigoDV empty; a null contract leaves both empty. Split always yields at
                    // least one item, so only the null check can skip this.
                    beneficiario.CodigoTransmissao = $"{conta.C035_Convenio}";
                    var cedente = conta.C035_Contrato?.Split('-');
                    if (cedente != null && cedente.Any())
                    {
                        beneficiario.Codigo = cedente[0];
                        if (cedente.Length > 1)
                        {
                            beneficiario.CodigoDV = cedente[1];
                        }
                    }
                    break;
            }

            return beneficiario;
        }

        /// <summary>
        /// Agency and account are split at the first hyphen when it is past position 0, so "1234-5"
        /// gives "1234" and "5". An agency without one gets digit "0". An account without one has
        /// its last digit as DigitoConta, so "123456" gives "12345" and "6".
        /// </summary>
        private ContaBancaria GetContaBancaria_Emissor(C035_ContasBancarias conta)
        {

            // Each digit takes just one character after the hyphen, so agency "1234-56" gives
            // DigitoAgencia "5".
            var contaBancariaEmissorInfo = new ContaBancaria
            {
                Agencia = conta.C035_Agencia.Substring(0, (conta.C035_Agencia.IndexOf('-') > 0 ? conta.C035_Agencia.IndexOf('-') : conta.C035_Agencia.Length)),
                Conta = conta.C035_Conta.Substring(0, (conta.C035_Conta.IndexOf('-') > 0 ? conta.C035_Conta.IndexOf('-') : conta.C035_Conta.Length - 1)),
                DigitoAgencia = (conta.C035_Agencia.IndexOf('-') > 0 ? conta.C035_Agencia.Substring(conta.C035_Agencia.IndexOf('-') + 1, 1) : "0"),
                DigitoConta = conta.C035_Conta.Substring((conta.C035_Conta.IndexOf('-') > 0 ? conta.C035_Conta.IndexOf('-') + 1 : conta.C035_Conta.Length - 1), 1),
                TipoCarteiraPadrao = TipoCarteira.CarteiraCobrancaSimples,
                TipoFormaCadastramento = TipoFormaCadastramento.ComRegistro,
                TipoImpressaoBoleto = TipoImpressaoBoleto.Empresa,
                CarteiraPadrao = string.Empty,
                VariacaoCarteiraPadrao = string.Empty,
            };

            // '/' counts as '-', so carteira "17/019" gives CarteiraPadrao "17" and variation
            // "019"; with no separator the variation stays empty.
            var carteiraPadrao = conta.C035_Carteira.Replace("/","-").Split('-');
            if (carteiraPadrao.Any())
            {
                contaBancariaEmissorInfo.CarteiraPadrao = carteiraPadrao[0];
                if (carteiraPadrao.Length > 1)
                    contaBancariaEmissorInfo.VariacaoCarteiraPadrao = carteiraPadrao[1];
            }

            // Only Sicredi accounts get OperacaoConta "05".
            if (int.Parse(conta.C034_IDBanco) == (int)Bancos.Sicredi)
                contaBancariaEmissorInfo.OperacaoConta = "05";


            return contaBancariaEmissorInfo;
        }

        private Endereco GetEndereco_Emissor(C014_Empresa emp)
        {
            // The company's default address gets the same CEP normalization as the payer's, but
            // none of the field checks that payer addresses pass in Get_Titulo_All.
            var endereco = TitulosAdmin.Get_EnderecoPadrao(emp.C003_EntidadesDeRelacionamentos);
            return new Endereco
            {
                Bairro = endereco.C002_Bairro,
                CEP = endereco.C002_CEP.TrimStart('0').Replace(".", "").Replace("-", ""),
                Cidade = endereco.C001_Municipios.C001_Nome,
                LogradouroEndereco = endereco.C002_Logradouro,
                LogradouroNumero = endereco.C002_Numero,
                UF = endereco.C001_Municipios.S001_Sigla
            };
        }
    }
    #endregion .: Montagem :.
}
