/*
 * Lists payment methods as two enums whose members each carry a BeltaDexFormaPgtoAtt with a
 * display label and the names NameDBT011, NameAttClienteEspecial and NameAttDescontoPDV, readable
 * only through reflection on the member's field. enum_BeltaDex_FormasPgto holds the current
 * numbering plus alias names, while enum_BeltaDex_FormasPgto_Old numbers mostly the same names
 * differently. Because a name usually has a different number in each enum, a value moves between
 * them by name, not by casting its number.
 */
using FenteDex.Framework.InfraStandard.Commons.Attributes;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_BeltaDex_FormasPgto
    {
        [BeltaDexFormaPgtoAtt(Display = "Todos", NameDBT011 = "Cartão", NameAttClienteEspecial = "*", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Todos = 0,

        /// <summary>
        /// NameAttDescontoPDV holds Valor_A_Vista, Valor_A_Prazo, or both joined by a semicolon, as
        /// here.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao,

        [BeltaDexFormaPgtoAtt(Display = "Cartão Crédito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_C", NameAttDescontoPDV = "Valor_A_Prazo")]
        Cartao_Credito,

        /// <summary>
        /// Cartao_Debito is 3 here but 1 in the old enum, so casting old value 1 into this enum
        /// yields Cartao, not the debit card.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão Débito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_D", NameAttDescontoPDV = "Valor_A_Vista")]
        Cartao_Debito,

        [BeltaDexFormaPgtoAtt(Display = "Carteira Digital", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CarteiraDigital", NameAttDescontoPDV = "Valor_A_Vista")]
        Carteira_Digital,

        [BeltaDexFormaPgtoAtt(Display = "Cheque", NameDBT011 = "Cheque", NameAttClienteEspecial = "FPAGTO_Cheque", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cheque,

        [BeltaDexFormaPgtoAtt(Display = "Crédito", NameDBT011 = "Crédito", NameAttClienteEspecial = "FPAGTO_Credito", NameAttDescontoPDV = "Valor_A_Vista")]
        Credito,

        [BeltaDexFormaPgtoAtt(Display = "Dinheiro", NameDBT011 = "Dinheiro", NameAttClienteEspecial = "FPAGTO_Dinheiro", NameAttDescontoPDV = "Valor_A_Vista")]
        Dinheiro,

        /// <summary>
        /// NameDBT011 is also "Cartão" for Pix, Carteira_Digital, Cartao_Combustivel and
        /// Cartao_Voucher, so that name cannot be mapped back to one member.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Pix", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_Pix", NameAttDescontoPDV = "Valor_A_Vista")]
        Pix,

        [BeltaDexFormaPgtoAtt(Display = "Requisição", NameDBT011 = "Requisição", NameAttClienteEspecial = "FPAGTO_Requisicao", NameAttDescontoPDV = "Valor_A_Prazo")]
        Requisicao,

        /// <summary>
        /// Terceiro is 10, which in the old enum is Pix, so a numeric cast of 10 into that enum
        /// lands on Pix.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Terceiro", NameDBT011 = "Terceiro", NameAttClienteEspecial = "FPAGTO_Terceiro", NameAttDescontoPDV = "Valor_A_Prazo")]
        Terceiro,

        [BeltaDexFormaPgtoAtt(Display = "Ticket", NameDBT011 = "Ticket", NameAttClienteEspecial = "FPAGTO_Ticket", NameAttDescontoPDV = "Valor_A_Prazo")]
        Ticket,

        /// <summary>
        /// ValeFrete is 12 here and 8 in the old enum, where 12 is Cartao_Combustivel.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Vale Frete", NameDBT011 = "Vale Frete", NameAttClienteEspecial = "FPAGTO_ValeFrete", NameAttDescontoPDV = "Valor_A_Prazo")]
        ValeFrete,

        /// <summary>
        /// Shares NameAttClienteEspecial "FPAGTO_CartaoTEF" with Cartao and Cartao_Voucher, so a
        /// lookup by that name finds several members.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Combustivel", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao_Combustivel,

        /// <summary>
        /// Cartao_Voucher is 14 here against 11 in the old enum.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Voucher", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao_Voucher,
        /// <summary>
        /// Shares FPAGTO_CartaoTEF_C with Cartao_Credito, so both resolve to the same field.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão Crédito Parc", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_C", NameAttDescontoPDV = "Valor_A_Prazo")]
        Cartao_Credito_Parc,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [BeltaDexFormaPgtoAtt(Display = "Cartão Crédito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_C", NameAttDescontoPDV = "Valor_A_Prazo")]
        CartaoCredito = Cartao_Credito,
        /// <summary>
        /// Each alias repeats its target's attribute because attributes belong to the field, not
        /// the value; reading CartaoDebito's attribute never consults Cartao_Debito's, so an edit
        /// to one copy has to be made to both.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão Débito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_D", NameAttDescontoPDV = "Valor_A_Vista")]
        CartaoDebito = Cartao_Debito,
        [BeltaDexFormaPgtoAtt(Display = "Carteira Digital", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CarteiraDigital", NameAttDescontoPDV = "Valor_A_Vista")]
        CarteiraDigital = Carteira_Digital,
        /// <summary>
        /// Cartão differs from Cartao only in the accented letter and both are 1; since several
        /// names share that value, Enum.ToString and Enum.GetName may return either, so stored text
        /// should not rely on which one comes back.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartão = Cartao,
        [BeltaDexFormaPgtoAtt(Display = "Pix", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_Pix", NameAttDescontoPDV = "Valor_A_Vista")]
        PIX = Pix,
        /// <summary>
        /// The explicit 16 matters: after PIX = Pix, an implicit value would be 8 + 1 = 9 and
        /// collide with Requisicao. From here on, members set only Display, so their other
        /// attribute names keep the attribute class's defaults.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Frota")]
        Frota = 16,
        [BeltaDexFormaPgtoAtt(Display = "Haver")]
        Haver = 17,
        [BeltaDexFormaPgtoAtt(Display = "Indefinido")]
        Indefinido = 18,
        [BeltaDexFormaPgtoAtt(Display = "Maquina")]
        Maquina = 19,
        [BeltaDexFormaPgtoAtt(Display = "Multiplo")]
        Multiplo = 20,
        [BeltaDexFormaPgtoAtt(Display = "NotaConsignada")]
        NotaConsignada = 21,
        [BeltaDexFormaPgtoAtt(Display = "Outras")]
        Outras = 22,
        [BeltaDexFormaPgtoAtt(Display = "Outras")]
        Outros = Outras,
        /// <summary>
        /// PgtoImediato would also be 23 without its explicit value, because the member before it
        /// is 22.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "PgtoImediato")]
        PgtoImediato = 23,
        [BeltaDexFormaPgtoAtt(Display = "SemiIntegrado_Celular")]
        SemiIntegrado_Celular = 24,
        [BeltaDexFormaPgtoAtt(Display = "SemiIntegrado_Pix")]
        SemiIntegrado_Pix = 25,
        /// <summary>
        /// TicketAbastecimento, 26, is separate from Ticket, 11, and carries none of its NameDBT011
        /// or discount names.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "TicketAbastecimento")]
        TicketAbastecimento = 26,
    }

    /// <summary>
    /// Numbers run 0 to 13. Cartao_Voucher's explicit 11 equals its implicit position. Terceiro and
    /// Ticket have no member here.
    /// </summary>
    public enum enum_BeltaDex_FormasPgto_Old
    {
        [BeltaDexFormaPgtoAtt(Display = "Todos", NameDBT011 = "Cartão", NameAttClienteEspecial = "*", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Todos = 0,

        /// <summary>
        /// The explicit 1 starts the implicit run: Cartao_Credito 2, Dinheiro 3, Requisicao 4,
        /// Cheque 5, Cartao 6, Credito 7, ValeFrete 8, Carteira_Digital 9, Pix 10.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão Débito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_D", NameAttDescontoPDV = "Valor_A_Vista")]
        Cartao_Debito = 1,

        [BeltaDexFormaPgtoAtt(Display = "Cartão Crédito", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_C", NameAttDescontoPDV = "Valor_A_Prazo")]
        Cartao_Credito,

        [BeltaDexFormaPgtoAtt(Display = "Dinheiro", NameDBT011 = "Dinheiro", NameAttClienteEspecial = "FPAGTO_Dinheiro", NameAttDescontoPDV = "Valor_A_Vista")]
        Dinheiro,

        [BeltaDexFormaPgtoAtt(Display = "Requisição", NameDBT011 = "Requisição", NameAttClienteEspecial = "FPAGTO_Requisicao", NameAttDescontoPDV = "Valor_A_Prazo")]
        Requisicao,

        [BeltaDexFormaPgtoAtt(Display = "Cheque", NameDBT011 = "Cheque", NameAttClienteEspecial = "FPAGTO_Cheque", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cheque,

        /// <summary>
        /// Cartao is 6 here but 1 in the current enum, where 6 is Credito.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao,

        [BeltaDexFormaPgtoAtt(Display = "Crédito", NameDBT011 = "Crédito", NameAttClienteEspecial = "FPAGTO_Credito", NameAttDescontoPDV = "Valor_A_Vista")]
        Credito,

        [BeltaDexFormaPgtoAtt(Display = "Vale Frete", NameDBT011 = "Vale Frete", NameAttClienteEspecial = "FPAGTO_ValeFrete", NameAttDescontoPDV = "Valor_A_Prazo")]
        ValeFrete,

        [BeltaDexFormaPgtoAtt(Display = "Carteira Digital", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CarteiraDigital", NameAttDescontoPDV = "Valor_A_Vista")]
        Carteira_Digital,

        /// <summary>
        /// Pix is 10 here and 8 in the current enum.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Pix", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_Pix", NameAttDescontoPDV = "Valor_A_Vista")]
        Pix,

        [BeltaDexFormaPgtoAtt(Display = "Voucher", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao_Voucher = 11,

        [BeltaDexFormaPgtoAtt(Display = "Combustivel", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF", NameAttDescontoPDV = "Valor_A_Vista;Valor_A_Prazo")]
        Cartao_Combustivel,

        /// <summary>
        /// Cartao_Credito_Parc is 13 here and 15 in the current enum, though its attribute matches
        /// the current member's exactly.
        /// </summary>
        [BeltaDexFormaPgtoAtt(Display = "Cartão Crédito Parc", NameDBT011 = "Cartão", NameAttClienteEspecial = "FPAGTO_CartaoTEF_C", NameAttDescontoPDV = "Valor_A_Prazo")]
        Cartao_Credito_Parc,
    }
}
