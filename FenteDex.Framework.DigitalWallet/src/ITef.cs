using System.Collections.Generic;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// Contract for one card acquirer. Transaction calls receive the sale record and an IntPos_File
    /// instance as arguments, separately from the mIntPos property.
    /// </summary>
    public interface ITef
    {
        /// <summary>
        /// Indica se o processo de repetição do sitef deve ser interrompido
        /// </summary>
        bool InterromperLoop { get; set; }

        /// <summary>
        /// Identificador da Adquirente
        /// </summary>
        enum_DW_Tef id { get; }

        /// <summary>
        /// Objeto referente a integracao da instancia do IntPos
        /// </summary>
        IntPos_File mIntPos { get; }

        Proxy_Tef Administrativo(Proxy_Transacoes log, IntPos_File intpos);

        /// <summary>
        /// Takes and returns the same proxy type, so a capture can be continued with its own
        /// result.
        /// </summary>
        Proxy_Tef_Captura CapturaDocumento(Proxy_Tef_Captura interativo);

        //Desfaz transação
        Proxy_Tef Cancelar(Proxy_Transacoes log, IntPos_File intpos);

        /// <summary>
        /// Takes only the IntPos_File, unlike Cancelar, which also takes the sale record.
        /// </summary>
        bool Cancelar_NaoConfirmado(IntPos_File intpos);

        bool Close();

        // Inicia Pagamento
        Proxy_Tef Criar(Proxy_Transacoes log, IntPos_File intpos);

        Proxy_Tef Consulta(Proxy_Transacoes log, IntPos_File intpos);

        //Confirma pagamento.
        bool Confirma(IntPos_File intpos);

        bool IsLiberado();

        //[CORE]
        Proxy_Tef Progress(Proxy_Tef interativo);

        /// <summary>
        /// lista os dados referente a função do tef
        /// </summary>
        /// <param name="eFuncao"></param>
        List<Proxy_ListItem> ListagemFuncoes(enum_DW_Tef_Funcoes eFuncao);

    }
}
