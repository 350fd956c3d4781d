using System;
using System.Text;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;

namespace FenteDex.Framework.Automacao
{
    /// <summary>
    /// Classe que executa os comandos do protocolo da automação Fusion
    /// </summary>
    public class Protocolo_Fusion : IProtocolo
    {
        CommonsBase _Commons;

        /// <summary>
        /// Flag determina se é necessário informar o bico no comando em questão ou não
        /// </summary>
        private Boolean _IsContainIdentificator;

        /// <summary>
        /// Detalhes do identificador do equipamento
        /// </summary>
        private string _InformacaoEquipamento;

        /// <summary>
        /// Detalhes do identificador do equipamento
        /// </summary>
        public string InformacaoEquipamento { get { return _InformacaoEquipamento; } }

        /// <summary>
        /// Indica se uma leitura estendida de abastecimento será realizada
        /// </summary>
        private Boolean _IsLeituraEstendida;
        /// <summary>
        /// Indica se uma leitura estendida de abastecimento será realizada
        /// </summary>
        public Boolean IsLeituraEstendida { get { return _IsLeituraEstendida; } set { _IsLeituraEstendida = value; } }

        enum_Automacao_SmModelo _TypeManager;

        #region Propriedades

        /// <summary>
        /// Determina o caracter retornado pelo Gerenciador de Pista quando acontece algum erro
        /// </summary>
        /// <returns>Caracter de erro retornado pelo Gerenciador de Pista</returns>
        public string CaracterErro { get { return string.Empty; } }

        /// <summary>
        /// Delimitador do comando. Informa, posição inicial e final do comando à ser enviada para a automação.
        /// </summary>
        public string Delimitador { get { return '('.ToString() + "{0}" + ')'.ToString(); } }

        /// <summary>
        /// Determina o valor retornado pelo Gerenciador de Pista quando acontece um valor nulo ou vazio
        /// </summary>
        /// <returns></returns>
        public Char NuloOuVazioChar { get { return '0'; } }

        /// <summary>
        /// Atribuição da porta de comunicação da automação da pista.
        /// </summary>
        public Boolean IsBroked { get { return _Commons.IsBroked; } }

        /// <summary>
        /// Define o modelo do gerenciador de pista
        /// </summary>
        public enum_Automacao_SmModelo ModeloAutomacao { get { return _Commons.TypeAutomation; } }

        /// <summary>
        /// Comando para testar se existe comunicação com a automação
        /// </summary>
        public ComandoTeste TestConnection { get { return new ComandoTeste { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" }; } }

        public Comando StatusAutomacao { get { return new Comando { Cmd = string.Empty, Timeout = 1, Retorno = string.Empty }; } }
        public Comando StatusPista { get { return new Comando { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" }; } }

        public ComandoAbs LerAbastecimentos
        {
            get
            {
                return new ComandoAbs()
                {
                    Cmd = "&AKK",
                    Timeout = 1000,
                    Retorno = "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)",
                    Indice_Ano = string.Empty,
                    Indice_Bico = "BB",
                    Indice_CodigoVirgula = "VV",
                    Indice_Dia = "DD",
                    Indice_Encerrante = "EEEEEEEEEE",
                    Indice_Hora = "HH",
                    Indice_IDIdentFID1 = "IIIIIIIIIIIIIIII",
                    Indice_IDIdentFID2 = "iiiiiiiiiiiiiiii",
                    Indice_Mes = "NN",
                    Indice_Minuto = "MM",
                    Indice_PrecoUnitario = "PPPP",
                    Indice_Registro = "RRRR",
                    Indice_Tempo = "CCCC",
                    Indice_TotalDinheiro = "TTTTTT",
                    Indice_TotalLitros = "LLLLLL",
                    IsLeituraEstendida = false
                };
            }
        }
        public ComandoAbs LerAbastecimentosEstendido
        {
            get
            {
                return new ComandoAbs()
                {
                    Cmd = "&AKK",
                    Timeout = 1000,
                    Retorno = "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)",
                    Indice_Ano = string.Empty,
                    Indice_Bico = "BB",
                    Indice_CodigoVirgula = "VV",
                    Indice_Dia = "DD",
                    Indice_Encerrante = "EEEEEEEEEE",
                    Indice_Hora = "HH",
                    Indice_IDIdentFID1 = "IIIIIIIIIIIIIIII",
                    Indice_IDIdentFID2 = "iiiiiiiiiiiiiiii",
                    Indice_Mes = "NN",
                    Indice_Minuto = "MM",
                    Indice_PrecoUnitario = "PPPP",
                    Indice_Registro = "RRRR",
                    Indice_Tempo = "CCCC",
                    Indice_TotalDinheiro = "TTTTTT",
                    Indice_TotalLitros = "LLLLLL",
                    IsLeituraEstendida = true
                };
            }
        }
        public ComandoLeituraTotais LerEncerrante { get { return new ComandoLeituraTotais() { Cmd = "&T{0:00}LKK", Timeout = 2000, Retorno = "(TMBBeeeeeeeeKK)", Indice_Bico = "BB", Indice_Modo = "M", Indice_Dados = "eeeeeeee" }; } }
        public ComandoLeituraTotais LerPrecoPorLitro { get { return new ComandoLeituraTotais() { Cmd = "&T{0:00}UKK", Timeout = 2000, Retorno = "(TMBBAAAAVVVVKK)", Indice_Bico = "BB", Indice_Modo = "M", Indice_Dados = "AAAAVVVV" }; } }
        public Comando RemoveAbastecimento { get { return new Comando() { Cmd = "&I", Timeout = 500, Retorno = string.Empty }; } }

        public Comando AlteraPrecoPorLitro { get { return new Comando { Cmd = "&U{0:00}00{1}KK", Timeout = 1000, Retorno = "(UBB)" }; } }

        public Comando AlteraPrecoPorLitroPorNivel { get { return new Comando { Cmd = string.Empty, Timeout = 1, Retorno = string.Empty }; } }
        public Comando DefinirHora { get { return new Comando { Cmd = "&H{0}{1}{2}", Timeout = 500, Retorno = "(&H)" }; } }
        public Comando DefinirModo { get { return new Comando { Cmd = "&M{0}{1}KK", Timeout = 1000, Retorno = "(MBB)" }; } }
        public Comando DefinirPreset { get { return new Comando { Cmd = "&P{0}{1}KK", Timeout = 500, Retorno = "(PBB)" }; } }
        public Comando IdentiFidAdd { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidDel { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidLimpa { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidCheck { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidListaNegraLimpa { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidListaNegra { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public Comando IdentiFidLerProximo { get { return new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty }; } }
        public ComandoAbs IdentiFidLer { get { return new ComandoAbs { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty, Indice_IDIdentFID1 = string.Empty }; } }
        public Comando IdentiFidFindPosition { get { return new Comando { Cmd = string.Empty, Timeout = 1, Retorno = string.Empty }; } }
        #endregion

        public Comando StatusBicos { get { return new Comando { Cmd = "&S", Timeout = 500, Retorno = "(SXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXFFDDCVVVVMMMMPTT)" }; } }

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="idAutomation">Tipo do coletor</param>
        /// <param name="Port">Porta serial de comunicação do coletor</param>
        /// <param name="EthernetHostAdress">Endereço IP do coletor</param>
        public Protocolo_Fusion(enum_Automacao_SmModelo idAutomation, Int32 Port, String EthernetHostAdress = "")
        {
            _IsContainIdentificator = idAutomation == enum_Automacao_SmModelo.FUSION_IdentiFID;
            _TypeManager = idAutomation;

            _Commons = new CommonsBase(string.IsNullOrEmpty(EthernetHostAdress) ? enum_Automacao_Comunicacao.Serial : enum_Automacao_Comunicacao.Ethernet, _TypeManager, Port, EthernetHostAdress);
        }

        #region Métodos
        /// <summary>
        /// Tratamento especial para o retorno da bomba
        /// </summary>
        /// <param name="resposta">caracteres retornados</param>
        /// <param name="RxRetorno">Sinalizador de erro</param>
        public void TrataRetorno(String resposta, String RxRetorno)
        {
            if (resposta.Length == 4)
            {
                String strResp = resposta.Substring(1, 2);

                if (strResp.StartsWith("?"))
                {
                    switch (strResp)
                    {
                        case "?t":
                            throw new ExcecaoAutomacao("Erro de timeout da bomba!");
                        case "?b":
                            throw new ExcecaoAutomacao("Número de bico inexistente!");
                        case "?m":
                            throw new ExcecaoAutomacao("Modo inválido!");
                        case "?r":
                            throw new ExcecaoAutomacao("Erro de resposta da bomba!");
                        default:
                            throw new ExcecaoAutomacao(string.Format("Erro desconhecido! ({0})", resposta));
                    }
                }
            }
        }

        /// <summary>
        /// Insere o caracter de virgula nos litros, dinheiro, preço por litro e encerrante.
        /// </summary>
        /// <param name="valor">Valor para inserir a vírgula</param>
        public void TrataVirgulaAbs(ref Dados_Abastecimento valor)
        {
            Int32 IndexLitro = 0;
            Int32 IndexDinheiro = 0;

            valor.PU = valor.PU.Insert(valor.PU.Length - Int32.Parse(valor.CodigoVirgula.Substring(0, 1)), ",");

            switch (valor.CodigoVirgula.Substring(1, 1))
            {
                case "A":
                    IndexLitro = valor.TotalLitros.Length - 2;
                    IndexDinheiro = valor.TotalDinheiro.Length - 2;
                    break;

                case "E":
                    IndexLitro = valor.TotalLitros.Length - 3;
                    IndexDinheiro = valor.TotalDinheiro.Length - 2;
                    break;

                case "F":
                    IndexLitro = valor.TotalLitros.Length - 3;
                    IndexDinheiro = valor.TotalDinheiro.Length - 3;
                    break;

                case "5":
                    IndexLitro = valor.TotalLitros.Length - 1;
                    IndexDinheiro = valor.TotalDinheiro.Length - 1;
                    break;

                case "B":
                    IndexLitro = valor.TotalLitros.Length - 2;
                    IndexDinheiro = valor.TotalDinheiro.Length - 3;
                    break;
            }

            valor.TotalLitros = valor.TotalLitros.Insert(IndexLitro, ",");
            valor.TotalDinheiro = valor.TotalDinheiro.Insert(IndexDinheiro, ",");
            valor.Encerrante = valor.Encerrante.Insert(valor.Encerrante.Length - 2, ",");
        }

        /// <summary>
        /// Função que testa a comunicação com a automação da pista
        /// </summary>
        /// <returns>Se há comunicação ou não.</returns>
        public Boolean TestCommunication()
        {
            return _Commons?.SendCommandTest(string.Format(Delimitador, TestConnection.Cmd), TestConnection.Timeout) ?? false;
        }

        /// <summary>
        /// Função que envia o comando para a automação da pista
        /// </summary>
        /// <param name="command">Tipo do comando que será enviado</param>      
        /// <param name="timeout">Tempo de espera da resposta do comando.</param>
        /// <param name="commandAditional">Commando adicional que irá gerar a query de retorno.</param>
        /// <returns>Retorno do comando enviado</returns>
        public string SendCommand(string command, int timeout, string commandAditional = "")
        {
            return _Commons?.SendCommand(string.Format(Delimitador, command), timeout, commandAditional);
        }


        /// <summary>
        ///  Retorna a String do comando com o checkSum concatenado.
        /// </summary>
        /// <param name="str">String a ser acrescentado o checkSum</param>
        /// <returns>String com o checkSum concatenado</returns>
        public String AddCheckSumToSend(String str)
        {
            return Strings.AddCheckSumToSend(str);
        }

        /// <summary>
        /// Método que faz a validação se o retorno do comando é válido ou não.
        /// Realiza duas etapas na validação de retorno, são elas:
        ///     - Verificar se o retorno da automação (resposta) é nulo ou vazio, caso acontece o método retorna um false
        ///     - Verifica o tamanho da string de retorno do gerenciador e compara com o tamanho de retorno do respectivo comando, caso esteja
        ///       inválido, é lançado uma exceção informado ao usuário que o tamanho não confere.
        /// </summary>
        /// <param name="resposta">Resposta recebida do gerenciador de pista após a execução do método "SendCommand"</param>
        /// <param name="retornoCmd">String de retorno do respecitvo comando. Ex: Comando TestConnection, o retorno válido => (BBLLLLLL)</param>
        /// <returns>True - Se a resposta da pista é válida, false para inválido ou nulo.</returns>
        public bool ValidaRetorno(string resposta, string retornoCmd)
        {
            resposta = resposta.Trim();

            if (resposta.Equals("(0)"))
                return false;

            if (!resposta.Length.Equals(retornoCmd.Length))
                throw new ExcecaoAutomacao(string.Format("Resposta da automação com tamanho inválido:\n{0}", resposta));

            return true;
        }

        /// <summary>
        /// Converte a resposta do Comando StatusPista em String.
        /// </summary>
        /// <param name="resposta">Retorno do comando</param>
        /// <param name="IsBicosEmEspera">Retorna os bicos que estão em abastecimento ou em espera</param>
        /// <returns></returns>
        public string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false)
        {
            StringBuilder StrBicos = new StringBuilder();

            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                string strBicos = resposta.Replace("(", string.Empty).Replace(")", string.Empty);

                while (!string.IsNullOrEmpty(strBicos))
                {
                    StrBicos.Append(string.Format("'{0}',", strBicos.Substring(0, 2)));
                    strBicos = strBicos.Remove(0, 8);
                }
            }
            return StrBicos.ToString();
        }

        /// <summary>
        /// Converte a resposta do Comando StatusPistaEstendido em string
        /// </summary>
        /// <param name="resposta">Retorno do comando</param>
        /// <returns></returns>
        public string RetornaBicosSensor(string resposta)
        {
            return resposta;
        }

        /// <summary>
        /// Converte a resposta do Comando StatusPista em String.
        /// </summary>
        /// <param name="resposta">Retorno do comando</param>
        /// <returns></returns>
        public string RetornaStringStatus(string resposta)
        {
            StringBuilder retorno = new StringBuilder();
            string statusBicos = RetornaStatusBicos(resposta);

            if (!string.IsNullOrEmpty(statusBicos))
            {
                for (int i = 0; i < statusBicos.Length; i++)
                    retorno.Append(statusBicos.Substring(i, 1).Equals(CaracterErro) ? CaracterErro : "D");
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Gera o retorno do comando de leitura simples de abastecimento da pista
        /// </summary>
        /// <param name="IsLeituraEstendida">Tipo de leitura</param>
        /// <param name="resposta">Retorno do comando</param>
        /// <returns></returns>
        public string GeraLeituraSimples(Boolean IsLeituraEstendida, string resposta)
        {
            return string.Empty;
        }

        /// <summary>
        /// Retorna a lista de configuração dos canais da pista.
        /// </summary>
        /// <returns></returns>
        public string[] GetCanais()
        {
            return new string[]{
                "04,44,84,C4",
                "05,45,85,C5",
                "06,46,86,C6",
                "07,47,87,C7",
                "08,48,88,C8",
                "09,49,89,C9",
                "0A,4A,8A,CA",
                "0B,4B,8B,CB",
                "0C,4C,8C,CC",
                "0D,4D,8D,CD",
                "0E,4E,8E,CE",
                "0F,4F,8F,CF",
                "10,50,90,D0",
                "11,51,91,D1",
                "12,52,92,D2",
                "13,53,93,D3",
                "14,54,94,D4",
                "15,55,95,D5",
                "16,56,96,D6",
                "17,57,97,D7",
                "18,58,98,D8",
                "19,59,99,D9",
                "1A,5A,9A,DA",
                "1B,5B,9B,DB",
                "1C,5C,9C,DC",
                "1D,5D,9D,DD",
                "1E,5E,9E,DE",
                "1F,5F,9F,DF",
                "20,60,A0,E0",
                "21,61,A1,E1",
                "22,62,A2,E2",
                "23,63,A3,E3"
            };
        }

        /// <summary>
        /// Pega o modo de operação para determinar os modos da bomba
        /// </summary>
        /// <param name="mode">modo de abastecimento</param>
        /// <returns>Char modo da bomba</returns>
        public string GetMode(enum_Automacao_SmModoOperacao mode)
        {
            switch (mode)
            {
                case enum_Automacao_SmModoOperacao.ModoA:
                    return "A";

                case enum_Automacao_SmModoOperacao.ModoB:
                    return "B";

                case enum_Automacao_SmModoOperacao.ModoL:
                    return "L";

                case enum_Automacao_SmModoOperacao.ModoS:
                    return "S";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Pega o modo de operação para determinar o modo de cartão da bomba
        /// </summary>
        /// <param name="mode">modo de abastecimento</param>
        /// <returns>Char modo cartão</returns>
        public string GetModeCard(enum_Automacao_SmModoListaNegra mode)
        {
            switch (mode)
            {
                case enum_Automacao_SmModoListaNegra.Cartoes:
                    return "C";

                case enum_Automacao_SmModoListaNegra.Bomba:
                    return "B";

                case enum_Automacao_SmModoListaNegra.SistemaAmbos:
                    return "L";

                default:
                    return string.Empty;
            }
        }
        #endregion

        #region Funções Privadas
        string RetornaStatusBicos(string resposta)
        {
            string strBicos = string.Empty;

            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                string strResp = resposta.Replace("(", string.Empty).Replace(")", string.Empty);

                while (!string.IsNullOrEmpty(strResp))
                {
                    strBicos += strResp.Substring(0, 2);
                    strResp = strResp.Remove(0, 8);
                }

                return strBicos;
            }

            return string.Empty;
        }
        #endregion
    }
}
