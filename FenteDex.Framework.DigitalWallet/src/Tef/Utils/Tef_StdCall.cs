namespace FenteDex.Framework.DigitalWallet.Tef.Utils
{
    using InfraStandard.Commons.Extensions;
    using InfraStandard.Proxy;
    using InfraStandard.StdCall;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using FenteDex.Framework.InfraStandard.Commons.Enumerators;

    /// <summary>
    /// Binds the exported functions of the card-payment driver to typed delegates and exposes one
    /// wrapper per function. Every wrapper returns what ExecuteMethod gives back for the call and
    /// does not check the code itself. The only per-instance state is IsSaveLog, so no transaction
    /// state is kept here between calls.
    /// </summary>
    public sealed class Tef_StdCall : StdCall_LibraryHandle
    {
        #region Propriedades

        /// <summary>
        /// Set once in the constructor and never changed afterwards, so logging is on or off for
        /// the whole lifetime of the instance.
        /// </summary>
        private bool IsSaveLog { get; set; }

        #endregion

        /// <summary>
        /// Construtor da classe Tef_StdCall
        /// </summary>
        /// <param name="dllPath">Caminho da Dll de comunicação do TEF</param>
        /// <param name="isSaveLog">Se a DLL deve gerar LOGS?</param>
        public Tef_StdCall(string dllPath, bool isSaveLog) : base(dllPath)
        {
            // Only ContinuaFuncaoSiTefInterativo calls WritLog, so this flag has no effect on any
            // other wrapper.
            this.IsSaveLog = isSaveLog;

            //mapeia as funções existentes
            this.AddMethod<Delegates.ConfiguraIntSiTefInterativo>("ConfiguraIntSiTefInterativo");
            // Each string is the exported function name looked up in the DLL, and it has to match
            // that export exactly, including case. The wrappers below look a function up by
            // delegate type alone, with no name, so each type here is paired with exactly one
            // export.
            this.AddMethod<Delegates.ConfiguraIntSiTefInterativoEx>("ConfiguraIntSiTefInterativoEx");
            this.AddMethod<Delegates.ContinuaFuncaoSiTefInterativo>("ContinuaFuncaoSiTefInterativo");
            this.AddMethod<Delegates.CorrespondenteBancarioSiTefInterativo>("CorrespondenteBancarioSiTefInterativo");
            this.AddMethod<Delegates.DescarregaMensagens>("DescarregaMensagens");
            this.AddMethod<Delegates.EscreveMensagemPermanentePinPad>("EscreveMensagemPermanentePinPad");
            this.AddMethod<Delegates.FinalizaFuncaoSiTefInterativo>("FinalizaFuncaoSiTefInterativo");
            this.AddMethod<Delegates.IniciaFuncaoSiTefInterativo>("IniciaFuncaoSiTefInterativo");
            this.AddMethod<Delegates.LeCartaoSeguro>("LeCartaoSeguro");
            this.AddMethod<Delegates.LeSenhaDireto>("LeSenhaDireto");
            this.AddMethod<Delegates.LeSenhaInterativo>("LeSenhaInterativo");
            this.AddMethod<Delegates.LeSimNaoPinPad>("LeSimNaoPinPad");
            this.AddMethod<Delegates.LeTrilha3>("LeTrilha3");
            this.AddMethod<Delegates.KeepAlivePinPad>("KeepAlivePinPad");
            this.AddMethod<Delegates.ObtemDadoPinPadDiretoEx>("ObtemDadoPinPadDiretoEx");
            // ObtemDadoPinPadDiretoExA is a separate export with an extra leading Resultado
            // argument, not another name for ObtemDadoPinPadDiretoEx.
            this.AddMethod<Delegates.ObtemDadoPinPadDiretoExA>("ObtemDadoPinPadDiretoExA");
            this.AddMethod<Delegates.ObtemInformacoesPinPad>("ObtemInformacoesPinPad");
            this.AddMethod<Delegates.ObtemQuantidadeTransacoesPendentes>("ObtemQuantidadeTransacoesPendentes");
            this.AddMethod<Delegates.ObtemVersao>("ObtemVersao");
            this.AddMethod<Delegates.ValidaCampoCodigoEmBarras>("ValidaCampoCodigoEmBarras");
            this.AddMethod<Delegates.VerificaPresencaPinPad>("VerificaPresencaPinPad");
        }

        /// <summary>
        /// Configuração do sitef interativo.
        /// Esta rotina deve ser chamada antes das funções de venda e/ou administrativas. Para configuração do sitef interativo, esta função deve ser chamada necessariamente antes da função de inicialização da operação. Caso contrário a inicialização falhará retornando o código 1.
        /// Caso ocorram problemas em qualquer operação e seja retornado o código -4 (Erro de Acesso ao SiTef), esta função deve ser chamada para reconfigurar a integração com a TEF em dialogo.
        /// </summary>
        /// <param name="IPSiTef">IP do SiTef (ip1;ip2;ip3) ou caminho onde estão os arquivos de controle caso estejá utilizando
        /// a TEF DIAL.</param>
        /// <param name="IdLoja">Loja cadastrada no CELEPAR/SERPRO</param>
        /// <param name="IdTerminal">Número de Série do POS</param>
        /// <param name="Reservado">Campo reservado, deve ser passado nulo.</param>
        /// <returns>0 = ok</returns>
        public int ConfiguraIntSiTefInterativo(string IPSiTef, string IdLoja, string IdTerminal, string Reservado)
        {
            Delegates.ConfiguraIntSiTefInterativo funcaoTef = this.GetMethod<Delegates.ConfiguraIntSiTefInterativo>();

            // The delegate is fetched first and the call is routed through ExecuteMethod rather
            // than invoked directly, so whatever the base class does around a call applies to
            // every export alike.
            return this.ExecuteMethod(() =>
            {
                // Each string goes through ToEncodeDefault and is then marshalled as LPStr, a
                // single-byte null-terminated copy. Reservado is encoded like the other arguments.
                return funcaoTef(IPSiTef.ToEncodeDefault(), IdLoja.ToEncodeDefault(), IdTerminal.ToEncodeDefault(), Reservado.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Configuração do sitef interativo.
        /// Esta rotina deve ser chamada antes das funções de venda e/ou administrativas. Para configuração do sitef interativo, esta função deve ser chamada necessariamente antes da função de inicialização da operação. Caso contrário a inicialização falhará retornando o código 1.
        /// Caso ocorram problemas em qualquer operação e seja retornado o código -4 (Erro de Acesso ao SiTef), esta função deve ser chamada para reconfigurar a integração com a TEF em dialogo.
        /// </summary>
        /// <param name="IPSiTef">IP do SiTef (ip1;ip2;ip3) ou caminho onde estão os arquivos de controle caso estejá utilizando
        /// a TEF DIAL.</param>
        /// <param name="IdLoja">Loja cadastrada no CELEPAR/SERPRO</param>
        /// <param name="IdTerminal">Número de Série do POS</param>
        /// <param name="Reservado">0 = Não gera log.
        /// 1 = Gera log da configuração 
        /// 2 = Grava os nomes das tabelas e os dados das transações. (Demo Delphi)</param>
        /// <param name="ParametrosAdicionais">Parâmetros adicionais. Funcões de administração (59)
        /// "5;001;NR010000706629;2077527;4416417;3;"  75= LE TRILHA 2 PREFERENCIAL POS (solicita cartão)
        /// prenche somente os campos 3 e 5 e deixa os demais nulos.</param>
        /// <returns>0 = ok</returns>
        public int ConfiguraIntSiTefInterativoEx(string IPSiTef, string IdLoja, string IdTerminal, short Reservado, string ParametrosAdicionais)
        {
            Delegates.ConfiguraIntSiTefInterativoEx funcaoTef = this.GetMethod<Delegates.ConfiguraIntSiTefInterativoEx>();

            return this.ExecuteMethod(() =>
            {
                // Reservado here is a short passed by value, unlike the string of the same name in
                // ConfiguraIntSiTefInterativo; the parameter docs list 0, 1 and 2 as its values.
                return funcaoTef(IPSiTef.ToEncodeDefault(), IdLoja.ToEncodeDefault(), IdTerminal.ToEncodeDefault(), Reservado, ParametrosAdicionais.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Função que deve ser chamada após o retorno da função IniciaFuncaoSiTefInterativo, para dar prosseguimento a comunicação com o SiTef.
        /// Esta função deve ser chamada enquanto a função IniciaFuncaoSiTefInterativo ou a ContinuaFuncaoSiTefInterativo anterior retornar valores maiores que 10000.
        /// </summary>
        /// <param name="interatividade">Dados de prosseguimento da comunicação com a TEF.</param>
        /// <returns>Retorna 0 em caso de sucesso, caso contrário retorna o código de erro.</returns>
        public int ContinuaFuncaoSiTefInterativo(Proxy_Tef interatividade)
        {
            // These locals are read again after the lambda, so they need a starting value. That
            // value only feeds the input log; the call replaces it through the out arguments, and
            // the result is copied back to the proxy afterwards.
            int Comando = interatividade.Proximo;
            long TipoCampo = interatividade.TipoCampo;
            short TamMinimo = interatividade.TamanhoMinimo;
            short TamMaximo = interatividade.TamanhoMaximo;
            // The buffer is decoded as UTF-8, NUL bytes are removed and surrounding whitespace is
            // trimmed, so "ABC" followed by zero padding is logged as "ABC".
            string Buffer = Encoding.UTF8.GetString(interatividade.ValorBuffer).Replace("\0", "").Trim();

            // The input entry is written before the delegate is fetched, so it appears even when
            // fetching the delegate or making the call fails.
            this.WritLog("ContinuaFuncaoSiTefInterativo", true, new
            {
                Comando = Comando,
                TipoCampo = TipoCampo,
                TamMinimo = TamMinimo,
                TamMaximo = TamMaximo,
                Buffer = Buffer,
            });

            // The proxy is the only state carried from one call to the next; this class keeps
            // nothing per transaction.
            Delegates.ContinuaFuncaoSiTefInterativo funcaoTef = this.GetMethod<Delegates.ContinuaFuncaoSiTefInterativo>();

            int retorno = this.ExecuteMethod(() =>
            {
                // ValorBuffer is both input and output. The same array is passed in and decoded
                // again afterwards, and TamBuffer is always its full Length, so resizing the array
                // changes the size reported to the driver. Continuar is passed through unchanged
                // as Continua.
                return funcaoTef(out Comando, out TipoCampo, out TamMinimo, out TamMaximo, interatividade.ValorBuffer, interatividade.ValorBuffer.Length, interatividade.Continuar);
            });

            // Copied back unconditionally, whatever retorno is, so after the call the proxy holds
            // the last out values from the driver.
            interatividade.Proximo = Comando;
            interatividade.TipoCampo = TipoCampo;
            interatividade.TamanhoMinimo = TamMinimo;
            interatividade.TamanhoMaximo = TamMaximo;
            // Decoded from the same array after the call, so Mensagem holds what the driver left
            // there, with NUL padding and outer whitespace removed. An all-zero buffer gives an
            // empty Mensagem.
            interatividade.Mensagem = Encoding.UTF8.GetString(interatividade.ValorBuffer).Replace("\0", "").Trim();

            // The decoded message is passed as parametro, so in the output entry it becomes the
            // Buffer line, and that line is left out when the message is empty.
            this.WritLog(
                interatividade.Mensagem,
                false, new
                {
                    Comando = Comando,
                    TipoCampo = TipoCampo,
                    TamMinimo = TamMinimo,
                    TamMaximo = TamMaximo
                });

            // retorno is returned without inspection; deciding whether to call again is left to
            // the caller.
            return retorno;
        }

        /// <summary>
        /// Função que efetua a venda diretamente nos correspondentes bancários. Para que isto possa ser feito, o sistema deve esta configurado com o código de loja e código de terminal destinados a correspondente bancário, caso contrário a transação será desfeita e será retornado o erro -35. 
        /// </summary>
        /// <param name="CupomFiscal">Número da Venda</param>
        /// <param name="DataFiscal">Data da Venda</param>
        /// <param name="Horario">Horário da Venda</param>
        /// <param name="Operador">Nome do Operador</param>
        /// <param name="ParamAdic">
        /// CNPJ do correspondente (Apenas para correspondente Cielo/Rede)
        /// CPF do Operador (Apenas para correspondente Cielo/Rede)
        /// Código da rede do correspondente (Apenas para correspondente Cielo/Rede)
        /// </param>
        public int CorrespondenteBancarioSiTefInterativo(string CupomFiscal, string DataFiscal, string Horario, string Operador, string ParamAdic)
        {
            Delegates.CorrespondenteBancarioSiTefInterativo funcaoTef = this.GetMethod<Delegates.CorrespondenteBancarioSiTefInterativo>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(CupomFiscal.ToEncodeDefault(), DataFiscal.ToEncodeDefault(), Horario.ToEncodeDefault(), Operador.ToEncodeDefault(), ParamAdic.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Descarrega as telas, após essa chamada, nada mais pode ser exibido no pinpad(nem mesmo as mensagens de Propaganda).
        /// </summary>
        /// <returns>0 = OK</returns>
        public int DescarregaMensagens()
        {
            Delegates.DescarregaMensagens funcaoTef = this.GetMethod<Delegates.DescarregaMensagens>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef();
            });
        }

        /// <summary>
        /// Esta função escreve uma mensagem, no visor (4 linhas de 20 colunas) do PinPad e permanece escrita no visor nas demais operações. Esta mensagem não é sobrescrita pelas mensagens automáticas da TEF e nem de propagandas do PinPad. Se esta mensagem for substituída, ela apenas sofrerá alterações dinâmicas incluídas através da opção mensagem dinâmica. Seu uso serve para apresentar campanhas promocionais entre outros, pois permite validar campos do PinPad.
        /// </summary>
        /// <param name="Mensagem">Mensagem que ficará fixa no visor do PinPad.</param>
        /// <returns>0 = OK</returns>
        public int EscreveMensagemPermanentePinPad(string Mensagem)
        {
            Delegates.EscreveMensagemPermanentePinPad funcaoTef = this.GetMethod<Delegates.EscreveMensagemPermanentePinPad>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(Mensagem.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Função deve ser chamada para efetiva o término da função SiTef e para liberar recursos alocados durante operações efetuadas.
        /// Em todos as operações ela deve ser chamada, mesmo quando as funções ProximoRegistroTransacaoSiTef ou ResultadoGerencialSiTef tenham resultado diferente de 10000.
        /// Na função deve ser informada se naquela operação a transação foi confirmada ou não. Para confirmar a transação deve ser passado o parâmetro 0, caso contrário procurar o motivo no log do TefDemo.log.
        /// </summary>
        /// <param name="Confirma">Se transação foi confirmada, passar 0 ou 1. Para restaurar o valor da venda no caso de pagamento recusado ou transação desfeita.
        /// 0 = Confirma Venda
        /// 1 = Desfaz Venda
        /// 2 = Reenvia Venda         
        /// </param>
        /// <param name="CupomFiscal">Número do cupom</param>
        /// <param name="DataFiscal">Data da venda, no formato AAAAMMDD</param>
        /// <param name="HoraFiscal">Hora da venda, no formato HHMMSS</param>
        /// <param name="ParamAdic">Parâmetros adicionais</param>
        /// <returns>0 = Ok.
        /// Indica que a finalização foi efetuada.
        /// -3002 = ParamAdic inválido.
        /// Indica que o parâmetro adicional de finalização não foi passado corretamente.
        /// </returns>
        public int FinalizaFuncaoSiTefInterativo(short Confirma, string CupomFiscal, string DataFiscal, string HoraFiscal, string ParamAdic)
        {
            Delegates.FinalizaFuncaoSiTefInterativo funcaoTef = this.GetMethod<Delegates.FinalizaFuncaoSiTefInterativo>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(Confirma, CupomFiscal.ToEncodeDefault(), DataFiscal.ToEncodeDefault(), HoraFiscal.ToEncodeDefault(), ParamAdic.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Atenção: Esta é a função principal, através dela são enviadas as operações que serão realizadas, é preciso enviar tantos parâmetros quanto forem necessários para cada operação.
        /// Esta função deve ser chamada para iniciar uma transação para a TEF, como por exemplo uma venda, um cancelamento, um serviço de consulta do tipo CPF. Após a chamada desta função a aplicação deve efetuar chamadas a função ContinuaFuncaoSiTefInterativo enquanto esta retornar um comando maior que 10000.
        /// </summary>
        /// <param name="Funcao">Código da função
        ///         0 = Cartão Débito ou Crédito
        ///         1 = Carteiras Virtuais
        ///         2 = Função ADM
        ///         3 = Cancelamento
        ///         4 = Cartão Debito
        ///         5 = Cartão Crédito
        ///         6 = Carteiras Virtuais Light
        ///         15 = Pagamento de Contas
        ///         16 = Consulta CPF
        ///         20 = COBAN
        ///         28 = Pré-Venda
        ///         38 = Corban
        ///         39 = Reversão
        ///         46 = Saque com Cartão
        ///         123 = Obtenção de Número, Cupom e Data Gerenciais
        ///         See: http://www.sitef.com.br/resources/downloads/INSTALL_SITEF.pdf
        /// </param>
        /// <param name="Valor">Valor da transação em centavos. Deve ser maior que zero.</param>
        /// <param name="CupomFiscal">Número do Cupom Fiscal</param>
        /// <param name="DataFiscal">Data do cupom fiscal</param>
        /// <param name="HoraFiscal">Hora do cupom fiscal</param>
        /// <param name="Operador">Operador</param>
        /// <param name="ParamAdic">Possibilita alterações e customizações no funcionamento da CliSiTef.
        /// '5;001;NR010000706629;2077527;4416417;3;' 5= LE TRILHA 2 PREFERENCIAL POS e chama a LEITURA DO CHIP
        /// prenche somente os campos 3 e 5 e deixa os demais nulos.
        /// https://www.sitef.com.br/resources/downloads/INSTALL_SITEF.pdf (Página 107)
        /// </param>
        /// <returns>0 = Ok
        ///         Indica que a inicialização da função foi efetuada.
        ///         -2 = Valor inválido
        ///         Valor zerado não pode ser passado.
        ///         -3 = ERROOPERADOR
        ///         Operador não pode ser nulo
        ///         -5 = ERROFUNCAO. Função inválida passada como parâmetro
        ///         Serviço desejado não é reconhecido como válido
        ///         </returns>
        public int IniciaFuncaoSiTefInterativo(int Funcao, string Valor, string CupomFiscal, string DataFiscal, string HoraFiscal, string Operador, string ParamAdic)
        {
            Delegates.IniciaFuncaoSiTefInterativo funcaoTef = this.GetMethod<Delegates.IniciaFuncaoSiTefInterativo>();

            return this.ExecuteMethod(() =>
            {
                // Funcao goes by value as an int; Valor is declared as a string in the delegate,
                // so this wrapper does no numeric conversion on it.
                return funcaoTef(Funcao, Valor.ToEncodeDefault(), CupomFiscal.ToEncodeDefault(), DataFiscal.ToEncodeDefault(), HoraFiscal.ToEncodeDefault(), Operador.ToEncodeDefault(), ParamAdic.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua a leitura segura do cartão em terminais configurados para tal e com PinPad de leitura em linha, neste caso o número do cartão em claro ou o código da senha do cliente não podem trafegar. 
        /// </summary>
        public int LeCartaoSeguro(string Mensagem)
        {
            Delegates.LeCartaoSeguro funcaoTef = this.GetMethod<Delegates.LeCartaoSeguro>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(Mensagem.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua a leitura da senha do cliente direto no PinPad, podendo a operação da senha estar aberta ou ser criptografada. Para criptografada, deve-se acessar a Central CELEPAR/SERPRO, cadastrar uma chave pública e salvar o ID da sessão da chave. Esta chave só poderá ser decodificada pela solução web da CELEPAR/SERPRO com sua chave privada. 
        /// </summary>
        /// <param name="ChaveSeguranca">Fatores de segurança para criptografia</param>
        /// <param name="SenhaCliente">Retorna os valores da senha captada.</param>
        public int LeSenhaDireto(string ChaveSeguranca, string SenhaCliente)
        {
            Delegates.LeSenhaDireto funcaoTef = this.GetMethod<Delegates.LeSenhaDireto>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(ChaveSeguranca.ToEncodeDefault(), SenhaCliente.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua leitura da senha numérica somente pelo PinPad. 
        /// </summary>
        /// <param name="mensagem">Retorna os valores da senha captada.</param>
        /// <returns>0= Ok 
        ///         -1 = Não foi possível localizar o PINPAD. 
        ///         -2 = Comunicação interrompida com o PINPAD. </returns>
        public int LeSenhaInterativo(string mensagem)
        {
            Delegates.LeSenhaInterativo funcaoTef = this.GetMethod<Delegates.LeSenhaInterativo>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(mensagem.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua leitura de resposta Sim ou Não (3=Sim 4=Não 0=Voltar) no PinPad. Deve-se chamar a função que escreve mensagem permanente no PinPad ANTES, pois ela não escreve nada no PinPad. 
        /// </summary>
        public int LeSimNaoPinPad(string Mensagem)
        {
            Delegates.LeSimNaoPinPad funcaoTef = this.GetMethod<Delegates.LeSimNaoPinPad>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(Mensagem.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua a leitura da trilha 3 do cartão chip através do pinpad.
        /// O valor capturado só pode ser usado para alimentar o campo Trilha 3 preferencial em outro parametro para cliente da Tesouraria, caso contrário pode ser usado por outro comércio.
        /// </summary>
        /// <param name="Mensagem">Mensagem que é escrita no pinpad.</param>
        public int LeTrilha3(string Mensagem)
        {
            Delegates.LeTrilha3 funcaoTef = this.GetMethod<Delegates.LeTrilha3>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(Mensagem.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Efetua o envio de Keep Alive para o PinPad, enviando o Keep Alive neste ponto o tempo de ociosidade do PinPad são reiniciados.
        /// </summary>
        public int KeepAlivePinPad()
        {
            Delegates.KeepAlivePinPad funcaoTef = this.GetMethod<Delegates.KeepAlivePinPad>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef();
            });
        }

        /// <summary>
        /// Efetua a leitura de dados através do pinpad.
        /// Esta rotina serve para ler valores, ou senhas, digitadas pelo usuário.
        /// A finalidade principal desta função é ler informações numéricas seguras.
        /// </summary>
        /// <param name="ChaveAcesso">
        /// Para uso geral a chave deve ser vazia. Ou utilize o código da IntPos. Não tem relação com o SoftwareHouse!
        /// 1 = IntPos Secure Driver - Criptografia padrão do programa, irá emitir o serial number KSN e aguardar o recebimento do TR-34 ou chave manual que será usada.
        /// 2 = IntPos Key Driver - Utiliza um KEK fixo e uma rotina antiga que não usa o KSN. A Getnet recomendou trocar!
        /// 3 = IntPos Simple Driver - Não faz criptografia e usa apenas o uso do PAN mascaro e embaralhamento dos teclados.
        /// 4 = IntPos ECB Driver - Utiliza um KEK fixo e 3DES no modo ECB. A getnet recomendou trocar!
        /// 5 = IntPos Custom Driver - Não faz criptografia e está aberto para alteração do código fonte.
        /// </param>
        /// <param name="Identificador">Define o target da função. Dependendo do comando que se envia, há necessidade de se utilizar uma forma específica de requisição. O comando 14045 !kd, todos itens devem utliziar o identificador GE-comandoxxy
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2
        ///         Opções básicas de custos pesquisa:
        ///         B01_GE-DEBIN_BIN_QUERY_1
        ///         B01_GE-TEFDCB_BIN_QUERY_1
        ///         </param>
        /// <param name="Entrada">Define o que será enviado para ser decodificado no PinPad.
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2</param>
        /// <param name="Saida">Resultado Final.
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2</param>
        /// <returns>
        ///  0 – Dados obtidos com sucesso
        /// -1 – Sem Resposta do PinPad
        /// -2 – Sem Comunicaçao com Pinpad
        /// -3 – PinPad Aberto Em Outro Programa
        /// -4 – PinPad Sem Conteúdo para ser Obtido, Verficar Dado "CampoASerDigitado" (Tipo Númerico, Data, Validade de Cartão de Crédito)
        /// -7 – Operação cancelada
        /// -8 – Sem interação com Pinpad devido a entrada ter sido enviada erroneamente
        /// -9 – Comando incompleto retornando erro
        /// -10 – Comprimento inválido
        /// -11 – Erro Interno do PinPad
        /// -12 – Escolha (Identificador) inválida do dado a ser digitado(Cartão de Crédito, Data, Validade etc.)
        /// -13 – Erro em algum parâmetro informado na Entrada(entrada está coerente)
        /// -14 – Valor da entrada está em formato inválido ou a chave digitada está incorreta
        /// -15 – Digitações insuficientes (no caso de digitação de nome do titular, precisa-se digitar no mínimo 10 caracteres)
        /// -16 – Falha ao tentar carregar a biblioteca IntPosCom.dll
        /// -17 – Falha ao tentar carregar a biblioteca do PinPad
        /// -18 – Função não implementada pelo PinPad
        /// -19 – Sem tipo de conexão padrão informado
        /// Observação: Todos erros acima de -4 realizarão o processo de ReceberResultadoEColetarProximoMenu que encerra a requisição TEF.
        /// Pode ser indicado pelo Status -99, aguarde o status voltar a -1 para enviar uma nova requisição.
        /// </returns>
        public int ObtemDadoPinPadDiretoEx(string ChaveAcesso, string Identificador, string Entrada, ref string Saida)
        {
            // Saida goes through a local because the delegate takes it by ref as VBByRefStr, which
            // lets the callee change the string; the local is then assigned back to the caller's
            // variable.
            var params_saida = Saida.ToEncodeDefault();
            Delegates.ObtemDadoPinPadDiretoEx funcaoTef = this.GetMethod<Delegates.ObtemDadoPinPadDiretoEx>();
            // result is not looked at before Saida is copied back, so callers must test the return
            // code before trusting Saida.
            var result = this.ExecuteMethod(() =>
            {
                return funcaoTef(ChaveAcesso.ToEncodeDefault(), Identificador.ToEncodeDefault(), Entrada.ToEncodeDefault(), ref params_saida);
            });

            // Written back whatever the return code, so on failure Saida holds whatever the driver
            // left in the string, or the encoded input if it changed nothing.
            Saida = params_saida;
            return result;
        }

        /// <summary>
        /// Efetua o envio de comandos diretamente ao PinPad e retorna a resposta diretamente do PinPad. Para uso geral a chave deve ser vazia ou utilize o código da IntPos. Não tem relação com o SoftwareHouse!
        /// </summary>
        /// <param name="Resultado">Resultado            
        ///         HEXOK = Comando HEX retornado do PinPad.
        ///         </param>
        /// <param name="ChaveAcesso">Para uso geral a chave deve ser vazia. Ou utilize o código da IntPos. Não tem relação com o SoftwareHouse!
        ///         1 = IntPos Secure Driver - Criptografia padrão do programa, irá emitir o serial number KSN e aguardar o recebimento do TR-34 ou chave manual que será usada.                
        ///         2 = IntPos Key Driver - Utiliza um KEK fixo e uma rotina antiga que não usa o KSN. A Getnet recomendou trocar!                
        ///         3 = IntPos Simple Driver - Não faz criptografia e usa apenas o uso do PAN mascaro e embaralhamento dos teclados.                
        ///         4 = IntPos ECB Driver - Utiliza um KEK fixo e 3DES no modo ECB. A getnet recomendou trocar!                
        ///         5 = IntPos Custom Driver - Não faz criptografia e está aberto para alteração do código fonte.
        ///         </param>
        /// <param name="Identificador">Define o target da função. Dependendo do comando que se envia, há necessidade de se utilizar uma forma específica de requisição. O comando 14045 !kd, todos itens devem utliziar o identificador GE-comandoxxy
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2
        ///         Opções básicas de custos pesquisa:
        ///         B01_GE-DEBIN_BIN_QUERY_1
        ///         B01_GE-TEFDCB_BIN_QUERY_1
        ///         </param>
        /// <param name="Entrada">Define o que será enviado para ser decodificado no PinPad.
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2
        ///         </param>
        /// <param name="Saida">Resultado Final.
        ///         Comando hexa decodificado
        ///         Exemplo: GE-GERENCIALPINPAD_0700_TEFDCB_2
        ///         </param>
        /// <returns>            
        /// 0 – Dados obtidos com sucesso
        ///-1 – Sem Resposta do PinPad
        ///-2 – Sem Comunicaçao com Pinpad
        ///-3 – PinPad Aberto Em Outro Programa
        ///-4 – PinPad Sem Conteúdo para ser Obtido, Verficar Dado "CampoASerDigitado" (Tipo Númerico, Data, Validade de Cartão de Crédito)
        ///-7 – Operação cancelada
        ///-8 – Sem interação com Pinpad devido a entrada ter sido enviada erroneamente
        ///-9 – Comando incompleto retornando erro
        ///-10 – Comprimento inválido
        ///-11 – Erro Interno do PinPad
        ///-12 – Escolha (Identificador) inválida do dado a ser digitado(Cartão de Crédito, Data, Validade etc.)
        ///-13 – Erro em algum parâmetro informado na Entrada(entrada está coerente)
        ///-14 – Valor da entrada está em formato inválido ou a chave digitada está incorreta
        ///-15 – Digitações insuficientes (no caso de digitação de nome do titular, precisa-se digitar no mínimo 10 caracteres)
        ///-16 – Falha ao tentar carregar a biblioteca IntPosCom.dll
        ///-17 – Falha ao tentar carregar a biblioteca do PinPad
        ///-18 – Função não implementada pelo PinPad
        ///-19 – Sem tipo de conexão padrão informado
        ///Observação: Todos erros acima de -4 realizarão o processo de ReceberResultadoEColetarProximoMenu que encerra a requisição TEF.
        ///Pode ser indicado pelo Status -99, aguarde o status voltar a -1 para enviar uma nova requisição.
        ///</returns>
        public int ObtemDadoPinPadDiretoExA(string Resultado, string ChaveAcesso, string Identificador, string Entrada, ref string Saida)
        {
            // Same ref handling as ObtemDadoPinPadDiretoEx; Resultado is an extra input sent
            // first, and only Saida comes back.
            var params_saida = Saida.ToEncodeDefault();
            Delegates.ObtemDadoPinPadDiretoExA funcaoTef = this.GetMethod<Delegates.ObtemDadoPinPadDiretoExA>();

            var result = this.ExecuteMethod(() =>
            {
                return funcaoTef(Resultado.ToEncodeDefault(), ChaveAcesso.ToEncodeDefault(), Identificador.ToEncodeDefault(), Entrada.ToEncodeDefault(), ref params_saida);
            });

            // Assigned back regardless of result, as in ObtemDadoPinPadDiretoEx.
            Saida = params_saida;
            return result;
        }

        /// <summary>
        /// Obtem as informações do PinPad.
        /// </summary>
        /// <param name="InfoPinPad">String com resposta</param>
        /// <returns>0 - Ok. Indica que o modelo e a versão do PinPad foram obtidos com sucesso
        ///-1 - PinPad não encontrado
        ///-2 - Tentativa de reconexão com o PinPad. Como o TEF não sabe por quanto tempo a comunicação esteve perdida, ele por segurança efetua a reconfiguração do PinPad que é lenta, esse erro será quando a conexão foi re-estabelarecida, mas deve ser ignorada pela aplicação. As próximas chamadas do DLL retornarão 0 ou -1.</returns>
        public int ObtemInformacoesPinPad(string InfoPinPad)
        {
            Delegates.ObtemInformacoesPinPad funcaoTef = this.GetMethod<Delegates.ObtemInformacoesPinPad>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(InfoPinPad.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Obtem a quantidade de transações pendentes realizadas por CupomFiscal e DataFiscal.
        /// </summary>
        /// <param name="DataFiscal">Data do cupom.Formato AAAAMMDD</param>
        /// <param name="CupomFiscal">Número do Cupom Fiscal</param>
        /// <returns>Retorna quantidade de trasações pendentes no SiTef</returns>
        public int ObtemQuantidadeTransacoesPendentes(string DataFiscal, string CupomFiscal)
        {
            Delegates.ObtemQuantidadeTransacoesPendentes funcaoTef = this.GetMethod<Delegates.ObtemQuantidadeTransacoesPendentes>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef(DataFiscal.ToEncodeDefault(), CupomFiscal.ToEncodeDefault());
            });
        }

        /// <summary>
        /// Obtem a versão da CliSiTef. Esta função pode ser chamada a qualquer momento.
        /// </summary>
        /// <param name="VersaoCliSiTef">Versão da CliSiTef.</param>
        /// <param name="VersaoCliSiTefI">Versão da CliSiTefi.</param>
        /// <returns>0= Ok
        /// Indica que a versão foi retornada com sucesso nas variáveis Versao e VersaoCliSiTefI.</returns>
        public int ObtemVersao(ref string VersaoCliSiTef, ref string VersaoCliSiTefI)
        {
            // These encoded values never reach the driver: the delegate declares both arguments
            // out, so the call replaces them. They are set here only so the locals count as
            // assigned when read after the lambda.
            var params_VersaoCliSiTef = VersaoCliSiTef.ToEncodeDefault();
            var params_VersaoCliSiTefI = VersaoCliSiTefI.ToEncodeDefault();

            Delegates.ObtemVersao funcaoTef = this.GetMethod<Delegates.ObtemVersao>();

            var result = this.ExecuteMethod(() =>
            {
                return funcaoTef(out params_VersaoCliSiTef, out params_VersaoCliSiTefI);
            });

            // Both ref arguments take the out values from the call even when result is nonzero.
            VersaoCliSiTef = params_VersaoCliSiTef;
            VersaoCliSiTefI = params_VersaoCliSiTefI;

            return result;
        }

        /// <summary>
        /// Faz validação de código de barras e retorna o tipo de código de barras.
        /// </summary>
        /// <param name="Tipo">1=Código de barras, 2=Código de barras de fatura, 3=Código de barras de arrecadação, 4=Código de barras de transito, 5=Código de barras de convênio, 6=Código de barras genérico</param>
        public int ValidaCampoCodigoEmBarras(string Dados, ref short Tipo)
        {
            // Tipo is copied in only so the local counts as assigned when it is read after the
            // lambda; the delegate takes it as out, so its incoming value never reaches the
            // driver.
            short params_tipo = Tipo;

            Delegates.ValidaCampoCodigoEmBarras funcaoTef = this.GetMethod<Delegates.ValidaCampoCodigoEmBarras>();

            var result = this.ExecuteMethod(() =>
            {
                return funcaoTef(Dados.ToEncodeDefault(), out params_tipo);
            });

            // Copied back whatever the result, so on failure Tipo holds whatever the driver left
            // in the out argument.
            Tipo = params_tipo;

            return result;
        }

        /// <summary>
        /// Função que permite ao operador do caixa verificar a presença do PinPad, esta função deve ser chamada antes de iniciar qualquer requisição pelo PDV.
        /// </summary>
        public int VerificaPresencaPinPad()
        {
            Delegates.VerificaPresencaPinPad funcaoTef = this.GetMethod<Delegates.VerificaPresencaPinPad>();

            return this.ExecuteMethod(() =>
            {
                return funcaoTef();
            });
        }

        #region [ AUXILIARES ]

        /// <summary>
        /// Salvar arquivo de LOG para situações de erro.
        /// </summary>
        private void WritLog(string parametro, bool IsInput, object values)
        {
            // When logging is off nothing is built, so the reflection below costs nothing in
            // normal runs.
            if (IsSaveLog)
            {
                //monta as variaveis
                var sb = new StringBuilder();
                // The field names in the log are the property names of the anonymous object built
                // at the call site, so renaming them there renames them in the log.
                foreach (PropertyInfo property in values.GetType().GetProperties())
                {
                    var value = property.GetValue(values, null).ToString();
                    // Only empty strings are skipped, such as a blank Buffer; numeric zero still
                    // prints as "0".
                    if (!string.IsNullOrEmpty(value))
                    {
                        // The separator is added only once something has already been written, so
                        // three values give "Comando=21; TamMinimo=1; TamMaximo=4" with no leading
                        // "; ".
                        sb.Append($"{(string.IsNullOrEmpty(sb.ToString()) ? string.Empty : "; ")}{property.Name}={value}");
                    }
                }

                var saida = new StringBuilder();
                // Only input entries carry the timestamp and the function name, so an output entry
                // can be matched to its call only by its position in the log.
                if (IsInput)
                {
                    saida.AppendLine($"     Data: {DateTime.Now:dd/MM/yyyy HH:mm:ss}");
                    saida.AppendLine($"   Função: {parametro}");
                    saida.Append($"  Entrada: [{sb}]");
                }
                else
                {
                    saida.AppendLine($"    Saida: [{sb}]");

                    // In output entries parametro carries the decoded message, not a function
                    // name.
                    if (!string.IsNullOrEmpty(parametro))
                        saida.AppendLine($"   Buffer: [{parametro}]");
                }

                //gera o log
                InfraStandard.Commons.Utility_Events.SaveLogsTef(saida.ToString());
            }
        }

        #endregion

        #region [ DELEGATES ]

        /// <summary>
        /// Delegate signatures for the exports mapped in the constructor. All of them use StdCall,
        /// and every string argument with MarshalAs is LPStr. A signature that differs from the
        /// export in argument count, argument size or calling convention can corrupt the call
        /// instead of failing with an error.
        /// </summary>
        private class Delegates
        {

            /// <summary>
            /// Configuração do sitef interativo.
            /// Esta rotina deve ser chamada antes das funções de venda e/ou administrativas. Para configuração do sitef interativo, esta função deve ser chamada necessariamente antes da função de inicialização da operação. Caso contrário a inicialização falhará retornando o código 1.
            /// Caso ocorram problemas em qualquer operação e seja retornado o código -4 (Erro de Acesso ao SiTef), esta função deve ser chamada para reconfigurar a integração com a TEF em dialogo.
            /// </summary>
            /// <param name="IPSiTef">IP do SiTef (ip1;ip2;ip3) ou caminho onde estão os arquivos de controle caso estejá utilizando
            /// a TEF DIAL.</param>
            /// <param name="IdLoja">Loja cadastrada no CELEPAR/SERPRO</param>
            /// <param name="IdTerminal">Número de Série do POS</param>
            /// <param name="Reservado">Campo reservado, deve ser passado nulo.</param>
            /// <returns>0 = ok</returns>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ConfiguraIntSiTefInterativo(
                [MarshalAs(UnmanagedType.LPStr)] string IPSiTef,
                [MarshalAs(UnmanagedType.LPStr)] string IdLoja,
                [MarshalAs(UnmanagedType.LPStr)] string IdTerminal,
                [MarshalAs(UnmanagedType.LPStr)] string Reservado);

            /// <summary>
            /// Configuração do sitef interativo.
            /// Esta rotina deve ser chamada antes das funções de venda e/ou administrativas. Para configuração do sitef interativo, esta função deve ser chamada necessariamente antes da função de inicialização da operação. Caso contrário a inicialização falhará retornando o código 1.
            /// Caso ocorram problemas em qualquer operação e seja retornado o código -4 (Erro de Acesso ao SiTef), esta função deve ser chamada para reconfigurar a integração com a TEF em dialogo.
            /// </summary>
            /// <param name="IPSiTef">IP do SiTef (ip1;ip2;ip3) ou caminho onde estão os arquivos de controle caso estejá utilizando
            /// a TEF DIAL.</param>
            /// <param name="IdLoja">Loja cadastrada no CELEPAR/SERPRO</param>
            /// <param name="IdTerminal">Número de Série do POS</param>
            /// <param name="Reservado">0 = Não gera log.
            /// 1 = Gera log da configuração 
            /// 2 = Grava os nomes das tabelas e os dados das transações. (Demo Delphi)</param>
            /// <param name="ParametrosAdicionais">Parâmetros adicionais. Funcões de administração (59)
            /// "5;001;NR010000706629;2077527;4416417;3;"  75= LE TRILHA 2 PREFERENCIAL POS (solicita cartão)
            /// prenche somente os campos 3 e 5 e deixa os demais nulos.</param>
            /// <returns>0 = ok</returns>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ConfiguraIntSiTefInterativoEx(
                [MarshalAs(UnmanagedType.LPStr)] string IPSiTef,
                [MarshalAs(UnmanagedType.LPStr)] string IdLoja,
                [MarshalAs(UnmanagedType.LPStr)] string IdTerminal,
                short Reservado,
                [MarshalAs(UnmanagedType.LPStr)] string ParametrosAdicionais);

            /// <summary>
            /// Função que deve ser chamada após o retorno da função IniciaFuncaoSiTefInterativo, para dar prosseguimento a comunicação com o SiTef.
            /// Esta função deve ser chamada enquanto a função IniciaFuncaoSiTefInterativo ou a ContinuaFuncaoSiTefInterativo anterior retornar valores maiores que 10000.
            /// </summary>
            /// <returns>Retorna 0 em caso de sucesso, caso contrário retorna o código de erro.</returns>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ContinuaFuncaoSiTefInterativo(out int Comando,
                                                              out long TipoCampo,
                                                              out short TamMinimo,
                                                              out short TamMaximo,
                                                              byte[] Buffer,
                                                              int TamBuffer,
                                                              int Continua);

            /// <param name="CupomFiscal">Número da Venda</param>
            /// <param name="DataFiscal">Data da Venda</param>
            /// <param name="Horario">Horário da Venda</param>
            /// <param name="Operador">Nome do Operador</param>
            /// <param name="ParamAdic">
            /// CNPJ do correspondente (Apenas para correspondente Cielo/Rede)
            /// CPF do Operador (Apenas para correspondente Cielo/Rede)
            /// Código da rede do correspondente (Apenas para correspondente Cielo/Rede)
            /// </param>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int CorrespondenteBancarioSiTefInterativo(
                [MarshalAs(UnmanagedType.LPStr)] string CupomFiscal,
                [MarshalAs(UnmanagedType.LPStr)] string DataFiscal,
                [MarshalAs(UnmanagedType.LPStr)] string Horario,
                [MarshalAs(UnmanagedType.LPStr)] string Operador,
                [MarshalAs(UnmanagedType.LPStr)] string ParamAdic);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int DescarregaMensagens();

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int EscreveMensagemPermanentePinPad([MarshalAs(UnmanagedType.LPStr)] string Mensagem);

            /// <summary>
            /// Confirma is a 16-bit short passed by value; the wrapper hands it through without
            /// checking its range.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int FinalizaFuncaoSiTefInterativo(short Confirma, [MarshalAs(UnmanagedType.LPStr)] string CupomFiscal, 
                                                              [MarshalAs(UnmanagedType.LPStr)] string DataFiscal, 
                                                              [MarshalAs(UnmanagedType.LPStr)] string HoraFiscal, 
                                                              [MarshalAs(UnmanagedType.LPStr)] string ParamAdic);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int IniciaFuncaoSiTefInterativo(
                int Funcao,
                [MarshalAs(UnmanagedType.LPStr)] string Valor,
                [MarshalAs(UnmanagedType.LPStr)] string CupomFiscal,
                [MarshalAs(UnmanagedType.LPStr)] string DataFiscal,
                [MarshalAs(UnmanagedType.LPStr)] string HoraFiscal,
                [MarshalAs(UnmanagedType.LPStr)] string Operador,
                [MarshalAs(UnmanagedType.LPStr)] string ParamAdic);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int KeepAlivePinPad();

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int LeCartaoSeguro([MarshalAs(UnmanagedType.LPStr)] string Mensagem);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int LeSenhaDireto([MarshalAs(UnmanagedType.LPStr)] string ChaveSeguranca, [MarshalAs(UnmanagedType.LPStr)] string SenhaCliente);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int LeSenhaInterativo([MarshalAs(UnmanagedType.LPStr)] string mensagem);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int LeSimNaoPinPad([MarshalAs(UnmanagedType.LPStr)] string Mensagem);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int LeTrilha3([MarshalAs(UnmanagedType.LPStr)] string Mensagem);

            /// <summary>
            /// Together with ObtemDadoPinPadDiretoExA, these are the only VBByRefStr arguments;
            /// every other text input is LPStr by value.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ObtemDadoPinPadDiretoEx([MarshalAs(UnmanagedType.LPStr)] string ChaveAcesso, [MarshalAs(UnmanagedType.LPStr)] string Identificador, [MarshalAs(UnmanagedType.LPStr)] string Entrada, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Saida);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ObtemDadoPinPadDiretoExA([MarshalAs(UnmanagedType.LPStr)] string Resultado, [MarshalAs(UnmanagedType.LPStr)] string ChaveAcesso, [MarshalAs(UnmanagedType.LPStr)] string Identificador, [MarshalAs(UnmanagedType.LPStr)] string Entrada, [MarshalAs(UnmanagedType.VBByRefStr)] ref string Saida);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ObtemInformacoesPinPad([MarshalAs(UnmanagedType.LPStr)] string InfoPinPad);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ObtemQuantidadeTransacoesPendentes([MarshalAs(UnmanagedType.LPStr)] string DataFiscal, [MarshalAs(UnmanagedType.LPStr)] string CupomFiscal);

            /// <summary>
            /// These strings carry no MarshalAs, so they use the default string marshalling rather
            /// than an explicit LPStr, and as out arguments they only flow from the driver to the
            /// caller.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ObtemVersao(out string VersaoCliSiTef, out string VersaoCliSiTefI);

            /// <summary>
            /// Tipo is a 16-bit out value written by the driver; the wrapper copies it into its ref
            /// argument.
            /// </summary>
            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int ValidaCampoCodigoEmBarras([MarshalAs(UnmanagedType.LPStr)] string Dados, out short Tipo);

            [UnmanagedFunctionPointer(CallingConvention.StdCall)]
            public delegate int VerificaPresencaPinPad();
        }

        #endregion
    }
}
