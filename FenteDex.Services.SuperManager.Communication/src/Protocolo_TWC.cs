/*
 * Talks to networked terminals over one TCP socket and runs a question-and-answer dialogue for
 * each terminal. OpenPorts connects the socket. SendCommand frames a command with a hex length
 * prefix, a two-digit checksum and the delimiter, sends it, waits, and reads back whatever has
 * arrived. The Comando properties supply format templates and wait times. ValidaEntradaIndex keeps
 * per-terminal session state in List, passes it to the menu model chosen by the terminal's hex
 * menu code, and formats that model's next question with the SendFirstAnsher template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FenteDex.Framework.Automacao;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Services.SuperManager.Communication
{
    public class Protocolo_TWC
    {
        /// <summary>
        /// Index codes at or above 128 (hex 80) identify answers to questions, and lower codes
        /// start a menu. Outgoing questions use the answer id plus 128, so answer 2 is sent as hex
        /// 82.
        /// </summary>
        const int CONST_Ansher = 128;
        private List<Terminais> _list;

        /// <summary>
        /// Lazily created, so it is never null when read. Holds one Terminais entry per terminal
        /// id, carrying that terminal's current menu, sale record and history of exchanged values
        /// across calls.
        /// </summary>
        public List<Terminais> List
        {
            get
            {
                if (_list == null)
                    _list = new List<Terminais>();

                return _list;
            }
            set { _list = value; }
        }

        public Socket PortEthernet { get; set; }
        /// <summary>
        /// Prefixed to every framed command by SendCommand; only its '?' takes part in the
        /// checksum.
        /// </summary>
        public string Delimiter { get { return ">?"; } }
        public string Version { get { return "0.1"; } }

        /// <summary>
        /// Responsável por limpar a fila de pendencias no terminal
        /// </summary>
        public Comando ClearPendency
        {
            get
            {
                // Each template getter builds a new Comando on every access, so a caller that
                // changes Cmd or Timeout does not affect later callers. Placeholders are filled
                // with string.Format by the caller.
                var retorno = new Comando();
                retorno.Cmd = "2D{0}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por buscar todos terminais ativos
        /// </summary>
        public Comando GetTerminals
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2F";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por buscar ultimo menu executado no terminal
        /// </summary>
        public Comando GetVesionMenu
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2C{0}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por buscar resposta do terminal
        /// </summary>
        public Comando RequestResponse
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2C{0}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por solicitar versão do menu em execução no terminal
        /// </summary>
        public Comando RequestVesionMenu
        {
            get
            {
                var retorno = new Comando();
                // The 98 after 0E here is the same index that FormatResponse handles separately
                // when it appears in a reply.
                retorno.Cmd = "2B{0}0E98Terminal|ML";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        public Comando SaveHome
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E2C{1}|R|R|T1{2}|R|R|T1{3}";
                retorno.Timeout = 500;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }


        public Comando SaveMensagemEspera
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E2D{1}";
                retorno.Timeout = 500;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por enviar a ultima execução do menu
        /// </summary>
        public Comando SaveMenu
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E{1}{2}";
                retorno.Timeout = 600;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por enviar ultimo comando do menu
        /// </summary>
        public Comando SendFirstAnsher
        {
            get
            {
                var retorno = new Comando();
                // Filled by ValidaEntradaIndex with the terminal id, the hex answer index, the
                // menu's Description text, the question text and the answer type code.
                retorno.Cmd = "2E{0}0E{1}{2}{3}|{4}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por enviar messagem com tamanho fonte 1
        /// </summary>
        public Comando SendMessageFont1
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E{1}{2}{3}|KN";
                retorno.Timeout = 300;
                // The two font templates share the same Cmd and timeout and differ only in
                // Retorno, which the other templates leave empty.
                retorno.Retorno = "25";
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por enviar messagem com tamanho fonte 2
        /// </summary>
        public Comando SendMessageFont2
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E{1}{2}{3}|KN";
                retorno.Timeout = 300;
                retorno.Retorno = "15";
                return retorno;
            }
        }

        /// <summary>
        /// Resonsável por pre-setar a tela de venda no Terminal
        /// </summary>
        public Comando SendPresset
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "26{0}{1}0S{2}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        /// <summary>
        /// Responsável por setar versão do menu em execução em tela
        /// </summary>
        public Comando SetVesionMenu
        {
            get
            {
                var retorno = new Comando();
                retorno.Cmd = "2E{0}0E81|MG{1}";
                retorno.Timeout = 100;
                retorno.Retorno = string.Empty;
                return retorno;
            }
        }

        public enum TwcMenu
        {
            [Description("Cons. Produto")]
            ConsultaProduto = 32,
            [Description("Cons. Cliente")]
            ConsultaCliente = 33,
            [Description("Cons. Funcionario")]
            ConsultaFuncionario = 34,
            [Description("Venda Produto")]
            VendaProduto = 42,
            [Description("Venda Combustivel")]
            VendaCombustivel = 43
        }

        /// <summary>
        /// Does nothing when host is null or empty or port is 0. A null port with a host passes
        /// that check and then makes port.Value throw. Any previous socket is disposed before a new
        /// IPv4 stream socket is created and connected synchronously.
        /// </summary>
        public void OpenPorts(int? port, string host)
        {
            if (!string.IsNullOrEmpty(host) && port != 0)
            {
                if (PortEthernet != null)
                    PortEthernet.Dispose();

                PortEthernet = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                PortEthernet.ReceiveBufferSize = 1024;
                PortEthernet.SendBufferSize = 512;
                PortEthernet.Connect(host, port.Value);
            }
        }

        /// <summary>
        /// Worked framing for "2F": length 2 gives the prefix "0002". The checksum of "?00022F" is
        /// 377 (hex 179), so "79" is appended and "&gt;?00022F79" is sent. Any failure, including a
        /// socket that was never opened, is rethrown as ExcecaoAutomacao.
        /// </summary>
        public string SendCommand(string command, int timeout)
        {
            try
            {
                var result = string.Empty;
                command = string.Format("{0:X}", command.Length).PadLeft(4, '0') + command;
                command = AddCheckSumToSend(command);
                var cmd = Delimiter + command;
                this.PortEthernet.Send(Encoding.ASCII.GetBytes(cmd));
                result = "TX: " + cmd + Environment.NewLine;
                // The reply is read only once, after this fixed wait. Data arriving later stays in
                // the socket and is picked up by the next SendCommand.
                Thread.Sleep(timeout); //Tem que esperar a maquina processar um item para mandar a próxima

                var respostaCmd = string.Empty;
                // At most 1024 bytes are taken in one Receive. With nothing available, the empty
                // string goes to FormatResponse, which returns empty.
                if (this.PortEthernet.Available > 0)
                {
                    var bytes = new byte[1024];

                    var bytesRead = this.PortEthernet.Receive(bytes);
                    respostaCmd = Encoding.ASCII.GetString(bytes, 0, bytesRead);
                    result = result + string.Format("RX: {0}", respostaCmd) + Environment.NewLine;
                }
                return FormatResponse(respostaCmd);
            }
            catch (Exception ex)
            {
                throw new ExcecaoAutomacao(ex.FullMessage(false));
            }
        }

        /// <summary>
        /// cmd must start with a two-character hex code and contain a '|', or Substring throws. The
        /// text after the first '|', with every '|' removed, is the typed value; for example, "2A|"
        /// gives menu 42 with an empty value. A code below 128 resets the session to that menu, and
        /// a code of 128 or more stores the value in the latest history entry with that index.
        /// Returns empty, with objInOut unchanged, when the menu matches no TwcMenu value.
        /// </summary>
        public string ValidaEntradaIndex(ref InPut_And_OutPut objInOut, string idTerminal, string cmd, FenteDex.Framework.Model.ContextModel context)
        {
            var terminal = List.Where(a => a.IdTerminal == idTerminal).FirstOrDefault();
            TWC modelo = null;
            string valueReceived = cmd.Substring(cmd.IndexOf("|"), cmd.Length - cmd.IndexOf("|"));

            valueReceived = valueReceived.Replace("|", string.Empty); //Traser apenas valor digitado

            // A terminal seen for the first time gets a session whatever its code. If that code is
            // an answer index, it matches no menu below and the method returns empty.
            if (terminal == null)
            {
                terminal = new Terminais()
                {
                    IdMenu = cmd.Substring(0, 2),
                    objVenda = new FenteDex.Framework.InfraStandard.Model.T038_PreVenda(),
                    IdTerminal = idTerminal,
                    Values = new List<InPut_And_OutPut>() { 
                            new InPut_And_OutPut(){ Id = 1, IdIndex = GetDecimal(cmd.Substring(0, 2)), ValueReceived = valueReceived, IdAnsher = 1 }
                    }
                };

                List.Add(terminal);
            }
            else
            {
                if (GetDecimal(cmd.Substring(0, 2)) >= CONST_Ansher)
                {
                    var idIndex = GetDecimal(cmd.Substring(0, 2));
                    // If no earlier question carried this index, the value is dropped and the
                    // model runs on the unchanged history.
                    var answer = terminal.Values.LastOrDefault(a => a.IdIndex == idIndex);

                    if (answer != null)
                        answer.ValueReceived = valueReceived;
                }
                else
                {
                    terminal.IdMenu = cmd.Substring(0, 2);
                    terminal.objVenda = new FenteDex.Framework.InfraStandard.Model.T038_PreVenda();
                    terminal.Values = new List<InPut_And_OutPut>() { 
                            new InPut_And_OutPut(){ Id = 1, IdIndex = GetDecimal(cmd.Substring(0, 2)), ValueReceived = valueReceived, IdAnsher = 1}
                    };
                }

            }
            // Menu codes arrive in hex, so "20" selects ConsultaProduto (32) and "2A" selects
            // VendaProduto (42).
            switch (GetDecimal(terminal.IdMenu))
            {
                case (int)TwcMenu.ConsultaProduto:
                    modelo = new TWC_ConsultaProduto();
                    break;
                case (int)TwcMenu.ConsultaCliente:
                    modelo = new TWC_ConsultaCliente();
                    break;
                case (int)TwcMenu.ConsultaFuncionario:
                    modelo = new TWC_ConsultaFuncionario();
                    break;
                case (int)TwcMenu.VendaProduto:
                    modelo = new TWC_VendasProduto();
                    break;
                case (int)TwcMenu.VendaCombustivel:
                    modelo = new TWC_VendasCombustivel();
                    break;
            }

            if (modelo == null)
                return string.Empty;

            objInOut = modelo.RunningScript(terminal,context, this);
            // The model returns an answer id, and adding 128 gives the index the terminal echoes
            // back. Its reply therefore lands in the code-128-or-more branch above and updates
            // this same entry.
            objInOut.IdIndex = objInOut.IdAnsher + CONST_Ansher;

            var sendString = string.Format(SendFirstAnsher.Cmd, idTerminal, String.Format("{0:X}", objInOut.IdIndex), ((TwcMenu)GetDecimal(terminal.IdMenu)).GetEnumDescription(), objInOut.Terminal_DisplayMsg, objInOut.Terminal_TypeCmd);
            objInOut.ValueSend = sendString;

            // Appending it makes this question the latest history entry, so the next call's model
            // reads the answer given to it.
            terminal.Values.Add(objInOut);

            return sendString;
        }

        private string AddCheckSumToSend(String str)
        {
            // The checksum covers a leading '?' plus the length-prefixed command, matching the
            // second character of Delimiter.
            var cksum = GetCheckSum("?" + str);
            str = str + cksum;
            return str;
        }

        /// <summary>
        /// Replies of eight characters or fewer yield an empty string. After removing "&gt;!", CR
        /// and LF, a reply containing "0E" is cut by the two hex characters after its first "0E".
        /// Index 98 keeps the text between the first '|' and the final two characters, while other
        /// indexes keep from where those two characters first appear up to the final two. A reply
        /// without "0E" drops its first six and last two characters.
        /// </summary>
        private string FormatResponse(string sCmd)
        {
            var retorno = new StringBuilder();

            if (!string.IsNullOrEmpty(sCmd))
            {
                if (sCmd.Length > 8)
                {
                    sCmd = sCmd.Replace(">!", string.Empty);
                    sCmd = sCmd.Replace("\r", string.Empty);
                    sCmd = sCmd.Replace("\n", string.Empty);

                    if (sCmd.Contains("0E"))
                    {
                        var idIndex = sCmd.Substring(sCmd.IndexOf("0E") + 2, 2);
                        var result = GetDecimal(idIndex);

                        if (result == GetDecimal("98"))
                            retorno.Append(sCmd.Substring( sCmd.IndexOf('|') + 1,sCmd.Length - (sCmd.IndexOf('|') +3)));

                        else if (result >= GetDecimal("20") || result <= GetDecimal("2B"))
                            retorno.Append(sCmd.Substring(sCmd.IndexOf(idIndex), sCmd.Length - sCmd.IndexOf(idIndex) - 2));

                        else if (GetDecimal(idIndex) >= CONST_Ansher)
                            retorno.Append(sCmd.Substring(sCmd.IndexOf(idIndex), sCmd.Length - sCmd.IndexOf(idIndex) - 2));
                    }
                    else
                        retorno.Append(sCmd.Substring(6, sCmd.Length - 8));
                }
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Adds the character codes and keeps the last two hex digits of the sum. Because callers
        /// always include '?' (63, hex 3F), the sum always has at least two hex digits.
        /// </summary>
        private string GetCheckSum(string str)
        {
            var sum = 0;

            for (var i = 0; i < str.Length; i++)
                sum += Convert.ToChar(str.Substring(i, 1));

            var hexSum = sum.ToString("X");
            return hexSum.Substring(hexSum.Length - 2);
        }

        /// <summary>
        /// Removes every 'X', then parses the rest as hex. Unparsable or empty text gives 0 instead
        /// of throwing; "80" gives 128 and "98" gives 152.
        /// </summary>
        private int GetDecimal(string hexNumber)
        {
            hexNumber = hexNumber.Replace("X", string.Empty);
            var convertedNumber = 0;
            int.TryParse(hexNumber, System.Globalization.NumberStyles.HexNumber, null, out convertedNumber);
            return convertedNumber;
        }
    }
}
