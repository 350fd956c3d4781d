/*
 * Holds one payment's fields and offers lookups that turn numeric codes into Portuguese labels for
 * payment form, payment indicator, integration type and card brand. The lookups read no instance
 * state and write nothing, so any instance, even an empty one, returns the same label for a given
 * code. They take ints while the matching properties are strings, and this class does no
 * conversion between the two. Each lookup ends in a default label for unlisted codes, so none of
 * them throws.
 */
namespace FenteDex.Framework.DFe.Modelo
{
	public class PagamentoViewModel
	{
		public string indicadorPgto { get; set; }

		public string FormaPgto { get; set; }

		/// <summary>
		/// valorPagto is a non-nullable double, so an unset value and a real zero both read as 0.
		/// </summary>
		public double valorPagto { get; set; }		

		public string tipoIntegracao { get; set; }

        public string CNPJ { get; set; }

        public string Bandeira { get; set; }

        public string CodigoAutorizacao { get; set; }

        public string Nsu { get; set; }

        /// <summary>
        /// Parcela is an int, so an unset instance holds 0.
        /// </summary>
        public int Parcela { get; set; }

        public string Historico { get; set; }

        /// <summary>
        /// Codes 1 to 5, 10 to 13, 15 to 19 and 90 have labels; the gaps 6 to 9 and 14, and any
        /// other value, fall to the default. For example, 17 returns "Pix" while 14 returns
        /// "Outros".
        /// </summary>
        public string Get_FormaPgto(int idFormaPgto)
        {
            switch (idFormaPgto)
            {
                case 1:
                    return "Dinheiro";

                case 2:
                    return "Cheque";

                case 3:
                    return "Cartão de Crédito";

                case 4:
                    return "Cartão de Débito";

                case 5:
                    return "Crédito Loja";

                case 10:
                    return "Vale Alimentação";

                case 11:
                    return "Vale Refeição";

                case 12:
                    return "Vale Presente";

                case 13:
                    return "Vale Combustível";

                case 15:
                    return "Boleto Bancário";

                case 16:
                    return "Deposito Bancário";

                case 17:
                    return "Pix";

                case 18:
                    return "Carteira Digital";

                case 19:
                    return "Cashback";

                case 90:
                    // 90 is the only code above 19 with its own label.
                    return "Sem pagamento";

                // Reached by 0, negatives and every unlisted code, so a result of "Outros" does
                // not show which code came in.
                default:
                    return "Outros";

            }
        }

        /// <summary>
        /// Only 0 and 1 have labels; any other value, such as 2 or -1, returns "Outros".
        /// </summary>
        public string Get_indicadorPgto(int idIndicadorPgto)
        {
            switch (idIndicadorPgto)
            {
                case 0:
                    return "Pagamento à Vista";
                   
                case 1:
                    return "Pagamento à Prazo";
                    
                default:
                    return "Outros";
            }
        }


        /// <summary>
        /// Codes 1 and 2 have labels; 0 and every other value return "Outros".
        /// </summary>
        public string Get_tipoIntegracao(int idtipoIntegracao)
        {
            switch (idtipoIntegracao)
            {
                case 1:
                    return "Integrado";

                case 2:
                    return "Não Integrado";
                   
                default:
                    return "Outros";
            }
        }

        /// <summary>
        /// Codes 1 to 34 each return an institution name followed by its CNPJ in brackets, and 999
        /// returns "Outros". Every other value, including 0 and 35, returns "Reservado", which
        /// makes this the only lookup here whose fallback is not "Outros".
        /// </summary>
        public string Get_BandeiraSat(int idBandeira)
        {
            switch (idBandeira)
            {
                case 1:
                    return "Administradora de Cartões Sicredi Ltda. [03.106.213/0001-90]";

                case 2:
                    return "Administradora de Cartões Sicredi Ltda.(filial RS) [03.106.213/0002-71]";

                case 3:
                    return "Banco American Express S/A - AMEX. [60.419.645/0001-95]";

                case 4:
                    return "BANCO GE - CAPITAL. [62.421.979/0001-29]";

                case 5:
                    return "BANCO SAFRA S/A. [58.160.789/0001-28]";

                case 6:
                    return "BANCO TOPÁZIO S/A. [07.679.404/0001-00]";

                case 7:
                    return "BANCO TRIANGULO S/A. [17.351.180/0001-59]";

                case 8:
                    return "BIGCARD Adm. de Convenios e Serviços. [04.627.085/0001-93]";

                case 9:
                    return "BOURBON Adm. de Cartões de Crédito. [01.418.852/0001-66]";

                case 10:
                    return "CABAL Brasil Ltda. [03.766.873/0001-06]";

                case 11:
                    return "CETELEM Brasil S/A - CFI. [03.722.919/0001-87]";

                case 12:
                    return "CIELO S/A. [01.027.058/0001-91]";

                case 13:
                    return "CREDI 21 Participações Ltda. [03.529.067/0001-06]";

                case 14:
                    return "ECX CARD Adm. e Processadora de Cartões S/A. [71.225.700/0001-22]";

                case 15:
                    return "Empresa Bras. Tec.Adm.Conv.Hom.Ltda. - EMBRATEC. [03.506.307/0001-57]";

                case 16:
                    return "EMPÓRIO CARD LTDA. [04.432.048/0001-20]";

                case 17:
                    return "FREEDDOM e Tecnologia e Serviços S/A. [07.953.674/0001-50]";

                case 18:
                    return "FUNCIONAL CARD LTDA. [03.322.366/0001-75]";

                case 19:
                    return "HIPERCARD Banco Multiplo S/A. [03.012.230/0001-69]";
                            
                case 20:
                    return "MAPA Admin. Conv. e Cartões Ltda. [03.966.317/0001-75]";

                case 21:
                    return "Novo Pag Adm. e Proc. de Meios Eletrônicos de Pagto. Ltda. [00.163.051/0001-34]";
                            
                case 22:
                    return "PERNAMBUCANAS Financiadora S/A Crédito, Fin. e Invest. [43.180.355/0001-12]";

                case 23:
                    return "POLICARD Systems e Serviços Ltda. [00.904.951/0001-95]";
                            
                case 24:
                    return "PROVAR Negócios de Varejo Ltda. [33.098.658/0001-37]";

                case 25:
                    return "REDECARD S/A. [01.425.787/0001-04]";

                case 26:
                    return "RENNER Adm. Cartões de Crédito Ltda. [90.055.609/0001-50]";

                case 27:
                    return "RP Administração de Convênios Ltda. [03.007.699/0001-00]";

                case 28:
                    return "SANTINVEST S/A Crédito, Financiamento e Investimentos. [00.122.327/0001-36]";

                case 29:
                    return "SODEXHO Pass do Brasil Serviços e Comércio S/A. [69.034.668/0001-56]";

                case 30:
                    return "SOROCRED Meios de Pagamentos Ltda. [60.114.865/0001-00]";

                case 31:
                    return "Tecnologia Bancária S/A - TECBAN. [51.427.102/0004-71]";

                case 32:
                    return "TICKET Serviços S/A. [47.866.934/0001-74]";

                case 33:
                    return "TRIVALE Administração Ltda. [00.604.122/0001-97]";

                case 34:
                    return "Unicard Banco Múltiplo S/A - TRICARD. [61.071.387/0001-61]";
                            
                case 999:
                    return "Outros";
                   
                default:
                    return "Reservado";
            }
        }

		/// <summary>
		/// A separate, shorter table that names brands for codes 1 to 9 and returns "Outros"
		/// otherwise. Its codes do not line up with Get_BandeiraSat: 3 gives a brand name here but
		/// an institution with a CNPJ there, so a code must be looked up in the table it came from.
		/// </summary>
		public string Get_Bandeira(int idBandeira)
		{
			switch (idBandeira)
			{
				case 1:
					return "Visa";

				case 2:
					return "Mastercard";

				case 3:
					return "American Express";

				case 4:
					return "Sorocred";

				case 5:
					return "Diners Club";

				case 6:
					return "Elo";

				case 7:
					return "Hipercard";

				case 8:
					return "Aura";

				case 9:
					return "Cabal";

				default:
					return "Outros";
			}
		}

	}
}
