namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Identificador de operações aceitáveis pelo serviço dos documentos fiscais eletronicos
    /// </summary>
    public enum enum_DFe_ServicosSefaz
    {
        /// <summary>
        /// Serviço retorno cobraça de "Protocolo"
        /// </summary>
        NfeConsultaProtocolo,
        /// <summary>
        /// Serviço retorno de "download"
        /// </summary>
        downloadNFe,
        /// <summary>
        /// Serviço de "inutilização" de numeração DFe
        /// </summary>
        NfeInutilizacao,
        /// <summary>
        /// Serviço para validar DFe [Envio]
        /// </summary>
        NFeAutorizacao,
        /// <summary>
        /// Serviço para validar DFe [Retorno]
        /// </summary>
        NFeRetAutorizacao,
        /// <summary>
        /// From here on no member sets a value, so each one takes the previous value plus 1,
        /// counting from 0. NFeRetAutorizacao is 4 and RecepcaoEvento is 5. Inserting or reordering
        /// members shifts every later number and breaks any integer already stored or serialized.
        /// </summary>
        RecepcaoEvento,
        NfeStatusServico,
        ConsultaQRCode,
        NFeDistribuicaoDFe,
        PafEcf,
        CscNFCe,
        NfeConsultaCadastro,
        /// <summary>
        /// These CT-e and MDF-e services keep the same implicit numbering. New members belong at
        /// the end to keep earlier values stable.
        /// </summary>
        CteStatusServicoV4,
        CteConsultaV4,
        CteRecepcaoEventoV4,
        CTeRecepcaoOSV4,
        CTeRecepcaoSincV4,
        CTeRecepcaoGTVeV4,
        CTeRecepcaoSimpV4,
        MdfeConsultaProtocolo,
        MDFeConsNaoEnc,
        MdfeRecepcaoSinc,
        MdfeRecepcaoEvento,
        MdfeStatusServico,
        MdfeDistribuicaoDFe,

        // Names used by the callers, as new values after the existing ones.
        cte_qrcode = 26,
    }
}
