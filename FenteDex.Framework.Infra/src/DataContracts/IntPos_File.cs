/*
 * Holds one IntPos record as typed properties, each tagged by a Description attribute with a
 * two-part field code such as "003-000"; codes whose second part is XXX sit on list properties
 * that hold several values. Four properties carry Required for DataAnnotations validation. The
 * constructor fills only the receipt list, the transaction status and the trailer, so every other
 * string, nullable value and list starts as null until set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.Infra.Enums.Intpos;

namespace FenteDex.Framework.Infra.DataContracts
{

    /// <summary>
    /// Plain mutable container: no property checks its value on set, so ranges and formats are left
    /// to whatever fills or reads it.
    /// </summary>
    public class IntPos_File
    {
        /// <summary>
        /// Only _029_ComprovanteCompleto is created here; the other list properties, such as
        /// _019_DataVencimento or _715_ComprovanteViaEstabelecimento, stay null, so code adding to
        /// them must assign a list first.
        /// </summary>
        public IntPos_File()
        {
            _029_ComprovanteCompleto = new List<string>();
            // Yields "1", which the summary on _009_StatusTransacao lists as Confirmada, so a new
            // record reads as confirmed unless "0" is set.
            _009_StatusTransacao = 1.ToString();

            // Starts the nullable trailer at 0 rather than null, so a fresh instance already
            // satisfies the Required check on _999_Trailer.
            _999_Trailer = 0;

        }



        /// <summary>
        /// A non-nullable enum is never null, so Required alone never rejects this property; an
        /// unset header holds the enum's zero value.
        /// </summary>
        [Required]
        [Description("000-000")]
        public enum_intpos_types _000_Header
        {
            get; set;
        }

        /// <summary>
        /// As with the header, an int always has a value, 0 when never set, so Required passes
        /// whatever it holds.
        /// </summary>
        [Required]
        [Description("000-001")]
        public int _000_001_Integradora
        {
            get; set;
        }

        [Description("000-002")]
        public int? _000_002_Operadora
        {
            get; set;
        }

        [Description("000-003")]
        public int? _000_003_Banco
        {
            get; set;
        }

        [Description("000-004")]
        public int? _000_004_Tef_funcao
        {
            get; set;
        }

        /// <summary>
        /// For strings Required by default rejects null, empty and whitespace-only values, and this
        /// is the only string property marked Required.
        /// </summary>
        [Required]
        [Description("001-000")]
        public string _001_Identificacao
        {
            get; set;
        }

        [Description("002-000")]
        public string _002_DocumentoFiscalVinculado
        {
            get; set;
        }

        /// <summary>
        /// Amounts here and in _050_ValorTaxa and _709_ValorDesconto are decimal?, while the
        /// per-installment and per-product value lists below hold double.
        /// </summary>
        [Description("003-000")]
        public decimal? _003_ValorTotal
        {
            get; set;
        }

        [Description("004-000")]
        public int? _004_Moeda
        {
            get; set;
        }

        [Description("005-000")]
        public string _005_Cmc7
        {
            get; set;
        }

        [Description("006-000")]
        public string _006_TipoPessoa
        {
            get; set;
        }

        [Description("007-000")]
        public string _007_DocumentoPessoa
        {
            get; set;
        }

        [Description("008-000")]
        public string _008_DataCheque
        {
            get; set;
        }

        /// <summary>
        /// Status da transação
        /// 
        /// Valores válidos
        /// 
        /// 0 – Desfeita
        /// 1 - Confirmada
        /// 
        /// </summary>                
        [Description("009-000")]
        public string _009_StatusTransacao
        {
            get; set;
        }

        [Description("010-000")]
        public string _010_NomeRede
        {
            get; set;
        }

        [Description("011-000")]
        public string _011_TipoTransacao
        {
            get; set;
        }

        [Description("012-000")]
        public string _012_NSU
        {
            get; set;
        }

        [Description("013-000")]
        public string _013_AUT
        {
            get; set;
        }

        [Description("014-000")]
        public string _014_NumeroLote
        {
            get; set;
        }

        [Description("015-000")]
        public string _015_TimeStampHost
        {
            get; set;
        }

        [Description("016-000")]
        public string _016_TimeStampLocal
        {
            get; set;
        }

        [Description("017-000")]
        public string _017_TipoParcelamento
        {
            get; set;
        }

        [Description("018-000")]
        public int? _018_QuantidadeParcelas
        {
            get; set;
        }

        /// <summary>
        /// Installment data is spread over three separate lists (due dates, amounts, NSUs), and
        /// nothing in this class ties their lengths to each other or to _018_QuantidadeParcelas.
        /// </summary>
        [Description("019-XXX")]
        public List<DateTime> _019_DataVencimento
        {
            get; set;
        }

        [Description("020-XXX")]
        public List<double> _020_ValorParcela
        {
            get; set;
        }

        [Description("021-XXX")]
        public List<string> _021_NSU_Parcela
        {
            get; set;
        }

        [Description("022-000")]
        public string _022_DataTransacao
        {
            get; set;
        }

        [Description("023-000")]
        public string _023_HoraTransacao
        {
            get; set;
        }

        [Description("024-000")]
        public string _024_DataPreDatado
        {
            get; set;
        }

        [Description("025-000")]
        public string _025_NSUCancelado
        {
            get; set;
        }

        [Description("026-000")]
        public string _026_TimeStampCancel
        {
            get; set;
        }

        [Description("027-000")]
        public string _027_Finalizacao
        {
            get; set;
        }

        /// <summary>
        /// This and the next property share the first code part 028 and differ in the second part,
        /// 000 and 001; the same pattern appears for 000-001 to 000-004 and for 701-022 and
        /// 701-034.
        /// </summary>
        [Description("028-000")]
        public int? _028_000_QuantidadeLinhaComprovante
        {
            get; set;
        }

        [Description("028-001")]
        public int? _028_001_QuebraLinhaComprovante
        {
            get; set;
        }

        /// <summary>
        /// The only list the constructor creates, so it can be added to right away and is empty,
        /// not null, on a new record.
        /// </summary>
        [Description("029-XXX")]
        public List<string> _029_ComprovanteCompleto
        {
            get; set;
        }

        [Description("030-000")]
        public string _030_TextoOperador
        {
            get; set;
        }

        [Description("031-000")]
        public string _031_TextoCliente
        {
            get; set;
        }


        [Description("032-000")]
        public string _032_Autenticacao
        {
            get; set;
        }

        [Description("033-000")]
        public string _033_Banco
        {
            get; set;
        }

        [Description("034-000")]
        public string _034_Agencia
        {
            get; set;
        }

        [Description("035-000")]
        public string _035_AgenciaDV
        {
            get; set;
        }

        [Description("036-000")]
        public string _036_Conta
        {
            get; set;
        }

        [Description("037-000")]
        public string _037_ContaDV
        {
            get; set;
        }

        [Description("038-000")]
        public string _038_NumeroCheque
        {
            get; set;
        }

        [Description("039-000")]
        public string _039_NumeroChequeDV
        {
            get; set;
        }

        [Description("040-000")]
        public string _040_NomeAdministradora
        {
            get; set;
        }

        [Description("050-000")]
        public decimal? _050_ValorTaxa
        {
            get; set;
        }

        [Description("204-001")]
        public string _204_NumeroCupomFiscal
        {
            get; set;
        }

        [Description("210-084")]
        public string _210_084_NomeSoftwareHouse
        {
            get; set;
        }

        /// <summary>
        /// Nullable bool: null means the value was never set, which is distinct from false.
        /// </summary>
        [Description("507-001")]
        public bool? _507_HabilitaBotaoCombustivel
        { get; set; }

        /// <summary>
        /// The product lists 515, 524, 534 and 537 are separate, and nothing here keeps their
        /// counts equal.
        /// </summary>
        [Description("515-XXX")]
        public List<string> _515_Produto_EAN
        {
            get; set;
        }

        [Description("524-XXX")]
        public List<double> _524_Produto_ValorVenda
        {
            get; set;
        }

        [Description("534-XXX")]
        public List<double> _534_Produto_Qtde
        {
            get; set;
        }

        [Description("537-XXX")]
        public List<string> _537_Produto_Descricao
        {
            get; set;
        }

        [Description("701-022")]
        public bool? _701_022_HabilitaAtualizacaoValorTotal
        {
            get; set;
        }

        [Description("701-034")]
        public int? _701_034_IndicadorTratamentoEspecial
        {
            get; set;
        }

        [Description("706-000")]
        public string _706_CapacidadeAutomacao
        {
            get; set;
        }

        [Description("709-000")]
        public decimal? _709_ValorDesconto
        {
            get; set;
        }

        [Description("711-XXX")]
        public List<string> _711_ComprovanteReduzido
        {
            get; set;
        }

        [Description("713-XXX")]
        public List<string> _713_ComprovanteViaCliente
        {
            get; set;
        }

        [Description("714-000")]
        public int? _714_RecorteEntraVias
        {
            get; set;
        }

        [Description("715-XXX")]
        public List<string> _715_ComprovanteViaEstabelecimento
        {
            get; set;
        }

        [Description("748-000")]
        public string _748_BandeiraPadrao
        {
            get; set;
        }

        [Description("997-000")]
        public string _997_IP
        {
            get; set;
        }

        [Description("998-000")]
        public string _998_Empresa
        {
            get; set;
        }

        /// <summary>
        /// Unlike the header and integrator fields, this nullable int can fail Required: setting it
        /// back to null makes validation reject the record.
        /// </summary>
        [Required]
        [Description("999-999")]
        public int? _999_Trailer
        {
            get; set;
        }

    }
}
