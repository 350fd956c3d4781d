namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum TipoDeDocumentoIDEnum 
    {
        /// <summary>
        /// Zero is the default of an unset field, so such a field reads as Unknown.
        /// </summary>
        Unknown = 0,
        CPF = 1,
        CNPJ = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        Cnpj = CNPJ,
        Cpf = CPF,
        JURIDICO = CNPJ,
        Indefinido = Unknown,
        Invalid = Unknown,
        NA = Unknown,
        NaoDefinido = Unknown,
        Nenhum = Unknown,
        NotDefined = Unknown,
        Nulo = Unknown,
        desconhecido = Unknown,
        InscricaoEstadual = 3,
    }
}
