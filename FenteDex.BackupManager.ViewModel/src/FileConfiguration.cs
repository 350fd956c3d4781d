/*
 * Maps a sectioned INI configuration file, reached through the base class's IniFile, onto typed
 * properties and back again. The constructor calls Load. If the file is missing, Load first calls
 * Save to create it, then reads each section through a private Load_ method. Save writes each
 * section through a matching Save_ method, and each Load_/Save_ pair must use identical section
 * and key names. Some Load_ methods write a default back for a missing key without assigning the
 * property. Errors from Load and Save are written to the event log instead of being thrown.
 */
using Ini.Net;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using FenteDex.Framework.Infra.Extensions;
using FenteDex.Framework.Security;

namespace FenteDex.BackupManager.ViewModel
{
    /// <summary>Classe que representa o Arquivo de Configuracao -> tsbm.cfg</summary>
    public class FileConfiguration : FileConfigurationBase
    {
        /// <summary>
        /// Loading inside the constructor means a new instance has already read the file, or
        /// created it, before any property is used. Values from an object initializer are assigned
        /// after this constructor runs, so they override the loaded values until the next Save or
        /// Load.
        /// </summary>
        public FileConfiguration()
        {
            // Load catches its own exceptions, so a missing, locked or malformed file does not
            // make construction fail. The instance simply keeps whatever properties were assigned
            // before the failure.
            Load();
        }

        /// <summary>Data no qual se iniciou o ultimo backup</summary>
        public DateTime? BackupStartDateTime { get; set; }
        /// <summary>Campo [AGENDAMENTO] HORARIO FIXO</summary>
        public string HourFixSchedule { get; set; }
        /// <summary>Campo [AGENDAMENTO] INTERVALO</summary>
        public string IntervalSchedule { get; set; }
        /// <summary>Campo [AGENDAMENTO] ULTIMO MESTRE</summary>
        public DateTime? LastBackupMaster { get; set; }
        /// <summary>Campo [AGENDAMENTO] ULTIMO BACKUP</summary>
        public DateTime? LastBackupSchedule { get; set; }
        /// <summary>Campo [AGENDAMENTO] INTERVALO DIAS MESTRE</summary>
        public int? MasterBackupEveryDay { get; set; }
        /// <summary>Campo [AGENDAMENTO] PROXIMO BACKUP</summary>
        public DateTime? NextBackupSchedule { get; set; }
        /// <summary>Campo [AGENDAMENTO] TIPO NOVO BACKUP MESTRE</summary>
        public bool? TypeGenerateMadeMasterBackup { get; set; }
        /// <summary>Campo [AGENDAMENTO] TIPO</summary>
        public int? TypeSchedule { get; set; }
        /// <summary>Campo [BACKUP] ATIVAR SHRINK</summary>
        public bool? ActiveShrink { get; set; }
        /// <summary>Campo [BACKUP] DIFERENCIAL</summary>
        public bool DifferentialBackup { get; set; }
        /// <summary>Campo [BACKUP] ARQUIVO</summary>
        public string FileBackup { get; set; }
        /// <summary>Campo [BACKUP] BACKUP DIARIO</summary>
        public bool MadeDailyBackup { get; set; }
        /// <summary>Campo [BACKUP] BACKUP MESTRE</summary>
        public bool MadeMasterBackup { get; set; }
        /// <summary>Campo [BACKUP] LOCAL</summary>
        public string PathBackup { get; set; }
        /// <summary>Campo [BACKUP] PERCENTUAL MESTRE</summary>
        public int? PercentageMadeMasterBackup { get; set; }
        /// <summary>Campo [BACKUP] QUANTIDADE</summary>
        public int? QuantityBackup { get; set; }
        /// <summary>Campo [BACKUP] TAMANHO DIFERENCIAL</summary>
        public decimal? SizeLastDiff { get; set; }
        /// <summary>Campo [BACKUP] TAMANHO MESTRE</summary>
        public decimal? SizeLastMaster { get; set; }
        /// <summary>Campo [ZIP] COMPRESSAO NTFS CFG</summary>
        public bool SetCompressNtfs { get; set; }
        /// <summary>Campo [ZIP] PARTICIONAR</summary>
        public bool PartitionZip { get; set; }
        /// <summary>Campo [ZIP] TAMANHO ZIP PARTICIONADO</summary>
        public int? SizeZipPartition { get; set; }
        /// <summary>Campo [ZIP] INICIO ZIP PARTICIONADO</summary>
        public int? StartingZipPartition { get; set; }
        /// <summary>Campo [ZIP] TIPO</summary>
        public int? TypeZip { get; set; }
        /// <summary>Campo [DATABASE] ARQUIVO</summary>
        public string FileDatabase { get; set; }
        /// <summary>Campo [DATABASE] SENHA</summary>
        public string PassDatabase { get; set; }
        /// <summary>Campo [DATABASE] SERVIDOR</summary>
        public string ServerDatabase { get; set; }
        /// <summary>Campo [DATABASE] USUARIO</summary>
        public string UserDatabase { get; set; }
        /// <summary>Campo [ACL] PATH ARQ MORTO</summary>
        public bool IsPathArqMortoCfg { get; set; }
        /// <summary>Campo [ACL] PATH ARQ PROGRAMAS</summary>
        public bool IsPathArqProgramas { get; set; }
        /// <summary>Campo [ACL] PATH BACKUP</summary>
        public bool IsPathBackupCfg { get; set; }
        /// <summary>Campo [ACL] PATH CHUNCKS </summary>
        public bool IsPathChuncksCfg { get; set; }
        /// <summary>Campo [ACL] PATH TMP</summary>
        public bool IsPathTmpCfg { get; set; }
        /// <summary>Campo [EMAIL] DATA EMAIL</summary>
        public DateTime? DateEmailBackup { get; set; }
        /// <summary>Campo [EMAIL] EMAIL1</summary>
        public string Email1 { get; set; }
        /// <summary>Campo [EMAIL] EMAIL2</summary>
        public string Email2 { get; set; }
        /// <summary>Campo [EMAIL] EMAIL3</summary>
        public string Email3 { get; set; }
        /// <summary>Campo [EMAIL] ENVIAR</summary>
        public bool SenderEmail { get; set; }
        /// <summary>Campo [EMPRESA] CNPJ</summary>
        public string CompanyCnpj { get; set; }
        /// <summary>Campo [EMPRESA] NOME</summary>
        public string CompanyName { get; set; }
        /// <summary> Campo [LOG] BACKUP FINALIZADO</summary>
        public string BackupCompletedMessage { get; set; }
        /// <summary>Campo [LOG] VERIFICACAO DATABASE</summary>
        public string DatabaseCheckMessage { get; set; }
        /// <summary>Campo [LOG] MENSAGEM CONTRATO CLIENTE</summary>
        public string MessageCustomerAuth { get; set; }
        /// <summary>Campo [LOG] DATA MENSAGEM CONTRATO CLIENTE</summary>
        public DateTime MessageCustomerAuthDate { get; set; }
        /// <summary>Campo [LOG] MENSAGEM PROXIMO BACKUP</summary>
        public string MessageNextBackup { get; set; }
        /// <summary>Campo [LOG] PROXIMA VERIFICACAO DISCO</summary>
        public DateTime NextDiskVerify { get; set; }
        /// <summary>Campo [LOG] MENSAGEM EMAIL</summary>
        public string SentEmailMessage { get; set; }
        /// <summary>Campo [LOG] TEMPO BACKUP</summary>
        public string TimeBackup { get; set; }
        /// <summary>Campo [LOG] TEMPO COMPACTAÇÃO</summary>
        public string TimeCompaction { get; set; }
        /// <summary>Campo [LOG] TEMPO TOTAL</summary>
        public string TimeTotal { get; set; }
        /// <summary>Campo [NUVEM] ATIVADO ENVIO</summary>
        public bool? ActiveCloud { get; set; }
        /// <summary>Campo [NUVEM] DATA ULTIMO UPLOAD</summary>
        public DateTime DateLastUpload { get; set; }
        /// <summary>Campo [NUVEM] ARQUIVO ENVIADO</summary>
        public bool? FileSent { get; set; }
        /// <summary>Campo [NUVEM] PROXIMO ARQUIVO</summary>
        public int? NextFileCloud { get; set; }
        /// <summary>Campo [NUVEM] SOMENTE BELTADEX</summary>
        public bool? OnlyBeltaDex { get; set; }
        /// <summary>Campo [NUVEM] SERVIDOR NUVEM</summary>
        public string ServerWsCloud { get; set; }
        /// <summary>Campo [NUVEM] TAMANHO ARQUIVO NUVEM</summary>
        public int? SizeFileCloud { get; set; }
        /// <summary>Campo [NUVEM] TEMPO UPLOAD</summary>
        public string TimeUpload { get; set; }
        /// <summary>Campo [NUVEM] TRANSFERINDO ARQUIVOS</summary>
        public bool? TransferFiles { get; set; }
        /// <summary>Campo [PROXY] PROXY</summary>
        public string Proxy { get; set; }
        /// <summary>Campo [PROXY] PORTA</summary>
        public int ProxyPort { get; set; }
        /// <summary>Campo [PROXY] SENHA</summary>
        public string ProxyPass { get; set; }
        /// <summary>Campo [PROXY] USUARIO</summary>
        public string ProxyUser { get; set; }
        /// <summary>Campo [PROXY] UTILIZA PROXY</summary>
        public bool? UseProxy { get; set; }
        /// <summary>Campo [SISTEMA] AUTENTIC</summary>
        public bool AutenticEmailTs { get; set; }
        /// <summary>Campo [SISTEMA] TENTATIVA BACKUP</summary>
        public int? BackupAttemptError { get; set; }
        /// <summary>Campo [SISTEMA] CONFIGURADO</summary>
        public bool ConfiguredSystem { get; set; }
        /// <summary>Campo [SISTEMA] REORGANIZAR INDICE</summary>
        public bool? DoRearrangingIndex { get; set; }
        /// <summary>Campo [SISTEMA] EMAIL</summary>
        public string EmailTs { get; set; }
        /// <summary>Campo [SISTEMA] ERROR EMAIL</summary>
        public bool ErrorEmail { get; set; }
        /// <summary>Campo [SISTEMA] FORCA FECHAMENTO TSBM</summary>
        public bool? ForceProgramClosure { get; set; }
        /// <summary>Campo [SISTEMA] HOST</summary>
        public string HostEmailTs { get; set; }
        /// <summary>Campo [SISTEMA] HORARIO REORGANIZACAO INDICE</summary>
        public string HourIndex { get; set; }
        /// <summary>Campo [SISTEMA] BACKUP INICIALIZADO</summary>
        public bool Initialized { get; set; }
        /// <summary>Campo [SISTEMA] ULTIMA REORGANIZACAO INDICE</summary>
        public DateTime? LastRearrangingIndex { get; set; }
        /// <summary>Campo LETRA UNIDADE</summary>
        public string LetterUnit { get; set; }
        /// <summary>Campo [SISTEMA] PROXIMA REORGANIZACAO INDICE</summary>
        public DateTime? NextRearrangingIndex { get; set; }
        /// <summary>Propriedade que representa a senha de rede cadastrada pelo usuario</summary>
        public string PasswordNetwork { get; set; }
        /// <summary>Campo [SISTEMA] PORTA</summary>
        public int PortEmailTs { get; set; }
        /// <summary>Campo [SISTEMA] DESLIGAR PC</summary>
        public bool? ShutdownPc { get; set; }
        /// <summary>Campo [SISTEMA] SSL</summary>
        public bool SslEmailTs { get; set; }
        /// <summary>Campo [SISTEMA] BELTADEX</summary>
        public bool? BeltaDex { get; set; }
        /// <summary>Campo [SISTEMA] HORARIO DESLIGAR PC</summary>
        public string TimeShutdownPc { get; set; }
        /// <summary>Campo [SISTEMA] TSUS</summary>
        public string Tsus { get; set; }
        /// <summary>Campo USUARIO DE REDE</summary>
        public string UserNetwork { get; set; }
        /// <summary>Campo [SISTEMA] WSEMAIL</summary>
        public bool WsEmail { get; set; }
        /// <summary>Campo [SISTEMA] WEBSERVICE</summary>
        public string WServiceTsbm { get; set; }
        /// <summary>Campo [SISTEMA] WEBSERVICE ATUALIZADO</summary>
        public bool WServiceUpdate { get; set; }
        /// <summary>Propriedade que representa o caminho dos arquivos de programas</summary>
        public string CaminhoArqProgramas { get; set; }
        //Propriedade que retorna a versao do TSBM no formato 0.0.0.0
        public string VersionTsbm => string.Format(Assembly.GetExecutingAssembly().GetName().Version.ToString());


        /// <summary>Carrega um arquivo de configuracao existente.</summary>
        public void Load()
        {
            // The whole sequence is in one try block. If one section throws, the sections after it
            // are skipped, and their properties keep their CLR defaults: null for nullables,
            // false, zero or DateTime.MinValue.
            try
            {


                // When the file is missing, Save writes every key from the current property
                // values. At construction these are CLR defaults, so the `??` fallbacks in the
                // Save_ methods become the stored values. For example, QuantityBackup is null, so
                // QUANTIDADE is written as 7 and read back as 7. On this path the keys exist
                // before the Load_ calls, so their write-back else branches do not run.
                if (!File.Exists(IniFile.FileName))
                    Save();

                // Each section reads its own keys, so the order matters only for a failure:
                // everything loaded before the throwing section keeps its read values.
                Load_Empresa();
                Load_Database();
                Load_Backup();
                Load_Agendamento();
                Load_Email();
                Load_Compactacao();
                Load_Log();
                Load_Sistema();
                Load_Proxy();
                Load_Nuvem();
                Load_Diretorio();
            }
            catch (Exception err)
            {
                // FullMessage is a framework extension used to build the logged text. The entry is
                // written with EventLogEntryType.Error, and the exception is not rethrown.
                Events.EvtLog.WriteEntry("Load Configuration:" + err.FullMessage(), EventLogEntryType.Error);
            }
        }

        /// <summary>Salva as alterações no arquivo de configuração tsbm.cfg</summary>
        public void Save()
        {
            // Sections are written one after another with no rollback. If one throws, the sections
            // already written stay in the file and the rest keep their previous contents.
            try
            {

                Save_Empresa();
                Save_Database();
                Save_Backup();
                Save_Agendamento();
                Save_Email();
                Save_Compactacao();
                Save_Log();
                Save_Sistema();
                Save_Proxy();
                Save_Nuvem();
                Save_Diretorio();
            }
            catch (Exception err)
            {
                // As in Load, a failure only produces an event log entry, so callers cannot tell
                // from the return that the save did not complete.
                Events.EvtLog.WriteEntry("Save Configuration:" + err.FullMessage(), EventLogEntryType.Error);
            }
        }

        /// <summary>Carga da seção Acl</summary>
        private void Load_Diretorio()
        {
            // The ACL flags are non-nullable bools. For a missing key, the current property value
            // is written back instead of being read; on an instance whose Load found no such key,
            // that value is false.
            if (IniFile.KeyExists("ACL", "PATH ARQ MORTO"))
                IsPathArqMortoCfg = IniFile.ReadBoolean("ACL", "PATH ARQ MORTO");
            else
            {
                IniFile.WriteBoolean("ACL", "PATH ARQ MORTO", IsPathArqMortoCfg);

            }

            // The same read-or-write-back pattern repeats for each ACL key, and each key name must
            // match the one used in Save_Diretorio.
            if (IniFile.KeyExists("ACL", "PATH ARQ PROGRAMAS"))
                IsPathArqProgramas = IniFile.ReadBoolean("ACL", "PATH ARQ PROGRAMAS");
            else
            {
                IniFile.WriteBoolean("ACL", "PATH ARQ PROGRAMAS", IsPathArqProgramas);
            }

            if (IniFile.KeyExists("ACL", "PATH BACKUP"))
                IsPathBackupCfg = IniFile.ReadBoolean("ACL", "PATH BACKUP");
            else
            {
                IniFile.WriteBoolean("ACL", "PATH BACKUP", IsPathBackupCfg);
            }

            if (IniFile.KeyExists("ACL", "PATH CHUNCKS"))
                IsPathChuncksCfg = IniFile.ReadBoolean("ACL", "PATH CHUNCKS");
            else
            {
                IniFile.WriteBoolean("ACL", "PATH CHUNCKS", IsPathChuncksCfg);
            }

            if (IniFile.KeyExists("ACL", "PATH TMP"))
                IsPathTmpCfg = IniFile.ReadBoolean("ACL", "PATH TMP");
            else
            {
                IniFile.WriteBoolean("ACL", "PATH TMP", IsPathTmpCfg);
            }
        }

        /// <summary>Carga da seção Empresa</summary>
        private void Load_Empresa()
        {            
            // Company keys are only read. A missing key leaves the property as it was (null on a
            // fresh instance) and writes nothing.
            if (IniFile.KeyExists("EMPRESA", "NOME"))
                CompanyName = IniFile.ReadString("EMPRESA", "NOME");

            if (IniFile.KeyExists("EMPRESA", "CNPJ"))
                CompanyCnpj = IniFile.ReadString("EMPRESA", "CNPJ");
        }

        /// <summary>Configura a conexao com o banco de dados</summary>
        private void Load_Database()
        {

            // The server and file keys are read as plain strings with no fallback.
            if (IniFile.KeyExists("DATABASE", "SERVIDOR"))
                ServerDatabase = IniFile.ReadString("DATABASE", "SERVIDOR");

            // The value is read twice: once to test for empty, once to assign. A present but empty
            // USUARIO becomes "sa", matching the fallback Save_Database writes. A missing key
            // leaves UserDatabase unchanged.
            if (IniFile.KeyExists("DATABASE", "USUARIO"))
                UserDatabase = !string.IsNullOrEmpty(IniFile.ReadString("DATABASE", "USUARIO"))
                                   ? IniFile.ReadString("DATABASE", "USUARIO")
                                   : "sa";

            // A non-empty stored value goes through Cripto.DoDecryption, the counterpart of the
            // DoEncryption call in Save_Database. An empty value yields the fixed fallback literal
            // without decryption. Save_Database encrypts that same literal when PassDatabase is
            // empty, so the next Load finds a non-empty value and decrypts it.
            if (IniFile.KeyExists("DATABASE", "SENHA"))
                PassDatabase = !string.IsNullOrEmpty(IniFile.ReadString("DATABASE", "SENHA"))
                                   ? Cripto.DoDecryption(IniFile.ReadString("DATABASE", "SENHA"))
                                   : "DB_PASSWORD_PLACEHOLDER";

            // FileDatabase has no fallback here or in Save_Database, so it round-trips exactly as
            // stored.
            if (IniFile.KeyExists("DATABASE", "ARQUIVO"))
                FileDatabase = IniFile.ReadString("DATABASE", "ARQUIVO");
        }

        /// <summary>Configura a area de backup</summary>
        private void Load_Backup()
        {
            // The first six backup keys are read only. From ATIVAR SHRINK on, a missing key gets
            // its default written to the file while the property is left unassigned. For example,
            // a file without PERCENTUAL MESTRE gets 80 written, PercentageMadeMasterBackup stays
            // null, and the next Save writes 80 again through its own `??`.
            if (IniFile.KeyExists("BACKUP", "LOCAL"))
                PathBackup = IniFile.ReadString("BACKUP", "LOCAL");

            if (IniFile.KeyExists("BACKUP", "ARQUIVO"))
                FileBackup = IniFile.ReadString("BACKUP", "ARQUIVO");

            // QUANTIDADE is nullable here; Save_Backup replaces a null with 7.
            if (IniFile.KeyExists("BACKUP", "QUANTIDADE"))
                QuantityBackup = IniFile.ReadInteger("BACKUP", "QUANTIDADE");

            if (IniFile.KeyExists("BACKUP", "DIFERENCIAL"))
                DifferentialBackup = IniFile.ReadBoolean("BACKUP", "DIFERENCIAL");

            if (IniFile.KeyExists("BACKUP", "BACKUP DIARIO"))
                MadeDailyBackup = IniFile.ReadBoolean("BACKUP", "BACKUP DIARIO");

            if (IniFile.KeyExists("BACKUP", "BACKUP MESTRE"))
                MadeMasterBackup = IniFile.ReadBoolean("BACKUP", "BACKUP MESTRE");

            // The written default for a missing key is true, the same fallback Save_Backup uses.
            if (IniFile.KeyExists("BACKUP", "ATIVAR SHRINK"))
                ActiveShrink = IniFile.ReadBoolean("BACKUP", "ATIVAR SHRINK");
            else
                IniFile.WriteBoolean("BACKUP", "ATIVAR SHRINK", ActiveShrink ?? true);

            // Both size keys default to 0 when missing, using decimal reads and writes.
            // Save_Backup uses the same fallbacks.
            if (IniFile.KeyExists("BACKUP", "TAMANHO MESTRE"))
                SizeLastMaster = IniFile.ReadDecimal("BACKUP", "TAMANHO MESTRE");
            else
                IniFile.WriteDecimal("BACKUP", "TAMANHO MESTRE", SizeLastMaster ?? 0);

            if (IniFile.KeyExists("BACKUP", "TAMANHO DIFERENCIAL"))
                SizeLastDiff = IniFile.ReadDecimal("BACKUP", "TAMANHO DIFERENCIAL");
            else
                IniFile.WriteDecimal("BACKUP", "TAMANHO DIFERENCIAL", SizeLastDiff ?? 0);

            // The 80 fallback matches Save_Backup, so a missing or null value is stored as 80
            // either way.
            if (IniFile.KeyExists("BACKUP", "PERCENTUAL MESTRE"))
                PercentageMadeMasterBackup = IniFile.ReadInteger("BACKUP", "PERCENTUAL MESTRE");
            else
                IniFile.WriteInteger("BACKUP", "PERCENTUAL MESTRE", PercentageMadeMasterBackup ?? 80);

        }

        /// <summary>Carrega as opções de agendamento do backup</summary>
        private void Load_Agendamento()
        {
            // The type, time and date keys are read only. TIPO, HORARIO FIXO and INTERVALO receive
            // their defaults (2, "12:00", "06:00") only when Save_Agendamento runs.
            if (IniFile.KeyExists("AGENDAMENTO", "TIPO"))
                TypeSchedule = IniFile.ReadInteger("AGENDAMENTO", "TIPO");

            if (IniFile.KeyExists("AGENDAMENTO", "HORARIO FIXO"))
                HourFixSchedule = IniFile.ReadString("AGENDAMENTO", "HORARIO FIXO");

            if (IniFile.KeyExists("AGENDAMENTO", "INTERVALO"))
                IntervalSchedule = IniFile.ReadString("AGENDAMENTO", "INTERVALO");

            if (IniFile.KeyExists("AGENDAMENTO", "PROXIMO BACKUP"))
                NextBackupSchedule = IniFile.ReadDateTime("AGENDAMENTO", "PROXIMO BACKUP");

            if (IniFile.KeyExists("AGENDAMENTO", "ULTIMO BACKUP"))
                LastBackupSchedule = IniFile.ReadDateTime("AGENDAMENTO", "ULTIMO BACKUP");

            // The key ULTIMO BACKUP REAL feeds BackupStartDateTime, and Save_Agendamento writes it
            // from the same property, so the key and property names differ on purpose in both
            // places.
            if (IniFile.KeyExists("AGENDAMENTO", "ULTIMO BACKUP REAL"))
                BackupStartDateTime = IniFile.ReadDateTime("AGENDAMENTO", "ULTIMO BACKUP REAL");

            // The else below, separated by blank lines, still belongs to this if. A missing ULTIMO
            // MESTRE is written as DateTime.MinValue, and LastBackupMaster keeps its previous
            // value.
            if (IniFile.KeyExists("AGENDAMENTO", "ULTIMO MESTRE"))
                LastBackupMaster = IniFile.ReadDateTime("AGENDAMENTO", "ULTIMO MESTRE");


            else
                IniFile.WriteDateTime("AGENDAMENTO", "ULTIMO MESTRE", LastBackupMaster ?? DateTime.MinValue);


            // A missing INTERVALO DIAS MESTRE is written as 90, the same fallback Save_Agendamento
            // uses. The property itself is not set here.
            if (IniFile.KeyExists("AGENDAMENTO", "INTERVALO DIAS MESTRE"))
                MasterBackupEveryDay = IniFile.ReadInteger("AGENDAMENTO", "INTERVALO DIAS MESTRE");


            else
                IniFile.WriteInteger("AGENDAMENTO", "INTERVALO DIAS MESTRE", MasterBackupEveryDay ?? 90);


            // A missing TIPO NOVO BACKUP MESTRE is written as true, again without assigning
            // TypeGenerateMadeMasterBackup.
            if (IniFile.KeyExists("AGENDAMENTO", "TIPO NOVO BACKUP MESTRE"))
                TypeGenerateMadeMasterBackup = IniFile.ReadBoolean("AGENDAMENTO", "TIPO NOVO BACKUP MESTRE");


            else
                IniFile.WriteBoolean("AGENDAMENTO", "TIPO NOVO BACKUP MESTRE", TypeGenerateMadeMasterBackup ?? true);

        }

        /// <summary>Opcoes de envio de email</summary>
        private void Load_Email()
        {
            // Email keys are only read. Save_Email writes DATA EMAIL as DateTime.MinValue when
            // DateEmailBackup is null, so a saved file always has a date there.
            if (IniFile.KeyExists("EMAIL", "DATA EMAIL"))
                DateEmailBackup = IniFile.ReadDateTime("EMAIL", "DATA EMAIL");

            if (IniFile.KeyExists("EMAIL", "ENVIAR"))
                SenderEmail = IniFile.ReadBoolean("EMAIL", "ENVIAR");

            if (IniFile.KeyExists("EMAIL", "EMAIL1"))
                Email1 = IniFile.ReadString("EMAIL", "EMAIL1");

            if (IniFile.KeyExists("EMAIL", "EMAIL2"))
                Email2 = IniFile.ReadString("EMAIL", "EMAIL2");

            if (IniFile.KeyExists("EMAIL", "EMAIL3"))
                Email3 = IniFile.ReadString("EMAIL", "EMAIL3");
        }

        /// <summary>Configura as opções de compactação</summary>
        private void Load_Compactacao()
        {
            // Only COMPRESSAO NTFS CFG is written back when missing. The other zip keys receive
            // their defaults (1, 500, 200) only from Save_Compactacao.
            if (IniFile.KeyExists("ZIP", "TIPO"))
                TypeZip = IniFile.ReadInteger("ZIP", "TIPO");

            if (IniFile.KeyExists("ZIP", "PARTICIONAR"))
                PartitionZip = IniFile.ReadBoolean("ZIP", "PARTICIONAR");

            if (IniFile.KeyExists("ZIP", "TAMANHO ZIP PARTICIONADO"))
                SizeZipPartition = IniFile.ReadInteger("ZIP", "TAMANHO ZIP PARTICIONADO");

            if (IniFile.KeyExists("ZIP", "INICIO ZIP PARTICIONADO"))
                StartingZipPartition = IniFile.ReadInteger("ZIP", "INICIO ZIP PARTICIONADO");

            // SetCompressNtfs is a non-nullable bool, so the written-back value is its current
            // state, false on a fresh instance.
            if (IniFile.KeyExists("ZIP", "COMPRESSAO NTFS CFG"))
                SetCompressNtfs = IniFile.ReadBoolean("ZIP", "COMPRESSAO NTFS CFG");
            else
                IniFile.WriteBoolean("ZIP", "COMPRESSAO NTFS CFG", SetCompressNtfs);
        }

        /// <summary>Configura os logs do sistema</summary>
        private void Load_Log()
        {
            // The log timing and message keys are read only and have no fallbacks, here or in
            // Save_Log.
            if (IniFile.KeyExists("LOG", "TEMPO BACKUP"))
                TimeBackup = IniFile.ReadString("LOG", "TEMPO BACKUP");

            // The key name contains accented characters, and it must match the one in Save_Log
            // character for character or the value is never found.
            if (IniFile.KeyExists("LOG", "TEMPO COMPACTAÇÃO"))
                TimeCompaction = IniFile.ReadString("LOG", "TEMPO COMPACTAÇÃO");

            // NextDiskVerify is non-nullable. If this key is absent it stays default(DateTime),
            // which is DateTime.MinValue.
            if (IniFile.KeyExists("LOG", "PROXIMA VERIFICACAO DISCO"))
                NextDiskVerify = IniFile.ReadDateTime("LOG", "PROXIMA VERIFICACAO DISCO");

            if (IniFile.KeyExists("LOG", "TEMPO TOTAL"))
                TimeTotal = IniFile.ReadString("LOG", "TEMPO TOTAL");

            if (IniFile.KeyExists("LOG", "MENSAGEM EMAIL"))
                SentEmailMessage = IniFile.ReadString("LOG", "MENSAGEM EMAIL");

            if (IniFile.KeyExists("LOG", "VERIFICACAO DATABASE"))
                DatabaseCheckMessage = IniFile.ReadString("LOG", "VERIFICACAO DATABASE");

            if (IniFile.KeyExists("LOG", "BACKUP FINALIZADO"))
                BackupCompletedMessage = IniFile.ReadString("LOG", "BACKUP FINALIZADO");

            // A missing message key is created as an empty string in the file, while
            // MessageNextBackup stays null on the instance.
            if (IniFile.KeyExists("LOG", "MENSAGEM PROXIMO BACKUP"))
                MessageNextBackup = IniFile.ReadString("LOG", "MENSAGEM PROXIMO BACKUP");
            else
                IniFile.WriteString("LOG", "MENSAGEM PROXIMO BACKUP", "");

            // The customer-contract message follows the same pattern: an empty string goes to the
            // file and the property is left unset.
            if (IniFile.KeyExists("LOG", "MENSAGEM CONTRATO CLIENTE"))
                MessageCustomerAuth = IniFile.ReadString("LOG", "MENSAGEM CONTRATO CLIENTE");
            else
                IniFile.WriteString("LOG", "MENSAGEM CONTRATO CLIENTE", "");

            // A missing date is written as DateTime.MinValue. The property is non-nullable, so it
            // already holds that same value unless set earlier.
            if (IniFile.KeyExists("LOG", "DATA MENSAGEM CONTRATO CLIENTE"))
                MessageCustomerAuthDate = IniFile.ReadDateTime("LOG", "DATA MENSAGEM CONTRATO CLIENTE");
            else
                IniFile.WriteDateTime("LOG", "DATA MENSAGEM CONTRATO CLIENTE", DateTime.MinValue);
        }

        /// <summary>Carga da seção Nuvem</summary>
        private void Load_Nuvem()
        {
            // Missing ATIVADO ENVIO is written as false, the same fallback Save_Nuvem uses.
            if (IniFile.KeyExists("NUVEM", "ATIVADO ENVIO"))
                ActiveCloud = IniFile.ReadBoolean("NUVEM", "ATIVADO ENVIO");
            else
                IniFile.WriteBoolean("NUVEM", "ATIVADO ENVIO", ActiveCloud ?? false);

            // For a missing key, Load writes true here while Save_Nuvem falls back to false. On
            // the file-creation path Save runs first, so the key already exists as false and this
            // else is skipped.
            if (IniFile.KeyExists("NUVEM", "SOMENTE BELTADEX"))
                OnlyBeltaDex = IniFile.ReadBoolean("NUVEM", "SOMENTE BELTADEX");
            else
                IniFile.WriteBoolean("NUVEM", "SOMENTE BELTADEX", OnlyBeltaDex ?? true);

            // The remaining cloud keys are read only. Their fallbacks, such as 1 for the file size
            // and 0 for the next file index, come only from Save_Nuvem.
            if (IniFile.KeyExists("NUVEM", "TAMANHO ARQUIVO NUVEM"))
                SizeFileCloud = IniFile.ReadInteger("NUVEM", "TAMANHO ARQUIVO NUVEM");

            if (IniFile.KeyExists("NUVEM", "SERVIDOR NUVEM"))
                ServerWsCloud = IniFile.ReadString("NUVEM", "SERVIDOR NUVEM");

            if (IniFile.KeyExists("NUVEM", "ARQUIVO ENVIADO"))
                FileSent = IniFile.ReadBoolean("NUVEM", "ARQUIVO ENVIADO");

            if (IniFile.KeyExists("NUVEM", "TRANSFERINDO ARQUIVOS"))
                TransferFiles = IniFile.ReadBoolean("NUVEM", "TRANSFERINDO ARQUIVOS");

            if (IniFile.KeyExists("NUVEM", "TEMPO UPLOAD"))
                TimeUpload = IniFile.ReadString("NUVEM", "TEMPO UPLOAD");

            if (IniFile.KeyExists("NUVEM", "PROXIMO ARQUIVO"))
                NextFileCloud = IniFile.ReadInteger("NUVEM", "PROXIMO ARQUIVO");

            // DateLastUpload is non-nullable, so Save_Nuvem writes it as is, DateTime.MinValue if
            // it was never set.
            if (IniFile.KeyExists("NUVEM", "DATA ULTIMO UPLOAD"))
                DateLastUpload = IniFile.ReadDateTime("NUVEM", "DATA ULTIMO UPLOAD");
        }

        /// <summary>Proxy</summary>
        private void Load_Proxy()
        {
            // Unlike the other sections, a missing UTILIZA PROXY is written and then read straight
            // back, so UseProxy ends up assigned, true on a fresh instance.
            if (IniFile.KeyExists("PROXY", "UTILIZA PROXY"))
                UseProxy = IniFile.ReadBoolean("PROXY", "UTILIZA PROXY");

            else
            {
                IniFile.WriteBoolean("PROXY", "UTILIZA PROXY", UseProxy ?? true);
                UseProxy = IniFile.ReadBoolean("PROXY", "UTILIZA PROXY");
            }

            if (IniFile.KeyExists("PROXY", "PROXY"))
                Proxy = IniFile.ReadString("PROXY", "PROXY");

            if (IniFile.KeyExists("PROXY", "USUARIO"))
                ProxyUser = IniFile.ReadString("PROXY", "USUARIO");

            // A non-empty stored password is decrypted with Cripto, the same pair used for the
            // database password. An empty value stays empty, because Save_Proxy writes an empty
            // string instead of encrypting one.
            if (IniFile.KeyExists("PROXY", "SENHA"))
                ProxyPass = !string.IsNullOrEmpty(IniFile.ReadString("PROXY", "SENHA"))
                                ? Cripto.DoDecryption(IniFile.ReadString("PROXY", "SENHA"))
                                : "";

            // ProxyPort is a non-nullable int, so without this key it stays 0, and Save_Proxy
            // writes 0.
            if (IniFile.KeyExists("PROXY", "PORTA"))
                ProxyPort = IniFile.ReadInteger("PROXY", "PORTA");
        }

        /// <summary>Configurações de sistema</summary>
        private void Load_Sistema()
        {
            // HOST, EMAIL, PORTA, SSL, AUTENTIC, TSUS and WEBSERVICE are read into properties
            // here. Save_Sistema writes fixed literals for those keys, so changing these
            // properties has no effect on the file, and the next Load reads the literals back.
            if (IniFile.KeyExists("SISTEMA", "HOST"))
                HostEmailTs = IniFile.ReadString("SISTEMA", "HOST");

            if (IniFile.KeyExists("SISTEMA", "EMAIL"))
                EmailTs = IniFile.ReadString("SISTEMA", "EMAIL");

            if (IniFile.KeyExists("SISTEMA", "PORTA"))
                PortEmailTs = IniFile.ReadInteger("SISTEMA", "PORTA");

            if (IniFile.KeyExists("SISTEMA", "SSL"))
                SslEmailTs = IniFile.ReadBoolean("SISTEMA", "SSL");

            if (IniFile.KeyExists("SISTEMA", "AUTENTIC"))
                AutenticEmailTs = IniFile.ReadBoolean("SISTEMA", "AUTENTIC");

            if (IniFile.KeyExists("SISTEMA", "TSUS"))
                Tsus = IniFile.ReadString("SISTEMA", "TSUS");

            // BeltaDex and ShutdownPc are nullable and read only; Save_Sistema stores them with
            // fallbacks true and false.
            if (IniFile.KeyExists("SISTEMA", "BELTADEX"))
                BeltaDex = IniFile.ReadBoolean("SISTEMA", "BELTADEX");

            if (IniFile.KeyExists("SISTEMA", "DESLIGAR PC"))
                ShutdownPc = IniFile.ReadBoolean("SISTEMA", "DESLIGAR PC");

            if (IniFile.KeyExists("SISTEMA", "HORARIO DESLIGAR PC"))
                TimeShutdownPc = IniFile.ReadString("SISTEMA", "HORARIO DESLIGAR PC");

            if (IniFile.KeyExists("SISTEMA", "CONFIGURADO"))
                ConfiguredSystem = IniFile.ReadBoolean("SISTEMA", "CONFIGURADO");

            // The CONFIGURADO and BACKUP INICIALIZADO flags are plain bools that Save_Sistema
            // writes back unchanged.
            if (IniFile.KeyExists("SISTEMA", "BACKUP INICIALIZADO"))
                Initialized = IniFile.ReadBoolean("SISTEMA", "BACKUP INICIALIZADO");

            if (IniFile.KeyExists("SISTEMA", "WEBSERVICE"))
                WServiceTsbm = IniFile.ReadString("SISTEMA", "WEBSERVICE");


            if (IniFile.KeyExists("SISTEMA", "WEBSERVICE ATUALIZADO"))
                WServiceUpdate = IniFile.ReadBoolean("SISTEMA", "WEBSERVICE ATUALIZADO");

            // TENTATIVA BACKUP is nullable here and written as 0 by Save_Sistema when null.
            if (IniFile.KeyExists("SISTEMA", "TENTATIVA BACKUP"))
                BackupAttemptError = IniFile.ReadInteger("SISTEMA", "TENTATIVA BACKUP");

            if (IniFile.KeyExists("SISTEMA", "WSEMAIL"))
                WsEmail = IniFile.ReadBoolean("SISTEMA", "WSEMAIL");

            if (IniFile.KeyExists("SISTEMA", "ERROR EMAIL"))
                ErrorEmail = IniFile.ReadBoolean("SISTEMA", "ERROR EMAIL");

            // A missing LETRA UNIDADE is written as "C", but LetterUnit stays null. Save_Sistema
            // writes LetterUnit with no fallback.
            if (IniFile.KeyExists("SISTEMA", "LETRA UNIDADE"))
                LetterUnit = IniFile.ReadString("SISTEMA", "LETRA UNIDADE");
            else
                IniFile.WriteString("SISTEMA", "LETRA UNIDADE", "C");

            // A missing key is written as true, while Save_Sistema falls back to false for a null
            // DoRearrangingIndex, so which default ends up stored depends on which method runs
            // first.
            if (IniFile.KeyExists("SISTEMA", "REORGANIZAR INDICE"))
                DoRearrangingIndex = IniFile.ReadBoolean("SISTEMA", "REORGANIZAR INDICE");
            else
                IniFile.WriteBoolean("SISTEMA", "REORGANIZAR INDICE", true);

            // Both index-reorganization dates are written as DateTime.MinValue when missing,
            // matching the null fallbacks in Save_Sistema.
            if (IniFile.KeyExists("SISTEMA", "ULTIMA REORGANIZACAO INDICE"))
                LastRearrangingIndex = IniFile.ReadDateTime("SISTEMA", "ULTIMA REORGANIZACAO INDICE");
            else
                IniFile.WriteDateTime("SISTEMA", "ULTIMA REORGANIZACAO INDICE", DateTime.MinValue);


            if (IniFile.KeyExists("SISTEMA", "PROXIMA REORGANIZACAO INDICE"))
                NextRearrangingIndex = IniFile.ReadDateTime("SISTEMA", "PROXIMA REORGANIZACAO INDICE");
            else
                IniFile.WriteDateTime("SISTEMA", "PROXIMA REORGANIZACAO INDICE", DateTime.MinValue);

            // For a missing key, the current HourIndex is written instead of a literal, while
            // Save_Sistema substitutes "23:00" for null or empty.
            if (IniFile.KeyExists("SISTEMA", "HORARIO REORGANIZACAO INDICE"))
                HourIndex = IniFile.ReadString("SISTEMA", "HORARIO REORGANIZACAO INDICE");
            else
                IniFile.WriteString("SISTEMA", "HORARIO REORGANIZACAO INDICE", HourIndex);

            // The true fallback here matches the one in Save_Sistema.
            if (IniFile.KeyExists("SISTEMA", "FORCA FECHAMENTO TSBM"))
                ForceProgramClosure = IniFile.ReadBoolean("SISTEMA", "FORCA FECHAMENTO TSBM");
            else
                IniFile.WriteBoolean("SISTEMA", "FORCA FECHAMENTO TSBM", ForceProgramClosure ?? true);

            // A missing network user is created as an empty string when UserNetwork is null.
            if (IniFile.KeyExists("SISTEMA", "USUARIO DE REDE"))
                UserNetwork = IniFile.ReadString("SISTEMA", "USUARIO DE REDE");
            else
                IniFile.WriteString("SISTEMA", "USUARIO DE REDE", UserNetwork ?? string.Empty);

            // The network password uses TsCripto.Encriptar and Desencriptar, not the Cripto pair
            // used for the database and proxy. On a missing key the current value, or an empty
            // string, is encrypted and written, and `?? string.Empty` covers a null result from
            // Encriptar.
            if (IniFile.KeyExists("SISTEMA", "SENHA DE REDE"))
                PasswordNetwork = FenteDex.Framework.Security.TsCripto.Desencriptar(IniFile.ReadString("SISTEMA", "SENHA DE REDE"));
            else
                IniFile.WriteString("SISTEMA", "SENHA DE REDE", FenteDex.Framework.Security.TsCripto.Encriptar(PasswordNetwork ?? "") ?? string.Empty);

            // The program-files path is written back from the current property when absent, with
            // no literal default.
            if (IniFile.KeyExists("SISTEMA", "ARQUIVOS DE PROGRAMAS"))
                CaminhoArqProgramas = IniFile.ReadString("SISTEMA", "ARQUIVOS DE PROGRAMAS");
            else
                IniFile.WriteString("SISTEMA", "ARQUIVOS DE PROGRAMAS", CaminhoArqProgramas);
        }

        /// <summary>Salva a seção Acl</summary>
        private void Save_Diretorio()
        {
            // Each ACL flag is written from its bool property with no fallback.
            IniFile.WriteBoolean("ACL", "PATH ARQ MORTO", IsPathArqMortoCfg);
            IniFile.WriteBoolean("ACL", "PATH ARQ PROGRAMAS", IsPathArqProgramas);
            IniFile.WriteBoolean("ACL", "PATH BACKUP", IsPathBackupCfg);
            IniFile.WriteBoolean("ACL", "PATH CHUNCKS", IsPathChuncksCfg);
            IniFile.WriteBoolean("ACL", "PATH TMP", IsPathTmpCfg);
        }

        /// <summary>Salva a seção Empresa</summary>
        private void Save_Empresa()
        {            
            // Company values are written exactly as held, including null.
            IniFile.WriteString("EMPRESA", "NOME", CompanyName);
            IniFile.WriteString("EMPRESA", "CNPJ", CompanyCnpj);
        }

        /// <summary>Salva a conexao com o banco de dados</summary>
        private void Save_Database()
        {
            // The server and file names have no fallback, while user and password below always get
            // a non-empty value.
            IniFile.WriteString("DATABASE", "SERVIDOR", ServerDatabase);
            // An empty or null user is saved as "sa", the same value Load_Database substitutes for
            // an empty stored user.
            IniFile.WriteString("DATABASE", "USUARIO", !string.IsNullOrEmpty(UserDatabase) ? UserDatabase : "sa");
            // The password is always stored encrypted. An empty PassDatabase stores the encrypted
            // fixed fallback literal, so the key is never left empty by this method.
            IniFile.WriteString("DATABASE", "SENHA", !string.IsNullOrEmpty(PassDatabase)
                                                ? Cripto.DoEncryption(PassDatabase)
                                                : Cripto.DoEncryption("DB_PASSWORD_PLACEHOLDER"));
            IniFile.WriteString("DATABASE", "ARQUIVO", FileDatabase);
        }

        /// <summary>Salva a área de backup</summary>
        private void Save_Backup()
        {
            // Null numerics and flags get fallbacks: QUANTIDADE 7, ATIVAR SHRINK true, both sizes
            // 0, PERCENTUAL MESTRE 80. The path strings are written as they are.
            IniFile.WriteString("BACKUP", "LOCAL", PathBackup);
            IniFile.WriteString("BACKUP", "ARQUIVO", FileBackup);
            IniFile.WriteInteger("BACKUP", "QUANTIDADE", QuantityBackup ?? 7);
            IniFile.WriteBoolean("BACKUP", "DIFERENCIAL", DifferentialBackup);
            IniFile.WriteBoolean("BACKUP", "BACKUP DIARIO", MadeDailyBackup);
            IniFile.WriteBoolean("BACKUP", "BACKUP MESTRE", MadeMasterBackup);
            IniFile.WriteBoolean("BACKUP", "ATIVAR SHRINK", ActiveShrink ?? true);
            IniFile.WriteDecimal("BACKUP", "TAMANHO MESTRE", SizeLastMaster ?? 0);
            IniFile.WriteDecimal("BACKUP", "TAMANHO DIFERENCIAL", SizeLastDiff ?? 0);
            IniFile.WriteInteger("BACKUP", "PERCENTUAL MESTRE", PercentageMadeMasterBackup ?? 80);
        }

        /// <summary>Salva o agendamento</summary>
        private void Save_Agendamento()
        {
            // Null or empty schedule values become TIPO 2, HORARIO FIXO "12:00" and INTERVALO
            // "06:00". A fresh file therefore starts with these values.
            IniFile.WriteInteger("AGENDAMENTO", "TIPO", TypeSchedule ?? 2);
            IniFile.WriteString("AGENDAMENTO", "HORARIO FIXO", string.IsNullOrEmpty(HourFixSchedule) ? "12:00" : HourFixSchedule);
            IniFile.WriteString("AGENDAMENTO", "INTERVALO", string.IsNullOrEmpty(IntervalSchedule) ? "06:00" : IntervalSchedule);
            // Null dates are stored as DateTime.MinValue, which Load_Agendamento reads back as a
            // non-null MinValue instead of null.
            IniFile.WriteDateTime("AGENDAMENTO", "ULTIMO BACKUP", LastBackupSchedule ?? DateTime.MinValue);
            IniFile.WriteDateTime("AGENDAMENTO", "ULTIMO BACKUP REAL", BackupStartDateTime ?? DateTime.MinValue);
            IniFile.WriteDateTime("AGENDAMENTO", "PROXIMO BACKUP", NextBackupSchedule ?? DateTime.MinValue);
            IniFile.WriteDateTime("AGENDAMENTO", "ULTIMO MESTRE", LastBackupMaster ?? DateTime.MinValue);
            // The 90-day and true fallbacks match the values Load_Agendamento writes for missing
            // keys.
            IniFile.WriteInteger("AGENDAMENTO", "INTERVALO DIAS MESTRE", MasterBackupEveryDay ?? 90);
            IniFile.WriteBoolean("AGENDAMENTO", "TIPO NOVO BACKUP MESTRE", TypeGenerateMadeMasterBackup ?? true);
        }

        /// <summary>Opcoes de envio de email</summary>
        private void Save_Email()
        {
            // A null DateEmailBackup is stored as DateTime.MinValue, so after one save and load it
            // is no longer null.
            IniFile.WriteDateTime("EMAIL", "DATA EMAIL", DateEmailBackup ?? DateTime.MinValue);
            IniFile.WriteBoolean("EMAIL", "ENVIAR", SenderEmail);
            IniFile.WriteString("EMAIL", "EMAIL1", Email1);
            IniFile.WriteString("EMAIL", "EMAIL2", Email2);
            IniFile.WriteString("EMAIL", "EMAIL3", Email3);
        }

        /// <summary>Salva as opções de compactação</summary>
        private void Save_Compactacao()
        {
            // Null zip settings are stored as TIPO 1, partition size 500 and partition start 200.
            IniFile.WriteInteger("ZIP", "TIPO", TypeZip ?? 1);
            IniFile.WriteBoolean("ZIP", "PARTICIONAR", PartitionZip);
            IniFile.WriteInteger("ZIP", "TAMANHO ZIP PARTICIONADO", SizeZipPartition ?? 500);
            IniFile.WriteInteger("ZIP", "INICIO ZIP PARTICIONADO", StartingZipPartition ?? 200);
            IniFile.WriteBoolean("ZIP", "COMPRESSAO NTFS CFG", SetCompressNtfs);
        }

        /// <summary>Salva os logs do sistema</summary>
        private void Save_Log()
        {
            // Log strings are written exactly as held, including null, with no fallback.
            IniFile.WriteString("LOG", "TEMPO BACKUP", TimeBackup);
            IniFile.WriteString("LOG", "TEMPO COMPACTAÇÃO", TimeCompaction);
            IniFile.WriteString("LOG", "TEMPO TOTAL", TimeTotal);
            IniFile.WriteString("LOG", "MENSAGEM EMAIL", SentEmailMessage);
            IniFile.WriteString("LOG", "VERIFICACAO DATABASE", DatabaseCheckMessage);
            IniFile.WriteString("LOG", "BACKUP FINALIZADO", BackupCompletedMessage);
            // Both log dates are non-nullable and are written directly.
            IniFile.WriteDateTime("LOG", "PROXIMA VERIFICACAO DISCO", NextDiskVerify);
            IniFile.WriteString("LOG", "MENSAGEM PROXIMO BACKUP", MessageNextBackup);
            IniFile.WriteString("LOG", "MENSAGEM CONTRATO CLIENTE", MessageCustomerAuth);
            IniFile.WriteDateTime("LOG", "DATA MENSAGEM CONTRATO CLIENTE", MessageCustomerAuthDate);
        }

        /// <summary>Salva as configurações de opções de nuvem</summary>
        private void Save_Nuvem()
        {
            // The fallbacks used here are false for enabled and only-BeltaDex, 1 for file size,
            // true for sent, false for transferring and 0 for next file.
            IniFile.WriteBoolean("NUVEM", "ATIVADO ENVIO", ActiveCloud ?? false);
            IniFile.WriteBoolean("NUVEM", "SOMENTE BELTADEX", OnlyBeltaDex ?? false);
            IniFile.WriteInteger("NUVEM", "TAMANHO ARQUIVO NUVEM", SizeFileCloud ?? 1);
            // A null ServerWsCloud is replaced by a fixed service address. An empty string is
            // kept, because only `??` is applied.
            IniFile.WriteString("NUVEM", "SERVIDOR NUVEM", ServerWsCloud ?? "http://cloud.backup-vendor.example/tscm/service.svc/");
            IniFile.WriteBoolean("NUVEM", "ARQUIVO ENVIADO", FileSent ?? true);
            IniFile.WriteBoolean("NUVEM", "TRANSFERINDO ARQUIVOS", TransferFiles ?? false);
            IniFile.WriteInteger("NUVEM", "PROXIMO ARQUIVO", NextFileCloud ?? 0);
            // A null or empty TimeUpload is stored as "00:00:00".
            IniFile.WriteString("NUVEM", "TEMPO UPLOAD", string.IsNullOrEmpty(TimeUpload) ? "00:00:00" : TimeUpload);
            IniFile.WriteDateTime("NUVEM", "DATA ULTIMO UPLOAD", DateLastUpload);
        }

        ///<summary>Salva as propriedades de proxy</summary>
        private void Save_Proxy()
        {
            // A null UseProxy is stored as true, the same default Load_Proxy writes and reads back
            // for a missing key.
            IniFile.WriteBoolean("PROXY", "UTILIZA PROXY", UseProxy ?? true);
            IniFile.WriteString("PROXY", "PROXY", Proxy);
            IniFile.WriteString("PROXY", "USUARIO", ProxyUser);
            // Only a non-empty proxy password is encrypted, and an empty one is stored as an empty
            // string, which Load_Proxy maps back to an empty string.
            IniFile.WriteString("PROXY", "SENHA", !string.IsNullOrEmpty(ProxyPass) ? Cripto.DoEncryption(ProxyPass) : "");
            IniFile.WriteInteger("PROXY", "PORTA", ProxyPort);
        }

        /// <summary>Salva o arquivo de configurações do sistema</summary>
        private void Save_Sistema()
        {
            // The mail, service and web-service keys get fixed literals, not the matching
            // properties, so whatever Load_Sistema read into those properties is replaced in the
            // file on every save.
            IniFile.WriteString("SISTEMA", "HOST", "smtp.backup-vendor.example");
            IniFile.WriteString("SISTEMA", "EMAIL", "tsbm@backup-vendor.example");
            IniFile.WriteInteger("SISTEMA", "PORTA", 587);
            IniFile.WriteBoolean("SISTEMA", "SSL", false);
            IniFile.WriteBoolean("SISTEMA", "AUTENTIC", false);
            IniFile.WriteString("SISTEMA", "TSUS", "http://services.backup-vendor.example/tsusrest4/service.svc/");
            // BeltaDex falls back to true and ShutdownPc to false when null.
            IniFile.WriteBoolean("SISTEMA", "BELTADEX", BeltaDex ?? true);
            IniFile.WriteBoolean("SISTEMA", "DESLIGAR PC", ShutdownPc ?? false);
            // A null or empty shutdown time is stored as "23:00".
            IniFile.WriteString("SISTEMA", "HORARIO DESLIGAR PC", string.IsNullOrEmpty(TimeShutdownPc) ? "23:00" : TimeShutdownPc);
            IniFile.WriteBoolean("SISTEMA", "CONFIGURADO", ConfiguredSystem);
            IniFile.WriteBoolean("SISTEMA", "BACKUP INICIALIZADO", Initialized);
            // WEBSERVICE is fixed like HOST, but WEBSERVICE ATUALIZADO comes from WServiceUpdate.
            IniFile.WriteString("SISTEMA", "WEBSERVICE", "http://services.backup-vendor.example/tsbmrest/service.svc/");
            IniFile.WriteBoolean("SISTEMA", "WEBSERVICE ATUALIZADO", WServiceUpdate);
            IniFile.WriteInteger("SISTEMA", "TENTATIVA BACKUP", BackupAttemptError ?? 0);
            IniFile.WriteBoolean("SISTEMA", "WSEMAIL", WsEmail);
            IniFile.WriteBoolean("SISTEMA", "ERROR EMAIL", ErrorEmail);
            // LetterUnit has no fallback here, unlike the "C" that Load_Sistema writes when the
            // key is missing.
            IniFile.WriteString("SISTEMA", "LETRA UNIDADE", LetterUnit);
            // A null DoRearrangingIndex is stored as false, and null reorganization dates as
            // DateTime.MinValue.
            IniFile.WriteBoolean("SISTEMA", "REORGANIZAR INDICE", DoRearrangingIndex ?? false);
            IniFile.WriteDateTime("SISTEMA", "ULTIMA REORGANIZACAO INDICE", LastRearrangingIndex ?? DateTime.MinValue);
            IniFile.WriteDateTime("SISTEMA", "PROXIMA REORGANIZACAO INDICE", NextRearrangingIndex ?? DateTime.MinValue);
            // A null or empty HourIndex is stored as "23:00".
            IniFile.WriteString("SISTEMA", "HORARIO REORGANIZACAO INDICE", string.IsNullOrEmpty(HourIndex) ? "23:00" : HourIndex);
            IniFile.WriteBoolean("SISTEMA", "FORCA FECHAMENTO TSBM", ForceProgramClosure ?? true);
            IniFile.WriteString("SISTEMA", "USUARIO DE REDE", UserNetwork);
            // The network password is always written through TsCripto.Encriptar, with a null
            // password treated as an empty string, matching the Desencriptar call in Load_Sistema.
            IniFile.WriteString("SISTEMA", "SENHA DE REDE", FenteDex.Framework.Security.TsCripto.Encriptar(PasswordNetwork ?? ""));
            IniFile.WriteString("SISTEMA", "ARQUIVOS DE PROGRAMAS", CaminhoArqProgramas);
        }
    }
}
