using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Defini em qual local será alocada as informações do parametros para a requisição.
    /// </summary>
    public enum enum_DW_Parameters
    {
        /// <summary>
        /// None has no Description, so code that reads the description must handle its absence.
        /// </summary>
        None = 0,

        [Description("Informa na URL sem incluir um LABEL do campo como parametros")]
        Url_Path = 1,

        [Description("Informa na URL incluindo um LABEL do campo como parametros")]
        Url_Query = 2,

        [Description("Informa no OBJETO da requisição como parametros")]
        Body_Raw = 3,

        [Description("Informa na OBJETO da requisição campos extras")]
        Header = 4,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Description("Informa no OBJETO da requisição como parametros")]
        Body = Body_Raw,
        [Description("Informa no OBJETO da requisição como parametros")]
        body = Body_Raw,
        [Description("Informa na OBJETO da requisição campos extras")]
        Headers = Header,
        [Description("Informa na OBJETO da requisição campos extras")]
        header = Header,
        [Description("Informa na URL incluindo um LABEL do campo como parametros")]
        QueryString = Url_Query,
        [Description("Informa na URL incluindo um LABEL do campo como parametros")]
        query = Url_Query,
        [Description("Informa na URL sem incluir um LABEL do campo como parametros")]
        Url = Url_Path,
        [Description("Informa na URL sem incluir um LABEL do campo como parametros")]
        path = Url_Path,
        tls = 5,
    }
}
