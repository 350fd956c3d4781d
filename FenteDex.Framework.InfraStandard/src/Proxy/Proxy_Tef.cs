using System;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    /// <summary>
    /// Parametros para Interface TEF
    /// </summary>
    public class Proxy_Tef : ICloneable
    {
        /// <summary>
        /// Tipo do dado
        /// </summary>
        public enum_DW_DataTypeEnum DataType { get; set; }

        /// <summary>
        /// Função da operação TEF
        /// </summary>
        public int Funcoes { get; set; }

        /// <summary>
        /// Tipos de dados do campo a ser digitado
        /// </summary>
        public long TipoCampo { get; set; }

        /// <summary>
        /// Taxas de serviço (sim ou não)
        /// </summary>
        public Int16 Taxas { get; set; }

        /// <summary>
        /// Quantidade mínimo de caracteres a serem digitados
        /// </summary>
        public Int16 TamanhoMinimo { get; set; }

        /// <summary>
        /// Quantidade máxima de caracteres a serem digitados
        /// </summary>
        public Int16 TamanhoMaximo { get; set; }

        /// <summary>
        /// Opções do menu que serão exibidas ao usuário
        /// </summary>
        public string[] ItensMenu { get; set; }

        /// <summary>
        /// Resposta da conversação
        /// </summary>
        public int RespostaCode { get; set; }

        /// <summary>
        /// Resposta da conversação
        /// </summary>
        public string Resposta { get; set; }

        /// <summary>
        /// Flag para interromper a operação
        /// </summary>
        public bool Interromper { get; set; }

        /// <summary>
        /// Mensagem a ser exibida
        /// </summary>
        public string Titulo { get; set; }

        /// <summary>
        /// Mensagem a ser exibida
        /// </summary>
        public string Mensagem { get; set; }

        /// <summary>
        /// Msg de exibição da mensagem em milisegundos
        /// </summary>
        public Int16 MilisecondsMessage { get; set; }

        /// <summary>
        /// Voltar
        /// </summary>
        public bool Voltar { get; set; }

        /// <summary>
        /// TEF foi inicializado
        /// </summary>
        public bool Inicializado { get; set; }

        /// <summary>
        /// TEF rodando
        /// </summary>
        public bool Ativo { get; set; }

        /// <summary>
        /// StopInput Digitar
        /// </summary>
        public bool StopInput { get; set; }

        /// <summary>
        /// Pergunta as informações de ConfigInfo do pinPad
        /// </summary>
        public bool InfoPinPad { get; set; }

        /// <summary>
        /// Default Value
        /// </summary>
        public string DefaultValue { get; set; }


        /// <summary>
        /// Comando Qr Code -> PinPad
        /// </summary>
        public bool QrCodePinpad { get; set; }

        /// <summary>
        /// Valores dos campos do usuario do seu sistema
        /// </summary>
        public byte[] ValorBuffer { get; set; }

        /// <summary>
        /// Proximo
        /// </summary>
        public int Proximo { get; set; }

        /// <summary>
        /// Continuar
        /// </summary>
        public int Continuar { get; set; }


        /// <summary>
        /// Listagem das carteiras tef
        /// </summary>
        public string Carteira { get; set; }

        public Proxy_Tef()
        {
            DataType = enum_DW_DataTypeEnum.Alphanumeric;
            // Resposta starts as an empty string, so it can be read without a null check; Titulo,
            // Mensagem, DefaultValue and Carteira still start null.
            Resposta = "";
            Continuar = 0;
            Proximo = 0;
            TipoCampo = 0;
            // Taxas is the only numeric field that starts at a non-zero value.
            Taxas = 1;

            TamanhoMaximo = 0;
            TamanhoMinimo = 0;
            // Every instance allocates a 20,000-byte buffer, so each new instance and each
            // dialogue step built this way costs about 20 KB.
            ValorBuffer = new byte[20000];
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the ValorBuffer and ItensMenu arrays with the
            // original, so writing into either array shows in both. Strings are immutable, so the
            // arrays are the only shared state.
            return this.MemberwiseClone();
        }
    }
}
