using System.Net;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Contract for one instant-payment bank. Certificate generation, request building and error
    /// translation vary from bank to bank and sit behind these members.
    /// </summary>
    public interface IBanco
    {
        /// <summary>
        /// Identificador do Banco
        /// </summary>
        enum_DW_Bancos id { get; }

        /// <summary>
        /// Chave de consulta no DICT do banco central
        /// </summary>
        string chave_dict { get; }

        /// <summary>
        /// Status final de remoção de QRCode em caso de consumo ou cancelamento
        /// </summary>
        enum_DW_Status_Pix statusRemocao { get; }

        /// <summary>
        /// Está habilitado para uso do PIX?
        /// </summary>
        bool IsLiberado();

        /// <summary>
        /// Gera o certificado do TLS
        /// </summary>
        void GenerateCertificate();

        bool IsCadastrarUrl(string url);

        /// <summary>
        /// Tradução padrão dos erros dos bancos
        /// </summary>
        string Message_Error(string error);

        /// <summary>
        /// Abre a Request padrão contendo os dados dos certificados do PIX
        /// </summary>
        HttpWebRequest Ws_Request<TResp, TReq>(object value);

    }
}
