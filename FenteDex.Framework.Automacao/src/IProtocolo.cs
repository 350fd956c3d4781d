using System.IO.Ports;
using System.Net.Sockets;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.Automacao
{
	/// <summary>
	/// Interface Protocolo base para outros protoocolos
	/// </summary>
	public interface IProtocolo
	{
		#region Propriedades
		/// <summary>
		/// Propriedade utilizada para configurar se a leitura do abastecimento e abastecimentos no evento
		/// serão retorno relativo ou estendida
		/// </summary>
		bool IsLeituraEstendida { get; set; }

		/// <summary>
		/// Propriedade que retorna informações sobre o equipamento
		/// </summary>
		string InformacaoEquipamento { get; }

		/// <summary>
		/// Propriedade que retorna o caractere de erro do protocolo, utilizada para verificar se houve erro na comunicação
		/// </summary>
		string CaracterErro { get; }

		/// <summary>
		/// Propriedade que retorna o caractere delimitador do protocolo, utilizada para separar os dados
		/// </summary>
		string Delimitador { get; }

		/// <summary>
		/// Propriedade que retorna o caractere nulo ou vazio do protocolo, utilizada para verificar se o retorno é vazio
		/// </summary>
		char NuloOuVazioChar { get; }

		/// <summary>
		/// Propriedade que retorna se o protocolo está quebrado, necessária para recomposição do protocolo
		/// -caso o protocolo seja quebrado basta enviar o primeiro caractere para que a automação avise que um novo
		/// comando será enviado e espere um tempo antes de enviar o próximo comando.
		/// </summary>
		bool IsBroked { get; }

		/// <summary>
		/// Propriedade que retorna o modelo de automação
		/// </summary>
		enum_Automacao_SmModelo ModeloAutomacao { get; }

		/// <summary>
		/// Propriedade que retorna o comando de teste de conexão. Diferente de outros comandos
		/// este só pode ser enviado quando a automação está em modo de teste
		/// </summary>
		ComandoTeste TestConnection { get; }

		#region Comandos base
		/// <summary>
		/// Propriedade que retorna o comando de status da automação, esta propriedade é essencial para o funcionamento da automação
		/// </summary>
		Comando StatusAutomacao { get; }

		/// <summary>
		/// Propriedade que retorna o comando de status da pista, está propriedade é essencial para o funcionamento da automação
		/// </summary>
		Comando StatusPista { get; }

		/// <summary>
		/// Comando de ler abastecimentos a aguardar
		/// </summary>
		ComandoAbs LerAbastecimentos { get; }

		/// <summary>
		/// Comando de leitura de abastecimentos estendidos, em alguns protocolos ele pode ser o mesmo comando de leitura de abastecimentos
		/// </summary>
		ComandoAbs LerAbastecimentosEstendido { get; }

		/// <summary>
		/// Comando de leitura de encerrante, este comando é utilizado para ler o encerrante de um bico
		/// </summary>
		ComandoLeituraTotais LerEncerrante { get; }

		/// <summary>
		/// Comando de leitura de preço por litro, este comando é utilizado para ler o preço por litro de um bico
		/// </summary>
		ComandoLeituraTotais LerPrecoPorLitro { get; }

		/// <summary>
		/// Comando que remove um abastecimento da automação
		/// </summary>
		Comando RemoveAbastecimento { get; }

		/// <summary>
		///  Comando que altera o preço por litro de um abastecimento na automação
		/// </summary>
		Comando AlteraPrecoPorLitro { get; }

		/// <summary>
		/// Comando que altera o preço por litro de um abastecimento na automação realizado por nivel de preço
		/// </summary>
		Comando AlteraPrecoPorLitroPorNivel { get; }

		/// <summary>
		/// Comando que define a hora na automação
		/// </summary>
		Comando DefinirHora { get; }

		/// <summary>
		/// Comando que define o modo de funcionamento da automação, taias como PREPAGO ou LIVRE etc
		/// </summary>
		Comando DefinirModo { get; }

		/// <summary>
		///  Comando que define o pré set de um bico na automação
		/// </summary>
		Comando DefinirPreset { get; }
		#endregion
		#region Comando de identificação do cliente
		/// <summary>
		/// Comando de identificação do cliente, este comando é utilizado pela automação retornar o cartão informado no botão de leitura (em alderbeim 07)
		/// </summary>
		Comando IdentiFidAdd { get; }

		/// <summary>
		/// Comando que remove um cartão da automação
		/// </summary>
		Comando IdentiFidDel { get; }

		/// <summary>
		/// Comando que limpa todos os cartões da automação(banco de cartões)
		/// </summary>
		Comando IdentiFidLimpa { get; }

		/// <summary>
		/// Comando que verifica se o cartão está cadastrado na automação
		/// </summary>
		Comando IdentiFidCheck { get; }

		/// <summary>
		/// Comando que limpa a lista negra da automação
		/// </summary>
		Comando IdentiFidListaNegraLimpa { get; }

		/// <summary>
		/// Comando que adiciona um cartão na lista negra da automação
		/// </summary>
		Comando IdentiFidListaNegra { get; }

		/// <summary>
		/// Comando que lê o proximo cartão cadastrado na automação (proximo abastecimento pendente)
		/// </summary>
		Comando IdentiFidLerProximo { get; }

		/// <summary>
		/// Comando que lê o cartão cadastrado na automação (abastecimento específico com o cartão informado)
		/// </summary>
		ComandoAbs IdentiFidLer { get; }

		/// <summary>
		/// Comando que localiza a posição de um cartão na automação/banco de dados
		/// </summary>
		Comando IdentiFidFindPosition { get; }
		#endregion
		/// <summary>
		/// Comando de status dos bicos
		/// </summary>
		Comando StatusBicos { get; }
		#endregion

		#region Métodos (Ação)

		/// <summary>
		/// Método que trata o retorno da automação, este método é utilizado para tratar o retorno da automação e retornar o valor correto
		/// </summary>
		/// <param name="resposta"></param>
		/// <param name="RxRetorno"></param>
		void TrataRetorno(string resposta, string RxRetorno);

		/// <summary>
		/// Método que trata vírgula do valor do abastecimento a identificar, removendo a vírgula e definindo o valor sem ela
		/// </summary>
		/// <param name="valor"></param>
		void TrataVirgulaAbs(ref Dados_Abastecimento valor);

		/// <summary>
		/// Método que testa a comunicação com a automação
		/// </summary>
		/// <returns></returns>
		bool TestCommunication();

		/// <summary>
		///  Método que envia o comando para a automação
		/// </summary>
		/// <param name="command"></param>
		/// <param name="timeout"></param>
		/// <param name="commandAditional"></param>
		/// <returns></returns>
		string SendCommand(string command, int timeout, string commandAditional = "");

		/// <summary>
		/// Método que adiciona o checksum ao comando para ser enviado novamente
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		string AddCheckSumToSend(string str);

		/// <summary>
		/// Método que retorna os bicos em abastecimento
		/// </summary>
		/// <param name="resposta"></param>
		/// <param name="IsBicosEmEspera"></param>
		/// <returns></returns>
		string RetornaBicosEmAbastecimento(string resposta, bool IsBicosEmEspera = false);

		/// <summary>
		/// Método que retorna os bicos com pistola levantada
		/// </summary>
		/// <param name="resposta"></param>
		/// <returns></returns>
		string RetornaBicosSensor(string resposta);

		/// <summary>
		/// Método que valida o retorno da automação
		/// </summary>
		/// <param name="resposta"></param>
		/// <param name="retornoCmd"></param>
		/// <returns></returns>
		bool ValidaRetorno(string resposta, string retornoCmd);

		/// <summary>
		/// Método que retorna os canais da automação ex: a,b,1,2,3,4
		/// </summary>
		/// <returns></returns>
		string[] GetCanais();

		/// <summary>
		/// Método que retorna a string de status (string enviada para a automação)
		/// </summary>
		/// <param name="resposta"></param>
		/// <returns></returns>
		string RetornaStringStatus(string resposta);

		/// <summary>
		/// Método que gera a leitura simples
		/// </summary>
		/// <param name="IsLeituraEstendida"></param>
		/// <param name="resposta"></param>
		/// <returns></returns>
		string GeraLeituraSimples(bool IsLeituraEstendida, string resposta);

		/// <summary>
		/// Método que retorna o modo de operação da automação (prime, pré pagamento, normal e etc)
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		string GetMode(enum_Automacao_SmModoOperacao mode);

		/// <summary>
		/// Método que retorna o modo de operação do cartão A,F,V,E,K,L,M
		/// </summary>
		/// <param name="mode"></param>
		/// <returns></returns>
		string GetModeCard(enum_Automacao_SmModoListaNegra mode);

		#endregion



	}
}
