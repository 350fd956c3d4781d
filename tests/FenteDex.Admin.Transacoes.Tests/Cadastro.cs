/*
 * Builds unsaved entities for receivable-title tests: a client or company with one address, the
 * Banco do Brasil account and the company row. Callers add these to a context themselves.
 */
using System;
using FenteDex.Admin.ContextModel.TechAdmin;

namespace FenteDex.Admin.Transacoes.Tests
{
    /// <summary>The rows a receivable title hangs on: a client with its address, the issuing company and a bank account.</summary>
    static class Cadastro
    {
        /// <summary>
        /// Both the name and the corporate name are set from razao.
        /// </summary>
        public static C003_EntidadesDeRelacionamentos Entidade(string cnpj, string razao, bool cliente = true)
        {
            // C004_ID 1 points at relationship group 1, which must exist when the caller saves.
            var c003 = new C003_EntidadesDeRelacionamentos
            {
                C003_CNPJ_CPF = cnpj, C003_RazaoSocial = razao, C003_Nome = razao, C003_DataCadastro = new DateTime(2025, 1, 2),
                C003_IsCliente = cliente, C004_ID = 1
            };
            // One address, marked as not the billing address, with its municipality in Goiânia.
            c003.R001_Enderecos_EntidadesDeRelacimentos.Add(new R001_Enderecos_EntidadesDeRelacimentos
            {
                R001_IsEnderecoCobranca = false,
                C002_Enderecos = new C002_Enderecos
                {
                    C002_Logradouro = "Rua das Bombas", C002_Numero = "10", C002_Bairro = "Centro", C002_CEP = "74.000-100",
                    C001_Municipios = new C001_Municipios { C001_Nome = "Goiânia", S001_Sigla = "GO", C001_CEP = "74000000", C001_IBGE = 5208707 }
                }
            });
            return c003;
        }

        /// <summary>Banco do Brasil, convênio of 7 digits, CNAB 240, 2% fine and 1% interest printed as values.</summary>
        public static C035_ContasBancarias ContaBB() => new C035_ContasBancarias
        {
            C035_ID = 3, C034_IDBanco = "001", C035_Agencia = "1234-5", C035_Conta = "67890-1", C035_CNAB = "240",
            C035_Convenio = "1234567", C035_Contrato = "19876543", C035_Carteira = "17/019", C035_TipoDeJuros = "%",
            C035_Mora = 2, C035_Juro = 1, C035_IsConverterPecentualEmValorNaImpressao = true, C035_UltimoNumeroBoleto = 41
        };

        /// <summary>
        /// Company 1 wraps an entity built by Entidade with cliente false, so it gets the same
        /// address too.
        /// </summary>
        public static C014_Empresa Empresa() => new C014_Empresa
        {
            C014_ID = 1, C003_EntidadesDeRelacionamentos = Entidade("00.000.000/0001-91", "FenteDex Sistemas", cliente: false)
        };
    }
}
