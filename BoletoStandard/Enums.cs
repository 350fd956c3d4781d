/*
 * Value lists for slips, accounts and file formats. TipoEspecieDocumento numbers are written into
 * segment P as two digits, while TipoCodigoProtesto is mapped in code rather than written as is.
 */
namespace FenteDex.Framework.BoletoStandard
{
    /// <summary>Bank codes (COMPE) of the accounts that issue slips.</summary>
    public enum Bancos
    {
        BancoDoBrasil = 1,
        Santander_57 = 33,
        CEF = 104,
        Bradesco = 237,
        Itau = 341,
        Sicredi = 748,
        CECRED = 756,
    }

    public enum TipoArquivo { CNAB240, CNAB400 }
    public enum TipoEspecieDocumento { DM = 2, DS = 4, NP = 12, RC = 17, OU = 99 }
    public enum TipoCarteira { CarteiraCobrancaSimples = 1, CarteiraCobrancaVinculada = 2, CarteiraSimplesComRegistro = 7 }
    public enum TipoDocumento { Pessoa_Fisica = 1, Pessoa_Juridica = 2 }
    public enum TipoFormaCadastramento { ComRegistro = 1, SemRegistro = 2 }
    public enum TipoImpressaoBoleto { Banco = 1, Empresa = 2 }
    public enum TipoPercentualJuros { Diario, Mensal }
    public enum TipoCodigoProtesto
    {
        NaoProtestar = 3,
        ProtestarDiasCorridos = 1,
        ProtestarDiasUteis = 2,
        /// <summary>
        /// With DiasProtesto 0, this code makes segment P send 10 days.
        /// </summary>
        ProtestarComCodigo10DiasCorridos = 10,
    }
}
