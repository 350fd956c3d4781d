/*
 * Defines typed settings for the receivables module on top of ApplicationSettingsBase. Each
 * property reads and writes the base class's string-keyed indexer under its own name through
 * nameof, and one synchronized shared instance serves the whole program. User-scoped values can be
 * changed and persisted with Save, while the application-scoped gateway address is read-only.
 * UpdateSettings has to run before the values are used, so that a new program version picks up the
 * previous user values.
 */
using System.Configuration;

namespace FenteDex.Admin.Transacoes.Properties
{
    /// <summary>
    /// Settings of the receivables: the NFS-e gateway's address (application), and the user settings of the
    /// wizards: the base folder of the bank files, the 1-based column of
    /// each field in a ';'-separated settlement file (0 = not set yet) and the welcome-page switch.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so the indexer can be used from several threads; every
        /// caller shares this one object.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>Brings the values of a previous version of the program over, once.</summary>
        public void UpdateSettings()
        {
            // Upgrade copies the previous version's stored user values, and those include this
            // flag as that version left it. The flag is therefore set to false explicitly
            // afterwards and saved; without the Save, the copy would repeat on every start.
            if (!UpgradeRequired) return;
            Upgrade();
            UpgradeRequired = false;
            Save();
        }

        /// <summary>
        /// Defaults to True, so a user configuration with no stored value yet reports an upgrade as
        /// needed until UpdateSettings has saved false.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            // The indexer returns object, so the cast expects the type the property declares, and
            // the nameof key must match the property name registered with the settings provider.
            get => (bool)this[nameof(UpgradeRequired)];
            set => this[nameof(UpgradeRequired)] = value;
        }

        /// <summary>Address of the NFS-e gateway (scheme and host) that NFSAdmin sends the RPS and cancellations to.</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("https://api.nfse-gateway.example")]
        public string Url_NFSeGateway => (string)this[nameof(Url_NFSeGateway)];

        [UserScopedSetting]
        [DefaultSettingValue("Boletos")]
        public string Pasta_Boletos
        {
            get => (string)this[nameof(Pasta_Boletos)];
            set => this[nameof(Pasta_Boletos)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool WBaixaDeTitulos_EsconderBoasVindas
        {
            get => (bool)this[nameof(WBaixaDeTitulos_EsconderBoasVindas)];
            set => this[nameof(WBaixaDeTitulos_EsconderBoasVindas)] = value;
        }

        /// <summary>
        /// Nothing here checks the range: 0 is stored as the not-set marker, and negative positions
        /// or positions past the field count are kept as given.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_CodigoCliente
        {
            get => (int)this[nameof(Posicao_CodigoCliente)];
            set => this[nameof(Posicao_CodigoCliente)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_NomeCliente
        {
            get => (int)this[nameof(Posicao_NomeCliente)];
            set => this[nameof(Posicao_NomeCliente)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Cidade
        {
            get => (int)this[nameof(Posicao_Cidade)];
            set => this[nameof(Posicao_Cidade)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_UF
        {
            get => (int)this[nameof(Posicao_UF)];
            set => this[nameof(Posicao_UF)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Valor
        {
            get => (int)this[nameof(Posicao_Valor)];
            set => this[nameof(Posicao_Valor)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Desconto
        {
            get => (int)this[nameof(Posicao_Desconto)];
            set => this[nameof(Posicao_Desconto)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Juros
        {
            get => (int)this[nameof(Posicao_Juros)];
            set => this[nameof(Posicao_Juros)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_ValorPago
        {
            get => (int)this[nameof(Posicao_ValorPago)];
            set => this[nameof(Posicao_ValorPago)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Numero
        {
            get => (int)this[nameof(Posicao_Numero)];
            set => this[nameof(Posicao_Numero)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Vencimento
        {
            get => (int)this[nameof(Posicao_Vencimento)];
            set => this[nameof(Posicao_Vencimento)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Posicao_Pagamento
        {
            get => (int)this[nameof(Posicao_Pagamento)];
            set => this[nameof(Posicao_Pagamento)] = value;
        }
    }
}
