/*
 * Implements the IProtocolo contract for a pump automation controller that exchanges parenthesised
 * text frames. Each command property builds a fresh template holding the command text, a timeout
 * and a reply pattern. SendCommand and TestCommunication wrap the command in Delimitador and pass
 * it to the CommonsBase instance that the constructor creates. Callers then check replies with
 * ValidaRetorno and TrataRetorno. Helpers split multi-nozzle replies into 8-character blocks and
 * insert decimal commas into fuelling record fields.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace FenteDex.SuperManager.Automacao
{
    public class Protocolo_Fusion : IProtocolo
    {
        /// <summary>
        /// The only transport object. It is assigned once in the constructor, and IsBroked,
        /// ModeloAutomacao and every send go through it.
        /// </summary>
        private CommonsBase _Commons;
        /// <summary>
        /// True only when the constructor receives FUSION_IdentiFID.
        /// </summary>
        private bool _IsContainIdentificator;
        private string _InformacaoEquipamento;
        private bool _IsLeituraEstendida;
        private enum_Automacao_SmModelo _TypeManager;

        public string InformacaoEquipamento => _InformacaoEquipamento;

        public bool IsLeituraEstendida { get => _IsLeituraEstendida; set => _IsLeituraEstendida = value; }

        /// <summary>
        /// Empty, so the comparison in RetornaStringStatus never matches a one-character piece.
        /// </summary>
        public string CaracterErro => string.Empty;

        /// <summary>
        /// Format string used for every outgoing command, so "&amp;V" is sent as "(&amp;V)".
        /// </summary>
        public string Delimitador => "({0})";

        public char NuloOuVazioChar => '0';

        public bool IsBroked => _Commons.IsBroked;

        public enum_Automacao_SmModelo ModeloAutomacao => _Commons.TypeAutomation;

        /// <summary>
        /// Same text and reply pattern as StatusPista. The 10-character pattern is the length that
        /// ValidaRetorno requires.
        /// </summary>
        public ComandoTeste TestConnection => new ComandoTeste { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" };

        /// <summary>
        /// No command text, with a timeout of 1.
        /// </summary>
        public Comando StatusAutomacao => new Comando { Cmd = string.Empty, Timeout = 1, Retorno = string.Empty };

        public Comando StatusPista => new Comando { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" };

        /// <summary>
        /// The reply pattern is 75 characters long, counting both parentheses, and ValidaRetorno
        /// demands exactly that length. Each Indice_ value except Indice_IDIdentFID2 is a run of
        /// letters found in this pattern.
        /// </summary>
        public ComandoAbs LerAbastecimentos => new ComandoAbs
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

        /// <summary>
        /// Same command, timeout and pattern as LerAbastecimentos. It differs only in
        /// IsLeituraEstendida being true.
        /// </summary>
        public ComandoAbs LerAbastecimentosEstendido => new ComandoAbs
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

        /// <summary>
        /// {0:00} pads the nozzle number to two digits, so nozzle 3 gives "&amp;T03LKK". The reply
        /// pattern is 16 characters.
        /// </summary>
        public ComandoLeituraTotais LerEncerrante => new ComandoLeituraTotais
        {
            Cmd = "&T{0:00}LKK",
            Timeout = 2000,
            Retorno = "(TMBBeeeeeeeeKK)",
            Indice_Bico = "BB",
            Indice_Modo = "M",
            Indice_Dados = "eeeeeeee"
        };

        /// <summary>
        /// Same shape as LerEncerrante with U in place of L. The 8 data characters are covered by
        /// AAAAVVVV.
        /// </summary>
        public ComandoLeituraTotais LerPrecoPorLitro => new ComandoLeituraTotais
        {
            Cmd = "&T{0:00}UKK",
            Timeout = 2000,
            Retorno = "(TMBBAAAAVVVVKK)",
            Indice_Bico = "BB",
            Indice_Modo = "M",
            Indice_Dados = "AAAAVVVV"
        };

        public Comando RemoveAbastecimento => new Comando { Cmd = "&I", Timeout = 500, Retorno = string.Empty };

        /// <summary>
        /// The nozzle is padded to two digits and followed by a literal "00" and then the value, so
        /// (5, "1234") gives "&amp;U05001234KK".
        /// </summary>
        public Comando AlteraPrecoPorLitro => new Comando { Cmd = "&U{0:00}00{1}KK", Timeout = 1000, Retorno = "(UBB)" };

        public Comando DefinirHora => new Comando { Cmd = "&H{0}{1}{2}", Timeout = 500, Retorno = "(&H)" };

        public Comando DefinirModo => new Comando { Cmd = "&M{0}{1}KK", Timeout = 1000, Retorno = "(MBB)" };

        public Comando DefinirPreset => new Comando { Cmd = "&P{0}{1}KK", Timeout = 500, Retorno = "(PBB)" };

        /// <summary>
        /// The IdentiFid templates here have no command text and a timeout of 100.
        /// </summary>
        public Comando IdentiFidAdd => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidDel => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidLimpa => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidCheck => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidListaNegraLimpa => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidListaNegra => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public Comando IdentiFidLerProximo => new Comando { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };

        public ComandoAbs IdentiFidLer => new ComandoAbs { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty, Indice_IDIdentFID1 = string.Empty };

        public Comando IdentiFidFindPosition => new Comando { Cmd = string.Empty, Timeout = 1, Retorno = string.Empty };

        public Comando StatusBicos => new Comando { Cmd = "&S", Timeout = 500, Retorno = "(SXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXFFDDCVVVVMMMMPTT)" };

        /// <summary>
        /// A null or empty host selects the zero member of enum_Automacao_Comunicacao, and any
        /// other host selects the value 1. Port and host are passed through unchanged.
        /// </summary>
        public Protocolo_Fusion(enum_Automacao_SmModelo idAutomation, int Port, string EthernetHostAdress = "")
        {
            _IsContainIdentificator = idAutomation == enum_Automacao_SmModelo.FUSION_IdentiFID;
            _TypeManager = idAutomation;
            _Commons = new CommonsBase(string.IsNullOrEmpty(EthernetHostAdress) ? default(enum_Automacao_Comunicacao) : (enum_Automacao_Comunicacao)1, _TypeManager, Port, EthernetHostAdress);
        }

        /// <summary>
        /// Only replies of exactly 4 characters are examined. Characters at indexes 2 and 3 form
        /// the code, and a code starting with "?" always throws. For example, a 4-character reply
        /// ending in "?m" raises "Modo inválido!". Replies of other lengths, and 4-character
        /// replies without "?", return silently.
        /// </summary>
        public void TrataRetorno(string resposta, string RxRetorno)
        {
            if (resposta.Length == 4)
            {
                var codigo = resposta.Substring(2, 2);
                if (codigo.StartsWith("?"))
                {
                    switch (codigo)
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
                            throw new ExcecaoAutomacao($"Erro desconhecido! ({resposta})");
                    }
                }
            }
        }

        /// <summary>
        /// Edits the record through ref, and each call adds another comma, so a record must pass
        /// through only once. The first CodigoVirgula character is the number of decimals of PU and
        /// must be a digit or int.Parse throws. The second character sets litre and money decimals:
        /// A gives 2/2, E 3/2, F 3/3, 5 1/1 and B 2/3. Any other character leaves both positions at
        /// 0, putting the comma at the front.
        /// </summary>
        public void TrataVirgulaAbs(ref Dados_Abastecimento valor)
        {
            var posicaoLitros = 0;
            var posicaoDinheiro = 0;

            // For example, PU "1234" with code "3A" becomes "1,234".
            valor.PU = valor.PU.Insert(valor.PU.Length - int.Parse(valor.CodigoVirgula.Substring(0, 1)), ",");
            switch (valor.CodigoVirgula.Substring(1, 1))
            {
                case "A":
                    posicaoLitros = valor.TotalLitros.Length - 2;
                    posicaoDinheiro = valor.TotalDinheiro.Length - 2;
                    break;

                case "E":
                    posicaoLitros = valor.TotalLitros.Length - 3;
                    posicaoDinheiro = valor.TotalDinheiro.Length - 2;
                    break;

                case "F":
                    posicaoLitros = valor.TotalLitros.Length - 3;
                    posicaoDinheiro = valor.TotalDinheiro.Length - 3;
                    break;

                case "5":
                    posicaoLitros = valor.TotalLitros.Length - 1;
                    posicaoDinheiro = valor.TotalDinheiro.Length - 1;
                    break;

                case "B":
                    posicaoLitros = valor.TotalLitros.Length - 2;
                    posicaoDinheiro = valor.TotalDinheiro.Length - 3;
                    break;
            }
            // With code "A", TotalLitros "001500" becomes "0015,00".
            valor.TotalLitros = valor.TotalLitros.Insert(posicaoLitros, ",");
            valor.TotalDinheiro = valor.TotalDinheiro.Insert(posicaoDinheiro, ",");
            // Encerrante always gets two decimals regardless of CodigoVirgula.
            valor.Encerrante = valor.Encerrante.Insert(valor.Encerrante.Length - 2, ",");
        }

        /// <summary>
        /// Returns false when _Commons is null. Otherwise it sends "(&amp;V)" with TestConnection's
        /// timeout.
        /// </summary>
        public bool TestCommunication(EventLog LogInfo)
        {
            return _Commons?.SendCommandTest(LogInfo, string.Format(Delimitador, TestConnection.Cmd), TestConnection.Timeout) ?? false;
        }

        /// <summary>
        /// Returns null when _Commons is null. commandAditional is forwarded untouched.
        /// </summary>
        public string SendCommand(EventLog LogInfo, string command, int timeout, string commandAditional = "")
        {
            return _Commons?.SendCommand(LogInfo, string.Format(Delimitador, command), timeout, commandAditional);
        }

        public string AddCheckSumToSend(string str)
        {
            return Strings.AddCheckSumToSend(str);
        }

        /// <summary>
        /// "(0)" after trimming counts as "no data" and yields false. Any other reply must match
        /// the template's length exactly or an exception is thrown, and its content is not checked.
        /// </summary>
        public bool ValidaRetorno(string resposta, string retornoCmd)
        {
            resposta = resposta.Trim();
            if (resposta.Equals("(0)"))
            {
                return false;
            }
            if (!resposta.Length.Equals(retornoCmd.Length))
            {
                throw new ExcecaoAutomacao($"Resposta da automação com tamanho inválido:\n{resposta}");
            }
            return true;
        }

        /// <summary>
        /// Strips every parenthesis and consumes 8-character blocks, quoting the first two
        /// characters of each. For example, "(0112345602654321)" gives "'01','02',", with a
        /// trailing comma. A leftover shorter than 8 characters makes Remove throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false)
        {
            var bicos = new StringBuilder();
            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                var dados = resposta.Replace("(", string.Empty).Replace(")", string.Empty);
                while (!string.IsNullOrEmpty(dados))
                {
                    bicos.Append($"'{dados.Substring(0, 2)}',");
                    dados = dados.Remove(0, 8);
                }
            }
            return bicos.ToString();
        }

        /// <summary>
        /// Returns the reply unchanged.
        /// </summary>
        public string RetornaBicosSensor(string resposta)
        {
            return resposta;
        }

        /// <summary>
        /// Builds one output character per character of the nozzle codes from RetornaStatusBicos.
        /// </summary>
        public string RetornaStringStatus(string resposta)
        {
            var status = new StringBuilder();
            var bicos = RetornaStatusBicos(resposta);
            if (!string.IsNullOrEmpty(bicos))
            {
                for (var i = 0; i < bicos.Length; i++)
                {
                    // Because CaracterErro is empty, every position yields "D", so codes "0102"
                    // give "DDDD".
                    status.Append(bicos.Substring(i, 1).Equals(CaracterErro) ? CaracterErro : "D");
                }
            }
            return status.ToString();
        }

        /// <summary>
        /// Always empty for this protocol.
        /// </summary>
        public string GeraLeituraSimples(bool IsLeituraEstendida, string resposta)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a new 32-entry array on each call. Each entry holds four hex values that step by
        /// 0x40 from a base, and the bases run from 04 to 23.
        /// </summary>
        public string[] GetCanais()
        {
            return new string[]
            {
                "04,44,84,C4", "05,45,85,C5", "06,46,86,C6", "07,47,87,C7",
                "08,48,88,C8", "09,49,89,C9", "0A,4A,8A,CA", "0B,4B,8B,CB",
                "0C,4C,8C,CC", "0D,4D,8D,CD", "0E,4E,8E,CE", "0F,4F,8F,CF",
                "10,50,90,D0", "11,51,91,D1", "12,52,92,D2", "13,53,93,D3",
                "14,54,94,D4", "15,55,95,D5", "16,56,96,D6", "17,57,97,D7",
                "18,58,98,D8", "19,59,99,D9", "1A,5A,9A,DA", "1B,5B,9B,DB",
                "1C,5C,9C,DC", "1D,5D,9D,DD", "1E,5E,9E,DE", "1F,5F,9F,DF",
                "20,60,A0,E0", "21,61,A1,E1", "22,62,A2,E2", "23,63,A3,E3"
            };
        }

        /// <summary>
        /// Maps four operating modes to single letters. Any other mode returns an empty string.
        /// </summary>
        public string GetMode(enum_Automacao_SmModoOperacao mode)
        {
            switch (mode)
            {
                case enum_Automacao_SmModoOperacao.AutorizaBomba:
                    return "A";

                case enum_Automacao_SmModoOperacao.BloquearBomba:
                    return "B";

                case enum_Automacao_SmModoOperacao.LiberarBomba:
                    return "L";

                case enum_Automacao_SmModoOperacao.PararAbastecimento:
                    return "S";
            }
            return string.Empty;
        }

        /// <summary>
        /// Unmapped modes return an empty string.
        /// </summary>
        public string GetModeCard(enum_Automacao_SmModoListaNegra mode)
        {
            switch (mode)
            {
                case enum_Automacao_SmModoListaNegra.ApagaTudo:
                    return "C";

                case enum_Automacao_SmModoListaNegra.PoeCartao:
                    return "B";

                case enum_Automacao_SmModoListaNegra.RemoveCartao:
                    return "L";
            }
            return string.Empty;
        }

        /// <summary>
        /// Walks the same 8-character blocks as RetornaBicosEmAbastecimento but concatenates the
        /// codes unquoted, so "(0112345602654321)" gives "0102". Empty, "()" and "(0)" replies give
        /// an empty string.
        /// </summary>
        private string RetornaStatusBicos(string resposta)
        {
            var bicos = string.Empty;
            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                var dados = resposta.Replace("(", string.Empty).Replace(")", string.Empty);
                while (!string.IsNullOrEmpty(dados))
                {
                    bicos += dados.Substring(0, 2);
                    dados = dados.Remove(0, 8);
                }
                return bicos;
            }
            return string.Empty;
        }
    }
}
