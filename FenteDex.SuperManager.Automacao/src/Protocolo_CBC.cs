/*
 * Implements IProtocolo for CBC fuel-pump automations, with a variant for the CBC_IdentFID model.
 * Each command property returns a new object holding the command text, a timeout in milliseconds
 * and a reply mask whose length and letter runs describe the expected answer. The IdentFID-only
 * commands become an empty command with a 100 ms timeout when the model is plain CBC. The
 * constructor opens the transport through CommonsBase, and SendCommand and TestCommunication wrap
 * each command in parentheses before handing it over. Replies are checked by ValidaRetorno (shape,
 * length against the mask, checksum) and TrataRetorno (error codes), and the Retorna* and
 * TrataVirgulaAbs helpers turn valid replies into nozzle lists, status letters and decimal
 * strings.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace FenteDex.SuperManager.Automacao
{
    public class Protocolo_CBC : IProtocolo
    {
        #region PROPRIEDADES
        /// <summary>
        /// Transport shared by every send. It is built once in the constructor, and IsBroked and
        /// ModeloAutomacao read straight from it.
        /// </summary>
        private CommonsBase _Commons;
        /// <summary>
        /// True only for CBC_IdentFID. It switches the LerAbastecimentos command and mask to their
        /// identifier-bearing form and turns each IdentiFid command into a real one. For any other
        /// model those commands carry an empty text and a 100 ms timeout.
        /// </summary>
        private bool _IsContainIdentificator;
        private string _InformacaoEquipamento;
        private bool _IsLeituraEstendida;
        private enum_Automacao_SmModelo _TypeManager;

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
        /// RetornaStringStatus copies this letter for a nozzle whose status character contains it
        /// and writes "D" for every other nozzle.
        /// </summary>
        public string CaracterErro
        {
            get { return "F"; }
        }

        /// <summary>
        /// SendCommand and TestCommunication apply this format, so "&amp;V" goes out as "(&amp;V)".
        /// </summary>
        public string Delimitador
        {
            get { return "({0})"; }
        }

        public char NuloOuVazioChar
        {
            get { return '0'; }
        }

        public bool IsBroked
        {
            get { return _Commons.IsBroked; }
        }

        public enum_Automacao_SmModelo ModeloAutomacao
        {
            get { return _Commons.TypeAutomation; }
        }
        #endregion

        #region COMANDOS
        /// <summary>
        /// Has the same text, timeout and mask as StatusPista. ValidaRetorno would require a
        /// 10-character reply to match this mask.
        /// </summary>
        public ComandoTeste TestConnection
        {
            get
            {
                return new ComandoTeste() { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" };
            }
        }

        public Comando StatusAutomacao
        {
            get
            {
                return new Comando() { Cmd = "&T99N3A", Timeout = 1000, Retorno = string.Empty };
            }
        }

        public Comando StatusPista
        {
            get
            {
                return new Comando() { Cmd = "&V", Timeout = 500, Retorno = "(BBLLLLLL)" };
            }
        }

        /// <summary>
        /// For plain CBC the mask is 52 characters; the identifier form adds an extra block.
        /// ValidaRetorno needs the reply length to match the mask exactly. Indice_Ano is empty, so
        /// no year run is described, and "BB" is the nozzle run that follows the four C characters.
        /// </summary>
        public ComandoAbs LerAbastecimentos
        {
            get
            {

                return new ComandoAbs()
                {
                    Cmd = _IsContainIdentificator ? "&AKK" : "&A",
                    Timeout = 1000,
                    Retorno = _IsContainIdentificator ? "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)" : "(TTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSKK)",
                    Indice_Ano = string.Empty,
                    Indice_Bico = "BB",
                    Indice_CodigoVirgula = "VV",
                    Indice_Dia = "DD",
                    Indice_Encerrante = "EEEEEEEEEE",
                    Indice_Hora = "HH",
                    Indice_IDIdentFID1 = _IsContainIdentificator ? "IIIIIIIIIIIIIIII" : string.Empty,
                    Indice_IDIdentFID2 = _IsContainIdentificator ? "iiiiiiiiiiiiiiii" : string.Empty,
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

        /// <summary>
        /// Identical to LerAbastecimentos except that IsLeituraEstendida is true, so both send the
        /// same command and expect the same mask.
        /// </summary>
        public ComandoAbs LerAbastecimentosEstendido
        {
            get
            {

                return new ComandoAbs()
                {
                    Cmd = _IsContainIdentificator ? "&AKK" : "&A",
                    Timeout = 1000,
                    Retorno = _IsContainIdentificator ? "(ATTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSIIIIIIIIIIIIIIIIMMMMPPKK)" : "(TTTTTTLLLLLLPPPPVVCCCCBBDDHHMMNNRRRREEEEEEEEEESSKK)",
                    Indice_Ano = string.Empty,
                    Indice_Bico = "BB",
                    Indice_CodigoVirgula = "VV",
                    Indice_Dia = "DD",
                    Indice_Encerrante = "EEEEEEEEEE",
                    Indice_Hora = "HH",
                    Indice_IDIdentFID1 = _IsContainIdentificator ? "IIIIIIIIIIIIIIII" : string.Empty,
                    Indice_IDIdentFID2 = _IsContainIdentificator ? "iiiiiiiiiiiiiiii" : string.Empty,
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

        /// <summary>
        /// {0:00} pads the first argument to two digits, so 5 gives "&amp;T05LKK". The trailing KK
        /// is the checksum slot that AddCheckSumToSend fills. The run of eight "e" characters in
        /// the mask is what Indice_Dados names.
        /// </summary>
        public ComandoLeituraTotais LerEncerrante
        {
            get
            {
                return new ComandoLeituraTotais()
                {
                    Cmd = "&T{0:00}LKK",
                    Timeout = 2000,
                    Retorno = "(TMBBeeeeeeeeKK)",
                    Indice_Bico = "BB",
                    Indice_Modo = "M",
                    Indice_Dados = "eeeeeeee"
                };
            }
        }

        /// <summary>
        /// Same layout as LerEncerrante, with "U" in place of "L". Here Indice_Dados is the
        /// four-character "VVVV" run that follows "AAAA" in the mask.
        /// </summary>
        public ComandoLeituraTotais LerPrecoPorLitro
        {
            get
            {
                return new ComandoLeituraTotais()
                {
                    Cmd = "&T{0:00}UKK",
                    Timeout = 2000,
                    Retorno = "(TMBBAAAAVVVVKK)",
                    Indice_Bico = "BB",
                    Indice_Modo = "M",
                    Indice_Dados = "VVVV"
                };
            }
        }

        public Comando RemoveAbastecimento
        {
            get
            {
                return new Comando() { Cmd = "&I", Timeout = 500, Retorno = string.Empty };
            }
        }

        /// <summary>
        /// Takes two arguments: the first is padded to two digits and the second is inserted as
        /// given, followed by the KK checksum slot.
        /// </summary>
        public Comando AlteraPrecoPorLitro
        {
            get
            {
                return new Comando() { Cmd = "&U{0:00}00{1}KK", Timeout = 1500, Retorno = "(UBB)" };
            }
        }

        /// <summary>
        /// Comando de definição de hora do PC na automação
        /// </summary>
        public Comando DefinirHora
        {
            // Takes three arguments written back to back with no checksum slot, so
            // AddCheckSumToSend returns it unchanged.
            get
            {
                return new Comando() { Cmd = "&H{0}{1}{2}", Timeout = 500, Retorno = "(&H)" };
            }
        }

        /// <summary>
        /// Comando mudança de modo na automação
        /// </summary>
        public Comando DefinirModo
        {
            // The two arguments come before the KK checksum slot. GetMode maps operating modes to
            // the single letters A, B, L and S.
            get
            {
                return new Comando() { Cmd = "&M{0}{1}KK", Timeout = 1000, Retorno = "(MBB)" };
            }
        }

        public Comando DefinirPreset
        {
            get
            {
                return new Comando() { Cmd = "&P{0}{1}KK", Timeout = 500, Retorno = "(PBB)" };
            }
        }

        /// <summary>
        /// When _IsContainIdentificator is false, Cmd and Retorno are empty and the timeout drops
        /// to 100 ms. The IdentiFid properties below follow the same pattern except where noted.
        /// </summary>
        public Comando IdentiFidAdd
        {
            get
            {
                return new Comando() { Cmd = _IsContainIdentificator ? "?F27G{0}0000000000000000KK" : string.Empty, Timeout = _IsContainIdentificator ? 1000 : 100, Retorno = _IsContainIdentificator ? "(FGNNNNNNMMMMMMTTTTTTTTTTTTTTTTAAAAaaaaBBBBbbbbCCKK)" : string.Empty };
            }
        }

        public Comando IdentiFidDel
        {
            get
            {
                // The placeholders appear as {1} before {0}, so the second format argument is
                // written first.
                return new Comando() { Cmd = _IsContainIdentificator ? "?FFFA{1}00{0}00000000KK" : string.Empty, Timeout = _IsContainIdentificator ? 1000 : 100, Retorno = _IsContainIdentificator ? "(FAXXXXXXSSSSSSCCCCCCCCCCCCCCCCIIIIIIIIFFFFFFFFXXKK)" : string.Empty };
            }
        }

        public Comando IdentiFidLimpa
        {
            get
            {
                // A fixed command with no KK slot, so no checksum is inserted. Its reply mask is
                // empty even on CBC_IdentFID.
                return new Comando() { Cmd = _IsContainIdentificator ? "?F00L0000000000000000000000010000000032" : string.Empty, Timeout = _IsContainIdentificator ? 2000 : 100, Retorno = string.Empty };
            }
        }

        public Comando IdentiFidCheck
        {
            get
            {
                return new Comando() { Cmd = _IsContainIdentificator ? "?LF{0}KK" : string.Empty, Timeout = _IsContainIdentificator ? 1000 : 100, Retorno = string.Empty };
            }
        }

        public Comando IdentiFidListaNegraLimpa
        {
            get
            {
                // Fixed text with no arguments. IdentiFidListaNegra below is the form that takes
                // two arguments and a checksum slot, and both expect "(M99)".
                return new Comando() { Cmd = _IsContainIdentificator ? "&M99C48" : string.Empty, Timeout = _IsContainIdentificator ? 1000 : 100, Retorno = _IsContainIdentificator ? "(M99)" : string.Empty };
            }
        }

        public Comando IdentiFidListaNegra
        {
            get
            {
                return new Comando() { Cmd = _IsContainIdentificator ? "&M99{0}{1}KK" : string.Empty, Timeout = _IsContainIdentificator ? 1000 : 100, Retorno = _IsContainIdentificator ? "(M99)" : string.Empty };
            }
        }

        public Comando IdentiFidLerProximo
        {
            get
            {
                // On CBC_IdentFID the mask is "()", a two-character reply with no fields.
                return new Comando() { Cmd = _IsContainIdentificator ? "?I88" : string.Empty, Timeout = _IsContainIdentificator ? 500 : 100, Retorno = _IsContainIdentificator ? "()" : string.Empty };
            }
        }

        public ComandoAbs IdentiFidLer
        {
            get
            {
                // Unlike LerAbastecimentos, the nozzle index here is the "SS" run and the
                // 16-character identifier is the run of C characters. Only these two Indice_
                // values are assigned.
                return new ComandoAbs()
                {
                    Cmd = _IsContainIdentificator ? "?AKK" : string.Empty,
                    Timeout = _IsContainIdentificator ? 1000 : 100,
                    Retorno = _IsContainIdentificator ? "(ACCCCCCCCCCCCCCCCSSDDHHMMNNRRRRSSKK)" : string.Empty,
                    Indice_IDIdentFID1 = _IsContainIdentificator ? "CCCCCCCCCCCCCCCC" : string.Empty,
                    Indice_Bico = _IsContainIdentificator ? "SS" : string.Empty
                };
            }
        }

        public Comando IdentiFidFindPosition
        {
            get
            {
                // Returns an empty command with a 100 ms timeout for every model, including
                // CBC_IdentFID.
                return new Comando() { Cmd = string.Empty, Timeout = 100, Retorno = string.Empty };
            }

        }

        public Comando StatusBicos
        {
            get
            {
                // RetornaStatusBicos reads 32 characters starting at index 2, right after "(S".
                // GetCanais also lists 32 entries.
                return new Comando() { Cmd = "&S", Timeout = 500, Retorno = "(SXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXFFDDCVVVVMMMMPTT)" };
            }
        }

        #endregion

        private int Const_VersionMajor = 5;
        private int Const_VersionMinor = 4;
        /// <summary>
        /// An empty or omitted EthernetHostAdress selects COM transport on Port; any other value
        /// selects Ethernet. Only CBC_IdentFID enables the identifier commands, and plain CBC does
        /// not.
        /// </summary>
        public Protocolo_CBC(enum_Automacao_SmModelo idAutomation, int Port, string EthernetHostAdress = "")
        {
            _IsContainIdentificator = (idAutomation == enum_Automacao_SmModelo.CBC_IdentFID);
            _TypeManager = idAutomation;
            _Commons = new CommonsBase((string.IsNullOrEmpty(EthernetHostAdress) ? enum_Automacao_Comunicacao.COM : enum_Automacao_Comunicacao.ETH), _TypeManager, Port, EthernetHostAdress);
        }

        #region METODOS

        /// <summary>
        /// Entende o retorno da automação
        /// </summary>
        /// <param name="resposta">Resposta da automação</param>
        public void TrataRetorno(string resposta, string RxRetorno)
        {
            // Only 4-character replies are checked for errors: the code at index 1 is a "?" and a
            // letter, e.g. "(?b)" gives "?b". Longer or shorter replies pass without a check.
            if (resposta.Length == 4)
            {
                // A 4-character reply whose code does not start with "?", such as "(AB)", returns
                // without throwing.
                string erro = resposta.Substring(1, 2);
                if (erro.StartsWith("?"))
                {
                    switch (erro)
                    {
                        case "?t":
                            throw (new ExcecaoAutomacao("Erro de timeout da bomba!"));
                        case "?b":
                            throw (new ExcecaoAutomacao("Número de bico inexistente!"));
                        case "?m":
                            throw (new ExcecaoAutomacao("Modo inválido!"));
                        case "?r":
                            throw (new ExcecaoAutomacao("Erro de resposta da bomba!"));
                        default:
                            // Any other "?" code still throws and quotes the full reply.
                            throw (new ExcecaoAutomacao(string.Format("Erro desconhecido! ({0})", resposta)));
                    }
                }
            }
        }

        /// <summary>
        /// Inserts decimal commas in place using CodigoVirgula. Its first character is the number
        /// of decimals in PU, and its second picks the decimals for TotalLitros and TotalDinheiro.
        /// Example: with code "3E", PU "1234" becomes "1,234", TotalLitros "001234" becomes
        /// "001,234" (3 places) and TotalDinheiro "001234" becomes "0012,34" (2 places).
        /// </summary>
        public void TrataVirgulaAbs(ref Dados_Abastecimento valor)
        {
            int totalLitros = 0;
            int totalDinheiro = 0;
            // int.Parse throws if the first character of CodigoVirgula is not a digit, and Insert
            // throws if that digit exceeds the length of PU.
            valor.PU = valor.PU.Insert(valor.PU.Length - int.Parse(valor.CodigoVirgula.Substring(0, 1)), ",");

            // A second character outside A, E, F, 5 and B leaves both positions at 0, so the comma
            // lands at the very start, e.g. ",001234".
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
            // The Encerrante always gets two decimals whatever CodigoVirgula says, so "0001234567"
            // becomes "00012345,67".
            valor.Encerrante = valor.Encerrante.Insert(valor.Encerrante.Length - 2, ",");
        }

        /// <summary>
        /// Testa se a estrutura da comunicação funciona
        /// </summary>
        /// <returns>Retorna Verdadeiro quando a comunicação funciona, false caso contrário</returns>
        public bool TestCommunication(EventLog LogInfo)
        {
            // Returns false instead of throwing when _Commons is null.
            return _Commons?.SendCommandTest(LogInfo, string.Format(Delimitador, TestConnection.Cmd), TestConnection.Timeout) ?? false;
        }

        /// <summary>
        /// Envia um comando para o gerenciador e retorna a resposta da automação
        /// </summary>
        /// <param name="command">PDU string</param>
        /// <param name="timeout">Timeout de resposta para o comando</param>
        /// <returns>Resposta da automação</returns>
        public string SendCommand(EventLog LogInfo, string command, int timeout, string commandAditional = "")
        {
            // Only command is wrapped in the delimiter; commandAditional is passed on as given. A
            // null _Commons yields null.
            return _Commons?.SendCommand(LogInfo, string.Format(Delimitador, command), timeout, commandAditional);
        }

        /// <summary>
        /// Strings.AddCheckSumToSend replaces every "KK" with the checksum of the text before the
        /// first "KK". Example: for "&amp;T05LKK" the codes of &amp;, T, 0, 5 and L sum to 299, hex
        /// 12B, so it becomes "&amp;T05L2B". Text without "KK" is returned unchanged.
        /// </summary>
        public string AddCheckSumToSend(string str)
        {
            return Strings.AddCheckSumToSend(str);
        }

        /// <summary>
        /// Valida o retorno da automação, se a informação recebida corresponde ao formato esperado e se o checksum está correto
        /// </summary>
        /// <param name="resposta">Resposta da automação</param>
        /// <param name="retornoCmd">Formato de retorno esperado para o comando</param>
        /// <returns>Verdadeiro quando a informação for valida, false caso contrário</returns>
        public bool ValidaRetorno(string resposta, string retornoCmd)
        {
            resposta = resposta.Trim();
            // The checks run in order. A "(0)" anywhere, or more than one "(" or ")", returns
            // false without throwing, so only a well-formed reply reaches the length and checksum
            // checks, which throw ExcecaoAutomacao. A reply with no brackets at all passes these
            // first tests.
            if (resposta.IndexOf("(0)") >= 0)
            {
                return false;
            }
            else if (resposta.IndexOf("(").Equals(resposta.LastIndexOf("(")) == false)
            {
                return false;
            }
            else if (resposta.IndexOf(")").Equals(resposta.LastIndexOf(")")) == false)
            {
                return false;
            }

            if (!resposta.Length.Equals(retornoCmd.Length))
            {
                throw new ExcecaoAutomacao(string.Concat("Resposta da automação com tamanho inválido:\n", resposta));
            }

            // The checksum covers everything between "(" and the last three characters, and is
            // compared with the two characters found where the mask has "KK". For the 52-character
            // plain LerAbastecimentos mask, that means characters 1 to 48 against characters 49
            // and 50.
            if (!Strings.GetCheckSum(resposta.Substring(1, resposta.Length - 4)).Equals(resposta.Substring(retornoCmd.IndexOf("KK"), 2)))
            {
                throw new ExcecaoAutomacao(string.Concat("Resposta da automação com checksum inválido:\n", resposta));
            }
            return true;
        }

        /// <summary>
        /// Traduz a mensagem de retorno do status das bombas de uma automação CBC ou IdentFid
        /// </summary>
        /// <param name="resposta">resposta recebida pela gerenciador</param>
        /// <returns>Lista de IDs de bombas que estão abastecendo ou de espera</returns>
        public string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false)
        {
            StringBuilder bicosEmAbastecimento = new StringBuilder();

            // When the reply holds more than one frame, only the first is kept, up to and
            // including its first ")".
            if (resposta.IndexOf("(").Equals(resposta.LastIndexOf("(")) == false)
            {
                resposta = resposta.Substring(0, resposta.IndexOf(")") + 1);
            }
            else if (resposta.IndexOf(")").Equals(resposta.LastIndexOf(")")) == false)
            {
                resposta = resposta.Substring(0, resposta.IndexOf(")") + 1);
            }

            // A "(0)" reply returns an empty string, while an empty reply throws
            // InvalidOperationException.
            if (resposta.IndexOf("(0)") >= 0)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(resposta))
            {
                throw new InvalidOperationException("Retorno vazio!!!");
            }

            if (!resposta.Equals("()") && resposta.Length > 1)
            {
                // Drops every bracket, then consumes the body in 8-character records and takes the
                // first two characters of each as a nozzle id. Example: "(01AAAAAA02BBBBBB)" gives
                // "'01','02'," with a trailing comma. The body must be a multiple of 8 characters,
                // because Remove(0, 8) throws on a shorter remainder.
                for (string retorno = resposta.Replace("(", "").Replace(")", "");
                    !string.IsNullOrEmpty(retorno);
                    retorno = retorno.Remove(0, 8))
                {
                    bicosEmAbastecimento.Append(string.Format("'{0}',", retorno.Substring(0, 2)));
                }
            }

            return bicosEmAbastecimento.ToString();
        }

        public string RetornaBicosSensor(string resposta)
        {
            return resposta;

        }

        /// <summary>
        /// Traduz a mensagem de status dos bicos em bicos liberados ou em erro
        /// </summary>
        /// <param name="resposta">resposta recebida pela gerenciador</param>
        /// <returns>Lista de valores de bicos para a pista, 'D' para liberada, outro para não liberado ou em erro</returns>
        public string RetornaStringStatus(string resposta)
        {
            // Maps each status character to CaracterErro when it is "F" and to "D" otherwise, so
            // status "0F0F" gives "DFDF". An empty, "()" or "(0)" reply gives an empty string.
            StringBuilder bombas = new StringBuilder();
            string status = RetornaStatusBicos(resposta);

            if (!string.IsNullOrEmpty(status))
            {
                for (int i = 0; i < status.Length; i++)
                {
                    bombas.Append(status.Substring(i, 1).Contains(CaracterErro) ? CaracterErro : "D");
                }
            }
            return bombas.ToString();
        }

        public string GeraLeituraSimples(bool IsLeituraEstendida, string resposta)
        {
            return string.Empty;
        }


        /// <summary>
        /// Holds 32 entries of four hex bytes each: a base value and the base plus 40, 80 and C0
        /// hex, with bases running from 04 to 23.
        /// </summary>
        public string[] GetCanais()
        {
            return new string[] 
            {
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
        /// Modes not listed return an empty string.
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
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Values not listed return an empty string.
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
                default:
                    return string.Empty;
            }
        }
        #endregion

        #region METODOS_PRIVADOS
        /// <summary>
        /// Null, empty, "()" and "(0)" give an empty string. Any other reply shorter than 34
        /// characters makes Substring throw.
        /// </summary>
        private string RetornaStatusBicos(string resposta)
        {
            if (!string.IsNullOrEmpty(resposta) && !resposta.Equals("()") && !resposta.Equals("(0)"))
            {
                return resposta.Substring(2, 32);
            }

            return string.Empty;
        }

        #endregion
    }
}
