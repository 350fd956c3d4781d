namespace FenteDex.Framework.Automacao;

using System;



/// <summary>
/// Classe base de comandos
/// </summary>
public abstract class ComandoBase
{
    /// <summary>
    /// Comando a ser executado na bomba
    /// </summary>
    public string Cmd { get; set; }

    /// <summary>
    /// Tempo de espera da resposta
    /// </summary>
    public int Timeout { get; set; }

    /// <summary>
    /// Retorno da bomba de acordo com o comando enviado
    /// </summary>
    public string Retorno { get; set; }

    /// <summary>
    /// Ctor
    /// </summary>
    protected ComandoBase()
    {

    }
}

/// <summary>
/// Comando para o protocolo Default
/// </summary>
public class Comando : ComandoBase
{
}

/// <summary>
/// Comando para o protocolo Teste
/// </summary>
public class ComandoTeste : ComandoBase
{
    /// <summary>
    /// Indice da versão
    /// </summary>
    public string Indice_Versao { get; set; }

    /// <summary>
    /// Indice da data da versão
    /// </summary>
    public string Indice_DtVersao { get; set; }

    /// <summary>
    /// Indice do status da bateria
    /// </summary>
    public string Indice_InfBateria { get; set; }

    /// <summary>
    /// Set by the caller to a position in the reply, like the other Indice fields.
    /// </summary>
    public string Indice_TensaoBateria { get; set; }

    public string Indice_InfRede { get; set; }

    public string Indice_TensaoRede { get; set; }

    /// <summary>
    /// Indice do numero de serie
    /// </summary>
    public string Indice_Serial { get; set; }

    /// <summary>
    /// Indice da data de fabricação
    /// </summary>
    public string Indice_DtFabricacao { get; set; }

    public string Indice_Ip { get; set; }

    public string Indice_IpTipo { get; set; }

    public string Indice_ProtocoloAtivado { get; set; }

    public string Indice_Fonte { get; set; }

    public string Indice_Icom { get; set; }

    public string Indice_Automacao { get; set; }

    public string Indice_StatusBateria { get; set; }
}

/// <summary>
/// Classe base de comandos para a ABS
/// </summary>
public class ComandoAbs : ComandoBase
{
    /// <summary>
    /// Leitura estendida
    /// </summary>
    public bool IsLeituraEstendida { get; set; }

    /// <summary>
    /// Indice do ano
    /// </summary>
    public string Indice_Ano { get; set; }

    /// <summary>
    /// Indice do bico
    /// </summary>
    public string Indice_Bico { get; set; }

    /// <summary>
    /// Indice do codigo da vigula
    /// </summary>
    public string Indice_CodigoVirgula { get; set; }

    /// <summary>
    /// Indice do dia
    /// </summary>
    public string Indice_Dia { get; set; }

    /// <summary>
    /// Indice do encerrante
    /// </summary>
    public string Indice_Encerrante { get; set; }

    /// <summary>
    /// Indice do encerrante inicial
    /// </summary>
    public string Indice_EncerranteInicial { get; set; }

    /// <summary>
    /// Indice da hora
    /// </summary>
    public string Indice_Hora { get; set; }

    public string Indice_IDIdentFID1 { get; set; }

    public string Indice_IDIdentFID2 { get; set; }

    /// <summary>
    /// Indice do mes
    /// </summary>
    public string Indice_Mes { get; set; }

    /// <summary>
    /// Indice do minuto
    /// </summary>
    public string Indice_Minuto { get; set; }

    /// <summary>
    /// Indice do segundo
    /// </summary>
    public string Indice_Segundo { get; set; }

    /// <summary>
    /// Indice do preço unitário
    /// </summary>
    public string Indice_PrecoUnitario { get; set; }

    /// <summary>
    /// Indice do registro
    /// </summary>
    public string Indice_Registro { get; set; }

    /// <summary>
    /// Indice do tempo
    /// </summary>
    public string Indice_Tempo { get; set; }

    public string Indice_TotalDinheiro { get; set; }

    public string Indice_TotalLitros { get; set; }
}

/// <summary>
/// Positions of the mode, nozzle and data fields in a totals-reading reply.
/// </summary>
public class ComandoLeituraTotais : ComandoBase
{
    /// <summary>
    /// Indice do modo de leitura f = fiscal
    /// </summary>
    public string Indice_Modo { get; set; }

    /// <summary>
    /// Indice do bico
    /// </summary>
    public string Indice_Bico { get; set; }

    /// <summary>
    /// Indice dos dados
    /// </summary>
    public string Indice_Dados { get; set; }
}

/// <summary>
/// A nozzle status with the time it was seen and whether it has been added to the table.
/// </summary>
public class StatusBicos
{
    public string Indice_IDBico { get; set; }

    public string Indice_IDAutomacao { get; set; }

    public DateTime Indice_DataHora { get; set; }

    public bool Indice_IsAdicionadoTabela { get; set; }
}

/// <summary>
/// Per-nozzle state on one controller.
/// </summary>
public class Bicos
{
    /// <summary>
    /// Identificação do bico
    /// </summary>
    public string idBico { get; set; }

    public string idAutomacao { get; set; }

    /// <summary>
    /// Informa se bico esta bloqueado
    /// </summary>
    public bool isBloqueado { get; set; }

    /// <summary>
    /// informa se esta abastecendo algumvlor acima de zero
    /// </summary>
    public bool isAbastecendo { get; set; }

    /// <summary>
    /// Salvar a data do ultimo status que chegou do bico
    /// </summary>
    public DateTime dtFindPrice { get; set; }
}

/// <summary>
/// A channel and its status. idBicos holds the channel's nozzles in a single string.
/// </summary>
public class CanaisBicos
{
    /// <summary>
    ///  Identificação do canal
    /// </summary>
    public int idCanal { get; set; }

    /// <summary>
    /// Status do canal
    /// </summary>
    public string status { get; set; }

    /// <summary>
    /// A single string, not a list; any separator is set by the code that fills it.
    /// </summary>
    public string idBicos { get; set; }
}
