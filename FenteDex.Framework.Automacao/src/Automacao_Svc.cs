namespace FenteDex.Framework.Automacao;

using System.IO;

using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

/// <summary>
/// One controller (concentrador) of the SuperManager: picks the protocol of its model and runs the
/// jobs on it. Each command is formatted, gets its checksum, is sent, and its reply is checked
/// against the template of the command before its fields are read by the template's masks.
/// </summary>
public class Automacao_Svc
{
    /// <summary>
    /// Protocolo do modelo da automação
    /// </summary>
    public IProtocolo Protocolo { get; private set; }

    /// <summary>
    /// Name under which the logs of this controller are written.
    /// </summary>
    public string NameThread { get; set; }

    /// <summary>
    /// When set, fuelings are read from the first line of this log file instead of the controller.
    /// </summary>
    public string AbastecimentoLog { get; set; }

    public List<CanaisBicos> LstCanaisBicos { get; set; } = new List<CanaisBicos>();

    /// <summary>
    /// Nozzles whose price was changed for a customer card; null until the first check fills it.
    /// </summary>
    public List<Bicos> BicosPrecoAlterado { get; set; }

    public Automacao_Svc(enum_Automacao_SmModelo modelo, int porta, string host)
    {
        if (EnumsAutomation.AutomacaoCompany.Contains((int)modelo))
            Protocolo = new Protocolo_CBC(modelo, porta, host);
        else if (EnumsAutomation.AutomacaoFusion.Contains((int)modelo))
            Protocolo = new Protocolo_Fusion(modelo, porta, host);
        else
            throw new ExcecaoAutomacao($"Não há protocolo para o modelo de automação {modelo.GetEnumDescription()}!");

        NameThread = $"{modelo.GetEnumDescription()} [{(string.IsNullOrEmpty(host) ? "COM" + porta : host + ":" + porta)}]";
    }

    /// <summary>
    /// Reads the fueling at the head of the controller's queue. False when the queue is empty.
    /// </summary>
    public bool ReadSupplie(ref Dados_Abastecimento dados)
    {
        ComandoAbs cmd = Protocolo.IsLeituraEstendida ? Protocolo.LerAbastecimentosEstendido : Protocolo.LerAbastecimentos;
        string resposta;

        if (string.IsNullOrEmpty(AbastecimentoLog))
        {
            resposta = Envia(cmd, Monta(cmd));
            if (resposta == null)
                return false;
        }
        else
        {
            // Replay: the reply is the text from the last "(" of the log's first line; lines that
            // hold no fueling are skipped.
            string linha = File.Exists(AbastecimentoLog) ? File.ReadLines(AbastecimentoLog).FirstOrDefault() : null;
            if (string.IsNullOrEmpty(linha) || linha.LastIndexOf('(') < 0)
                return false;
            resposta = linha.Substring(linha.LastIndexOf('(')).Trim();
            if (resposta.Length != cmd.Retorno.Length || !Protocolo.ValidaRetorno(resposta, cmd.Retorno))
                return false;
        }

        string ano = Campo(resposta, cmd.Retorno, cmd.Indice_Ano);
        dados = new Dados_Abastecimento
        {
            IdentificacaoAutomacao = Protocolo.ModeloAutomacao.GetEnumDescription(),
            Registro = Campo(resposta, cmd.Retorno, cmd.Indice_Registro),
            Integridade = true,
            Checksum = true,
            Encerrante = Campo(resposta, cmd.Retorno, cmd.Indice_Encerrante),
            EncerranteInicial = Campo(resposta, cmd.Retorno, cmd.Indice_EncerranteInicial),
            TotalDinheiro = Campo(resposta, cmd.Retorno, cmd.Indice_TotalDinheiro),
            TotalLitros = Campo(resposta, cmd.Retorno, cmd.Indice_TotalLitros),
            PU = Campo(resposta, cmd.Retorno, cmd.Indice_PrecoUnitario),
            Tempo = Campo(resposta, cmd.Retorno, cmd.Indice_Tempo),
            // The controller sends no year unless the template has one: the current year is taken.
            Data = $"{Campo(resposta, cmd.Retorno, cmd.Indice_Dia)}/{Campo(resposta, cmd.Retorno, cmd.Indice_Mes)}/{(string.IsNullOrEmpty(ano) ? DateTime.Now.Year.ToString() : ano)}",
            Hora = $"{Campo(resposta, cmd.Retorno, cmd.Indice_Hora)}:{Campo(resposta, cmd.Retorno, cmd.Indice_Minuto)}",
            StCheck = Protocolo.GeraLeituraSimples(cmd.IsLeituraEstendida, resposta),
            StOriginal = resposta,
            IDBico = Campo(resposta, cmd.Retorno, cmd.Indice_Bico),
            IDIdentFID_1 = Campo(resposta, cmd.Retorno, cmd.Indice_IDIdentFID1),
            IDIdentFID_2 = Campo(resposta, cmd.Retorno, cmd.Indice_IDIdentFID2),
            CodigoVirgula = Campo(resposta, cmd.Retorno, cmd.Indice_CodigoVirgula)
        };

        Protocolo.TrataVirgulaAbs(ref dados);
        return true;
    }

    /// <summary>
    /// Removes the fueling at the head of the controller's queue. A replayed log is left alone.
    /// </summary>
    public void RemoveSupplie(string registro)
    {
        if (string.IsNullOrEmpty(AbastecimentoLog))
            Envia(Protocolo.RemoveAbastecimento, Monta(Protocolo.RemoveAbastecimento, registro));
    }

    /// <summary>
    /// Gives the nozzles now fueling (or waiting, with IsBicosEmEspera) as the protocol lists them.
    /// </summary>
    public void ViewSupplieInProgress(ref string resultado, string bicos, bool IsBicosEmEspera)
    {
        Comando cmd = Protocolo.StatusPista;
        string resposta = Protocolo.SendCommand(Monta(cmd), cmd.Timeout)?.Trim() ?? string.Empty;

        Protocolo.TrataRetorno(resposta, cmd.Retorno);
        resultado = Protocolo.RetornaBicosEmAbastecimento(resposta, IsBicosEmEspera);
    }

    /// <summary>
    /// Sets the price of a nozzle, at a price level when NivelPreco is 0 or more. strComandoExec
    /// receives the command sent.
    /// </summary>
    public void AlterPrice(string bico, decimal valor, int QtdeCasasDecimaisVpl, ref string strComandoExec, int NivelPreco = -1)
    {
        Comando cmd = NivelPreco < 0 ? Protocolo.AlteraPrecoPorLitro : Protocolo.AlteraPrecoPorLitroPorNivel;
        if (string.IsNullOrEmpty(cmd.Cmd))
            throw new ExcecaoAutomacao($"O protocolo {Protocolo.ModeloAutomacao.GetEnumDescription()} não altera preço por nível!");

        // The price goes without separator, with the nozzle's decimals: 5,899 with 3 gives 5899.
        string preco = Math.Round(valor * (decimal)Math.Pow(10, QtdeCasasDecimaisVpl)).ToString("0000");

        strComandoExec = NivelPreco < 0 ? Monta(cmd, Bico(bico), preco) : Monta(cmd, Bico(bico), NivelPreco, preco);
        Envia(cmd, strComandoExec);
    }

    /// <summary>
    /// Reads the price of a nozzle, with 3 decimals after a comma ("5,899"); the read is tried
    /// ConstAutomation.iTryLoop times.
    /// </summary>
    public void ReadPriceLiter(string bico, ref string valor)
    {
        ComandoLeituraTotais cmd = Protocolo.LerPrecoPorLitro;
        string erro = string.Empty;

        for (int i = 0; i < ConstAutomation.iTryLoop; i++)
        {
            try
            {
                string resposta = Envia(cmd, Monta(cmd, Bico(bico)));
                if (resposta == null)
                    continue;

                string dados = Campo(resposta, cmd.Retorno, cmd.Indice_Dados);
                valor = dados.Insert(dados.Length - 3, ",");
                return;
            }
            catch (ExcecaoAutomacao ex)
            {
                erro = ex.Message;
            }
        }

        throw new ExcecaoAutomacao($"Não foi possível ler o preço do bico {bico}! {erro}");
    }

    /// <summary>
    /// Reads the totalizer (encerrante) of a nozzle, with 2 decimals after a comma. IsLeituraTotal
    /// is kept for the callers: CBC and Fusion read the totalizer the same way.
    /// </summary>
    public void ReadEncerrante(string bico, ref string valor, bool IsLeituraTotal = false)
    {
        ComandoLeituraTotais cmd = Protocolo.LerEncerrante;
        string resposta = Envia(cmd, Monta(cmd, Bico(bico)))
                          ?? throw new ExcecaoAutomacao($"A automação não retornou o encerrante do bico {bico}!");

        string dados = Campo(resposta, cmd.Retorno, cmd.Indice_Dados);
        valor = dados.Insert(dados.Length - 2, ",");
    }

    /// <summary>
    /// Sets the working mode of a nozzle: authorize, block, free or stop.
    /// </summary>
    public void DefineMode(string bico, enum_Automacao_SmModoOperacao modo)
    {
        string letra = Protocolo.GetMode(modo);
        if (string.IsNullOrEmpty(letra))
            throw new ExcecaoAutomacao($"Modo {modo} inválido para o protocolo!");

        Envia(Protocolo.DefinirModo, Monta(Protocolo.DefinirModo, Bico(bico), letra));
    }

    /// <summary>
    /// Sets the controller clock: hour, minute and second.
    /// </summary>
    public void DefineDate(DateTime data)
    {
        Envia(Protocolo.DefinirHora, Monta(Protocolo.DefinirHora, data.ToString("HH"), data.ToString("mm"), data.ToString("ss")));
    }

    /// <summary>
    /// Reads the card held at a sensor and the nozzle it is on. Returns the reply; empty when the
    /// protocol has no cards.
    /// </summary>
    public string IdentFID_Read(ref string IdIdentFID, ref string bicos)
    {
        ComandoAbs cmd = Protocolo.IdentiFidLer;
        string resposta = Envia(cmd, Monta(cmd));

        if (string.IsNullOrEmpty(resposta))
            return string.Empty;

        IdIdentFID = Campo(resposta, cmd.Retorno, cmd.Indice_IDIdentFID1);
        bicos = Campo(resposta, cmd.Retorno, cmd.Indice_Bico);
        return resposta;
    }

    /// <summary>
    /// Stores a card in the controller memory; posicao receives the memory position it took.
    /// </summary>
    public void IdentFID_AddCard(string permissao, string nivel, string IdIdentFID, out string posicao)
    {
        Comando cmd = Protocolo.IdentiFidAdd;
        string resposta = Envia(cmd, Monta(cmd, IdIdentFID, permissao, nivel));

        posicao = string.IsNullOrEmpty(resposta) ? string.Empty : Campo(resposta, cmd.Retorno, "NNNNNN");
    }

    /// <summary>
    /// True when the controller answers for the memory position.
    /// </summary>
    public bool IdentFID_CheckCard(string posicao)
    {
        string resposta = Envia(Protocolo.IdentiFidCheck, Monta(Protocolo.IdentiFidCheck, posicao));
        return !string.IsNullOrEmpty(resposta) && resposta != "(0)";
    }

    public void IdentFID_RemoveCard(string posicao, string IdIdentFID)
    {
        Envia(Protocolo.IdentiFidDel, Monta(Protocolo.IdentiFidDel, posicao, IdIdentFID));
    }

    public void IdentFID_ClearMemory()
    {
        Envia(Protocolo.IdentiFidLimpa, Monta(Protocolo.IdentiFidLimpa));
    }

    public void IdentFID_ClearBlackList()
    {
        Envia(Protocolo.IdentiFidListaNegraLimpa, Monta(Protocolo.IdentiFidListaNegraLimpa));
    }

    /// <summary>
    /// Ends the controller's own card reading by taking the next card it holds.
    /// </summary>
    public void IdentFID_FinishAutomaticSave()
    {
        Envia(Protocolo.IdentiFidLerProximo, Monta(Protocolo.IdentiFidLerProximo));
    }

    /// <summary>
    /// The nozzle goes as its 2-character code ("4" as "04", hex "0A" as it is): "{0:00}" does not
    /// pad a string and "&M{0}" takes the code as given.
    /// </summary>
    private static string Bico(string bico)
    {
        return bico.Trim().PadLeft(2, '0');
    }

    private string Monta(ComandoBase cmd, params object[] args)
    {
        return Protocolo.AddCheckSumToSend(string.Format(cmd.Cmd, args));
    }

    /// <summary>
    /// Sends the command and checks its reply: device errors throw; a template with a checksum is
    /// checked by the protocol (null when the controller has nothing, "(0)"); one without must
    /// match its length. A command the protocol lacks is not sent and gives an empty reply.
    /// </summary>
    private string Envia(ComandoBase cmd, string envio)
    {
        if (string.IsNullOrEmpty(cmd.Cmd))
            return string.Empty;

        string resposta = Protocolo.SendCommand(envio, cmd.Timeout)?.Trim() ?? string.Empty;
        Protocolo.TrataRetorno(resposta, cmd.Retorno);

        if (string.IsNullOrEmpty(cmd.Retorno))
            return resposta;
        if (cmd.Retorno.Contains("KK"))
            return Protocolo.ValidaRetorno(resposta, cmd.Retorno) ? resposta : null;
        if (resposta.Length != cmd.Retorno.Length)
            throw new ExcecaoAutomacao($"Resposta da automação inválida para o comando {envio}: {resposta}");

        return resposta;
    }

    private static string Campo(string resposta, string template, string indice)
    {
        int posicao = string.IsNullOrEmpty(indice) ? -1 : template.IndexOf(indice);
        return posicao < 0 ? string.Empty : resposta.Substring(posicao, indice.Length);
    }
}
