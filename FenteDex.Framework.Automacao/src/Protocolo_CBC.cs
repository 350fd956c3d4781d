using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Automacao;

public class Protocolo_CBC : IProtocolo
{
    #region IProtocolo
    #region Atributos privados
    private CommonsBase _Commons;
    private bool _IsContainIdentificator;
    // Versão principal do protocolo
    private int Const_VersionMajor = 5;
    // Versão interna do protocolo
    private int Const_VersionMinor = 4;
    private string _InformacaoEquipamento;
    private bool _IsLeituraEstendida;
    private enum_Automacao_SmModelo _TypeManager;
    #endregion

    #region Atributos publicos
    /// <summary>
    /// Informacao obtida sobre o equipamento
    /// </summary>
    public string InformacaoEquipamento
    {
        get { return _InformacaoEquipamento; }
    }

    public bool IsLeituraEstendida
    {
        get { return _IsLeituraEstendida; }
        set { _IsLeituraEstendida = value; }
    }

    /// <summary>
    /// Caractere de erro
    /// </summary>
    public string CaracterErro
    {
        get { return "F"; }
    }

    public string Delimitador
    {
        get { return "({0})"; }
    }

    /// <summary>
    /// Caractere nulo, vazio ou desconhecido
    /// </summary>
    public char NuloOuVazioChar
    {
        get { return '0'; }
    }

    public bool IsBroked
    {
        get { return this._Commons.IsBroked; }
    }

    public enum_Automacao_SmModelo ModeloAutomacao
    {
        get { return this._Commons.TypeAutomation; }
    }

    /// <summary>
    /// Comando de teste de conexão 
    /// </summary>
    public ComandoTeste TestConnection
    {
        get
        {
            return new ComandoTeste()
            {
                Timeout = 500,
                Cmd = "&V",
                Retorno = "(BBLLLLLL)"
            };
        }
    }

    public Comando StatusAutomacao
    {
        get
        {
            return new Comando()
            {
                Timeout = 1000,
                Cmd = "&T99N3A",
                Retorno = string.Empty
            };
        }
    }

    /// <summary>
    /// Comando para verificar o status do sistema
    /// </summary>
    public Comando StatusPista
    {
        get
        {
            return new Comando()
            {
                Timeout = 500,
                Cmd = "&V",
                Retorno = "(BBLLLLLL)"
            };
        }
    }


    public ComandoAbs LerAbastecimentos
    {
        get
        {
            return new ComandoAbs()
            {
                //0 1 2 3 4 5 6 7 8 9 10 11 12 13 14
                //  A T T T T T T L L L L L L P P P P  V V C C C  C B B  D D  H H  M M  N N  R  R  R R E  E  E  E  E  E  E  E  E  E S S I I I I I I I I I I I I I I I I M M M M P  P K K
                Cmd = (_IsContainIdentificator ? "&AKK" : "&A"),
                Timeout = 1000,
                Retorno = (_IsContainIdentificator
                                ? "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)"
                                : "(TTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSKK)"),
                Indice_TotalDinheiro = "TTTTTT",
                Indice_TotalLitros = "LLLLLL",
                Indice_PrecoUnitario = "PPPP",
                Indice_CodigoVirgula = "VV",
                Indice_Tempo = "CCCC",
                Indice_Bico = "BB",
                Indice_Dia = "DD",
                Indice_Hora = "HH",
                Indice_Minuto = "MM",
                Indice_Mes = "NN",
                Indice_Ano = string.Empty,
                Indice_Registro = "RRRR",
                Indice_Encerrante = "EEEEEEEEEE",
                Indice_IDIdentFID1 = (_IsContainIdentificator ? "IIIIIIIIIIIIIIII" : string.Empty),
                Indice_IDIdentFID2 = (_IsContainIdentificator ? "iiiiiiiiiiiiiiii" : string.Empty),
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
                //0 1 2 3 4 5 6 7 8 9 10 11 12 13 14
                //  A T T T T T T L L L L L L P P P P  V V C C C  C B B  D D  H H  M M  N N  R  R  R R E  E  E  E  E  E  E  E  E  E S S I I I I I I I I I I I I I I I I M M M M P  P K K
                Cmd = (_IsContainIdentificator ? "&AKK" : "&A"),
                Timeout = 1000,
                Retorno = (_IsContainIdentificator
                                ? "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)"
                                : "(TTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSKK)"),
                Indice_TotalDinheiro = "TTTTTT",
                Indice_TotalLitros = "LLLLLL",
                Indice_PrecoUnitario = "PPPP",
                Indice_CodigoVirgula = "VV",
                Indice_Tempo = "CCCC",
                Indice_Bico = "BB",
                Indice_Dia = "DD",
                Indice_Hora = "HH",
                Indice_Minuto = "MM",
                Indice_Mes = "NN",
                Indice_Ano = string.Empty,
                Indice_Registro = "RRRR",
                Indice_Encerrante = "EEEEEEEEEE",
                Indice_IDIdentFID1 = (_IsContainIdentificator ? "IIIIIIIIIIIIIIII" : string.Empty),
                Indice_IDIdentFID2 = (_IsContainIdentificator ? "iiiiiiiiiiiiiiii" : string.Empty),
                IsLeituraEstendida = true
            };
        }
    }

    /// <summary>
    /// Comando para obter Totais e Encerrantes
    /// </summary>
    public ComandoLeituraTotais LerEncerrante
    {
        get
        {
            return new ComandoLeituraTotais()
            {
                // Totalizador 4 dígitos do tipo para parcial de um determinado bico.        
                Cmd = "&T{0:00}LKK",
                Timeout = 2000,
                Retorno = "(TMBBeeeeeeeeKK)",
                Indice_Bico = "BB",
                Indice_Modo = "M",
                Indice_Dados = "eeeeeeee"
            };

            /* [COMANDO]&Tx41 - [&] caracter comando           
            32 33 34 35 36 37 38 39 40 41 42 43 44 45 46 47 48 49 -- 2 4 6 8 10 12 14 16 18 20 22 24 26 28 30 32 34 36
             &  T  MM  LLLLLLLL  KK - TIPO N
             &  T  MM  eeeeeeee  KK - TIPO L

            [RESPOSTA]   -   (T M BB eeeeeeee KK)
            11 12 13 14 15 16 17 18 19 20 21 22 23
            (  T  M  BB eeeeeeee KK  )
            */
        }
    }

    /// <summary>
    /// Comando para obter Preço Por litro
    /// </summary>
    public ComandoLeituraTotais LerPrecoPorLitro
    {
        get
        {
            return new ComandoLeituraTotais()
            {
                // Preço Por Litro 4 dígitos do tipo para parcial de um determinado bico.        
                Cmd = "&T{0:00}UKK",
                Timeout = 2000,
                Retorno = "(TMBBAAAAVVVVKK)",
                Indice_Bico = "BB",
                Indice_Modo = "M",
                Indice_Dados = "VVVV"
            };
        }
    }

    /// <summary>
    /// Comando para remover o Abastecimento que esta pendente
    /// </summary>
    public Comando RemoveAbastecimento
    {
        get
        {
            return new Comando()
            {
                Timeout = 500,
                Cmd = "&I",
                Retorno = string.Empty,
            };

            /* [COMANDO]&I - [&] caracter comando           
                12 13 -- 2 4 6 8 10 12 14 16 18 20 22 24 26 28 30 32 34 36
                &  I
          
                [RESPOSTA]    // Não há resposta por seu virtual.          
            */
        }
    }

    /// <summary>
    /// Comando para Alterar Preço Por Litro
    /// </summary>
    public Comando AlteraPrecoPorLitro
    {
        get
        {
            return new Comando()
            {
                Timeout = 1500,
                Cmd = "&U{0:00}00{1}KK",
                Retorno = "(UBB)"
            };
        }
    }

    /// <summary>
    /// Comando para Alterar Preço Por Litro
    /// </summary>
    public Comando AlteraPrecoPorLitroPorNivel
    {
        get
        {
            return new Comando()
            {
                Timeout = 1500,
                Cmd = "&U{0:00}{1}0{2}KK",
                Retorno = "(UBB)"
            };
        }
    }

    /// <summary>
    /// Comando para Definir Hora 
    /// </summary>
    public Comando DefinirHora
    {
        get
        {
            return new Comando()
            {
                Timeout = 500,
                Cmd = "&H{0}{1}{2}",
                Retorno = "(&H)"
            };
        }
    }

    /// <summary>
    /// Comando para Definir o Modo de Trabalho
    /// </summary>
    public Comando DefinirModo
    {
        get
        {
            return new Comando()
            {
                Timeout = 1000,
                Cmd = "&M{0}{1}KK",
                Retorno = "(MBB)"
            };
        }
    }

    /// <summary>
    /// Comando para Definir Preset
    /// </summary>
    public Comando DefinirPreset
    {
        get
        {
            return new Comando()
            {
                Timeout = 500,
                Cmd = "&P{0}{1}KK",
                Retorno = "(PBB)"
            };
        }
    }

    public Comando IdentiFidAdd
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "?F27G{0}0000000000000000KK" : string.Empty),
                Retorno = (_IsContainIdentificator ? "(FGNNNNNNMMMMMMTTTTTTTTTTTTTTTTAAAAaaaaBBBBbbbbCCKK)" : string.Empty)
            };
        }
    }

    public Comando IdentiFidDel
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "?FFFA{1}00{0}00000000KK" : string.Empty),
                Retorno = (_IsContainIdentificator ? "(FAXXXXXXSSSSSSCCCCCCCCCCCCCCCCIIIIIIIIFFFFFFFFXXKK)" : string.Empty)
            };
        }
    }

    public Comando IdentiFidLimpa
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 2000 : 100),
                Cmd = (_IsContainIdentificator ? "?F00L0000000000000000000000010000000032" : string.Empty),
                Retorno = string.Empty
            };
        }
    }

    public Comando IdentiFidCheck
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "?LF{0}KK" : string.Empty),
                Retorno = string.Empty
            };
        }
    }

    public Comando IdentiFidListaNegraLimpa
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "&M99C48" : string.Empty),
                Retorno = (_IsContainIdentificator ? "(M99)" : string.Empty)
            };
        }
    }

    public Comando IdentiFidListaNegra
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "&M99{0}{1}KK" : string.Empty),
                Retorno = (_IsContainIdentificator ? "(M99)" : string.Empty)
            };
        }
    }

    public Comando IdentiFidLerProximo
    {
        get
        {
            return new Comando()
            {
                Timeout = (_IsContainIdentificator ? 500 : 100),
                Cmd = (_IsContainIdentificator ? "?I88" : string.Empty),
                Retorno = (_IsContainIdentificator ? "()" : string.Empty)
            };
        }
    }

    public ComandoAbs IdentiFidLer
    {
        get
        {
            return new ComandoAbs()
            {
                Timeout = (_IsContainIdentificator ? 1000 : 100),
                Cmd = (_IsContainIdentificator ? "?AKK" : string.Empty),
                Retorno = (_IsContainIdentificator ? "(ACCCCCCCCCCCCCCCCSSDDHHMMNNRRRRSSKK)" : string.Empty),
                Indice_IDIdentFID1 = (_IsContainIdentificator ? "CCCCCCCCCCCCCCCC" : string.Empty),
                Indice_Bico = (_IsContainIdentificator ? "SS" : string.Empty)
            };
        }
    }

    public Comando IdentiFidFindPosition
    {
        get
        {
            return new Comando()
            {
                Timeout = 100,
                Cmd = string.Empty,
                Retorno = string.Empty
            };
        }
    }

    /// <summary>
    /// Comando para leitura das posicoes dos bicos
    /// </summary>
    public Comando StatusBicos
    {
        get
        {
            return new Comando()
            {
                Timeout = 500,
                Cmd = "&S",
                Retorno = "(SXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXFFDDCVVVVMMMMPTT)"
            };
        }
    }
    #endregion
    #endregion

    #region Construtor

    public Protocolo_CBC(enum_Automacao_SmModelo idAutomation, int Port, string EthernetHostAdress = "")
    {
        // Only CBC_BRIDGE_ID enables the identification-card commands and the longer fuelling
        // reply layout.
        this._IsContainIdentificator = idAutomation == enum_Automacao_SmModelo.CBC_IdentFID;
        this._TypeManager = idAutomation;
        // An empty host address selects the serial link; any other address selects Ethernet on the
        // given port.
        _Commons = new CommonsBase(string.IsNullOrEmpty(EthernetHostAdress) ? enum_Automacao_Comunicacao.SERIAL : enum_Automacao_Comunicacao.ETHERNET,
                                   this._TypeManager,
                                   Port,
                                   EthernetHostAdress);
    }
    #endregion

    #region Métodos Publicos IPROTOCOLO
    /// <summary>
    /// Método responsavel por validar o retorno cruu
    /// </summary>
    /// <param name="resposta"></param>
    /// <param name="RxRetorno"></param>
    public void TrataRetorno(string resposta, string RxRetorno)
    {
        // Device errors come back as a 4-character reply "(?x)"; the code is the "?" and the letter after "(".
        // Any other reply passes through without checks.
        if (resposta.Length == 4)
        {
            string resultado = resposta.Substring(1, 2);
            if (resultado.StartsWith("?"))
            {
                switch (resultado)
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

    public void TrataVirgulaAbs(ref Dados_Abastecimento valor)
    {
        // Obter a posição da virgula baseado no código
        int totalLitros = 0, totalDinheiro = 0;

        // The first character of CodigoVirgula gives the number of decimals in the unit price.
        // Example: "3" turns "1234" into "1,234".
        valor.PU = valor.PU.Insert(valor.PU.Length - int.Parse(valor.CodigoVirgula.Substring(0, 1)), ",");

        // The second character selects the decimals for litres and money. An unlisted code leaves
        // both positions at 0, so the comma goes in front.
        switch (valor.CodigoVirgula.Substring(1, 1))
        {
            case "A":
                totalLitros = valor.TotalLitros.Length - 2;
                totalDinheiro = valor.TotalDinheiro.Length - 2;
                break;
            case "E":
                totalLitros = valor.TotalLitros.Length - 3;
                totalDinheiro = valor.TotalDinheiro.Length - 2;
                break;
            case "F":
                totalLitros = valor.TotalLitros.Length - 3;
                totalDinheiro = valor.TotalDinheiro.Length - 3;
                break;
            case "5":
                totalLitros = valor.TotalLitros.Length - 1;
                totalDinheiro = valor.TotalDinheiro.Length - 1;
                break;
            case "B":
                totalLitros = valor.TotalLitros.Length - 2;
                totalDinheiro = valor.TotalDinheiro.Length - 3;
                break;
        }

        valor.TotalLitros = valor.TotalLitros.Insert(totalLitros, ",");
        valor.TotalDinheiro = valor.TotalDinheiro.Insert(totalDinheiro, ",");
        // The totalizer always gets two decimals.
        valor.Encerrante = valor.Encerrante.Insert(valor.Encerrante.Length - 2, ",");
    }

    public bool TestCommunication()
    {
        // The test command is wrapped in the "(...)" delimiter. A missing connection counts as a
        // failed test.
        return _Commons?.SendCommandTest(string.Format(Delimitador, TestConnection.Cmd), TestConnection.Timeout) ?? false;
    }

    public string SendCommand(string command, int timeout, string commandAditional = "")
    {
        return _Commons?.SendCommand(string.Format(Delimitador, command), timeout, commandAditional);
    }

    #region Auxiliares

    public string AddCheckSumToSend(string str)
    {
        return str.AddCheckSumToSend();
    }

    public bool ValidaRetorno(string resposta, string retornoCmd)
    {
        resposta = resposta.Trim();
        // "(0)" and replies holding more than one frame return false instead of throwing, so the
        // caller can retry.
        if (resposta.IndexOf("(0)") >= 0)
            return false;
        if (resposta.IndexOf("(") != resposta.LastIndexOf("("))
            return false;
        if (resposta.IndexOf(")") != resposta.LastIndexOf(")"))
            return false;;
        // The reply must match the template length exactly, since the checksum position is taken
        // from the "KK" offset in the template.
        if (!resposta.Length.Equals(retornoCmd.Length))
            throw new ExcecaoAutomacao(string.Format("Resposta da automação com tamanho inválido:\n{0}", resposta));
        // The checksum covers everything between "(" and the two checksum characters, and is
        // compared with the characters at the template's "KK" offset.
        if (!resposta.Substring(1, resposta.Length - 4).GetCheckSum().Equals(resposta.Substring(retornoCmd.IndexOf("KK"), 2)))
            throw new ExcecaoAutomacao(string.Format("Resposta da automação com checksum inválido:\n{0}", resposta));

        return true;
    }
    #endregion

    public string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false)
    {
        StringBuilder sb = new StringBuilder();
        // Para caso algum evento tenha retornado dois (), tratar o primeiro
        if (resposta.IndexOf("(") != resposta.LastIndexOf("("))
            resposta = resposta.Substring(0, resposta.IndexOf(")") + 1);
        else if (resposta.IndexOf(")") != resposta.LastIndexOf(")"))
            resposta = resposta.Substring(0, resposta.IndexOf(")") + 1);

        if (resposta.IndexOf("(0)") >= 0)
            return string.Empty;
        if (string.IsNullOrEmpty(resposta))
            throw new InvalidOperationException("Retorno vazio!!!");
        if (!resposta.Equals("()") && resposta.Length > 1)
        {
            // Remove parenteses
            resposta = resposta.Replace("(", string.Empty).Replace(")", string.Empty);
            // Each record is 8 characters, of which the first 2 are the nozzle id. Output looks
            // like "'04','05'," with a trailing comma. A tail shorter than 8 characters throws.
            while (!string.IsNullOrEmpty(resposta))
            {
                sb.Append(string.Format("'{0}',", resposta.Substring(0, 2)));
                resposta = resposta.Remove(0, 8);
            }
        }
        return sb.ToString();
    }

    public string RetornaBicosSensor(string resposta)
    {
        return resposta;
    }

    public string RetornaStringStatus(string resposta)
    {
        StringBuilder sb = new StringBuilder();

        string bicos = RetornaStatusBicos(resposta);

        if (!string.IsNullOrEmpty(bicos))
        {
            for (int i = 0; i < bicos.Length; i++)
            {
                // Each status character is reported as "F" if it is an error, otherwise as "D".
                sb.Append(bicos.Substring(i, 1).Contains(CaracterErro) ? CaracterErro : "D");
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Metodo responsavel por indicar se o abastecimento esta sendo feito em Modo Estendido
    /// </summary>
    /// <param name="IsLeituraEstendida"></param>
    public string GeraLeituraSimples(bool IsLeituraEstendida, string resposta)
    {
        return string.Empty;
    }

    /// <summary>
    /// Método para retornar todos Canais válidos
    /// </summary>
    /// <returns>Matriz de string</returns>
    public string[] GetCanais()
    {
        // Each row lists four codes for one position; the codes differ by steps of 0x40.
        return new string[]
        {
        "04,44,84,C4","05,45,85,C5","06,46,86,C6","07,47,87,C7",
        "08,48,88,C8","09,49,89,C9","0A,4A,8A,CA","0B,4B,8B,CB",
        "0C,4C,8C,CC","0D,4D,8D,CD","0E,4E,8E,CE","0F,4F,8F,CF",
        "10,50,90,D0","11,51,91,D1","12,52,92,D2","13,53,93,D3",
        "14,54,94,D4","15,55,95,D5","16,56,96,D6","17,57,97,D7",
        "18,58,98,D8","19,59,99,D9","1A,5A,9A,DA","1B,5B,9B,DB",
        "1C,5C,9C,DC","1D,5D,9D,DD","1E,5E,9E,DE","1F,5F,9F,DF",
        "20,60,A0,E0","21,61,A1,E1","22,62,A2,E2","23,63,A3,E3"
        };
    }

    public string GetMode(enum_Automacao_SmModoOperacao mode)
    {
        switch (mode)
        {
            case enum_Automacao_SmModoOperacao.NORMAL:
                return "A";
            case enum_Automacao_SmModoOperacao.PRESET:
                return "B";
            case enum_Automacao_SmModoOperacao.LIBERADO:
                return "L";
            case enum_Automacao_SmModoOperacao.STOP:
                return "S";
            default:
                return string.Empty;
        }
    }

    public string GetModeCard(enum_Automacao_SmModoListaNegra mode)
    {
        switch (mode)
        {
            case enum_Automacao_SmModoListaNegra.CARTAO:
                return "C";
            case enum_Automacao_SmModoListaNegra.BICO:
                return "B";
            case enum_Automacao_SmModoListaNegra.LIVRE:
                return "L";
            default:
                return string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Retorno da posicao dos bicos
    /// </summary>
    /// <param name="resposta">Resposta recebida do equipamento</param>
    private string RetornaStatusBicos(string resposta)
    {
        if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            return resposta.Substring(2, 32);
        else
            return string.Empty;
    }
}
