using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using NetFwTypeLib;

#if NET462 || FenteDex_Cf_Desk || FenteDex_Cf_WinMobile
using System.Management;
#endif


namespace FenteDex.Framework.Infra.Security
{
    public enum WsMobileEnum
    {
        [Description("Autorizado")]
        Authorized = 0,
        [Description("Não Autorizado")]
        NotAuthorized = 1,
        [Description("Dispositivo Negado")]
        DeniedDevice = 2,
        [Description("Cliente Não Encontrado")]
        CustomerNotFound = 3,
        [Description("Cliente Inadimplente")]
        CustomerDefaulting = 4,
        [Description("Cliente Bloqueado")]
        CustomerLocked = 5,
        [Description("Produto Não Contratado")]
        ProductNotEngaged = 6,
        [Description("CNPJ Inválido")]
        InvalidCnpj = 7,
        [Description("Dados Incompletos")]
        IncompleteData = 8,
    }
}
namespace FenteDex.Framework.Infra.Enums.Intpos
{
        public enum enum_intpos_path
        {
            Req = 0,
            Resp = 1,

            // Names used by the Digital Wallet Client (004): the request the sales system sent
            // and the response it receives.
            Sent = Req,
            Received = Resp
        }

        public enum enum_intpos_types
        {
            [Description("ATV")]
            GerenciadorPadraoAtivo = 0,

            [Description("ADM")]
            Administrativo = 1,

            [Description("CHQ")]
            Cheque = 2,

            [Description("CNC")]
            Cancelamento = 3,

            [Description("CRT")]
            Transacao = 4,

            [Description("CNF")]
            Transacao_Confirmacao = 5,

            [Description("NCN")]
            Transacao_NaoConfirmacao = 6,

            [Description("CBC")]
            CorrespondenciaBancaria = 7,

            [Description("RCB")]
            CorrespondenciaBancariaRecarga = 8,

            [Description("ATV")]
            GerenciadorPadrao = 9,

            [Description("CEL")]
            RecargaCelular = 10,

            // Names used by the TEF screen (013): aliases of the header they stand for.
            [Description("ADM")]
            administrativo = Administrativo,
            [Description("CRT")]
            Pagamento = Transacao,
            [Description("CNC")]
            Desfazimento = Cancelamento,
            [Description("NCN")]
            Desfazimento_prox_pagamento = Transacao_NaoConfirmacao,

            // Names used by the Digital Wallet Client (004): aliases of the header they stand for.
            [Description("ATV")]
            Empty = GerenciadorPadraoAtivo,
            [Description("ADM")]
            ConfirmChoice = Administrativo,
            [Description("CRT")]
            VendaCompra = Transacao,
            [Description("CNC")]
            DevolucaoTotal = Cancelamento,
            [Description("NCN")]
            VendaNaoConfirmada = Transacao_NaoConfirmacao,
            [Description("CNF")]
            ConfirmacaoAutomacao = Transacao_Confirmacao,

        }
}

namespace FenteDex.Framework.Infra.Security
{
    public enum CryptProviderEnum
    {
        Rijndael,
        RC2,
        DES,
        TripleDES
    }
}
