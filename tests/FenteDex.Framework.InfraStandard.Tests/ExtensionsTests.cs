using System;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using Xunit;

namespace FenteDex.Framework.InfraStandard.Tests
{
    /// <summary>
    /// The cleaning, checks and number formats the NF-e/NFC-e/CT-e XML and the payment calls
    /// are built with.
    /// </summary>
    public class ExtensionsTests
    {
        [Theory]
        [InlineData("12.345.678/0001-90", "12345678000190")]
        [InlineData("Av. São João, 1.200 - Conceição", "Av Sao Joao 1200 Conceicao")]
        [InlineData("  Rua  da   Paz & Cia ", "Rua da Paz Cia")]
        [InlineData(null, null)]
        public void RemoveIlegalChars_keeps_letters_digits_and_single_spaces(string input, string expected)
        {
            Assert.Equal(expected, input.RemoveIlegalChars());
        }

        [Theory]
        [InlineData("pt-BR")]
        [InlineData("en-US")]
        [InlineData("")]
        public void FormatValue_writes_the_fiscal_XML_form_in_any_culture(string culture)
        {
            using (new PtBrCulture(culture))
            {
                Assert.Equal("1234.50", 1234.5m.FormatValue());
                Assert.Equal("1234.5000", 1234.5m.FormatValue(4));
                Assert.Equal("0.13", 0.125.FormatValue());
                Assert.Equal("12.346", 12.3456.FormatEncerrante());
                Assert.Equal("0.00", ((decimal?)null).FormatValue());
                Assert.Equal("2.67", 2.679.Truncate(2).FormatValue());
            }
        }

        [Theory]
        [InlineData("11.222.333/0001-81", true, false, TipoDeDocumentoIDEnum.CNPJ, "11.222.333/0001-81")]
        [InlineData("11222333000182", false, false, TipoDeDocumentoIDEnum.CNPJ, "11.222.333/0001-82")]
        [InlineData("529.982.247-25", false, true, TipoDeDocumentoIDEnum.CPF, "529.982.247-25")]
        [InlineData("52998224724", false, false, TipoDeDocumentoIDEnum.CPF, "529.982.247-24")]
        [InlineData("1234", false, false, TipoDeDocumentoIDEnum.Unknown, "1234")]
        [InlineData("", false, false, TipoDeDocumentoIDEnum.Unknown, "")]
        public void Document_checks_kind_and_mask(string doc, bool isCnpj, bool isCpf, TipoDeDocumentoIDEnum kind, string masked)
        {
            Assert.Equal(isCnpj, doc.IsCnpj());
            Assert.Equal(isCpf, doc.IsCpf());
            Assert.Equal(kind, doc.GetIdentificationDocType());
            Assert.Equal(masked, doc.ToCPFCNPJ());
        }

        [Theory]
        [InlineData("1234.56", 1234.56)]
        [InlineData("1.234,56", 1234.56)]
        [InlineData("10,5", 10.5)]
        [InlineData("", 0)]
        [InlineData("abc", 0)]
        public void ToDecimal_reads_XML_and_Brazilian_numbers(string text, double expected)
        {
            using (new PtBrCulture())
                Assert.Equal((decimal)expected, text.ToDecimal());
        }

        [Theory]
        [InlineData("2024-12-31 23:59:00", "2025-01-01 00:01:00", DateIntervalEnum.Year, 1)]
        [InlineData("2024-01-31 10:00:00", "2024-03-01 09:00:00", DateIntervalEnum.Month, 2)]
        [InlineData("2024-03-10 23:59:00", "2024-03-11 00:01:00", DateIntervalEnum.Day, 1)]
        [InlineData("2024-03-11 00:01:00", "2024-03-10 23:59:00", DateIntervalEnum.Days, -1)]
        [InlineData("2024-03-10 10:59:59", "2024-03-10 11:00:00", DateIntervalEnum.Hour, 1)]
        [InlineData("2024-03-10 10:00:00", "2024-03-10 11:01:30", DateIntervalEnum.Minute, 61)]
        [InlineData("2024-03-10 10:00:00", "2024-03-10 10:01:00", DateIntervalEnum.Second, 60)]
        public void DateDiff_counts_boundaries_like_SQL_Server(string start, string end, DateIntervalEnum interval, int expected)
        {
            Assert.Equal(expected, DateTime.Parse(start).DateDiff(DateTime.Parse(end), interval));
        }

        [Fact]
        public void FormatText_cuts_and_pads_receipt_columns()
        {
            Assert.Equal("ABCDE", " ABCDEFG ".FormatText(5));
            Assert.Equal("AB   ", "AB".FormatText(5, true, enum_Alignment.Left));
            Assert.Equal("000AB", "AB".FormatText(5, true, enum_Alignment.AlignRight, '0'));
            Assert.Equal("AB", "AB".FormatText(5, false, enum_Alignment.Right));
        }

        [Fact]
        public void Enum_description_falls_back_from_Description_to_Display_to_Enums_display()
        {
            Assert.Equal("DFe", enum_ServiceOrApp.Service_DFe.GetEnumDescription());
            Assert.Equal("application/json", enum_ContentTypeWs.JSon.GetEnumDescription());
            Assert.Equal("Mercado Pago", enum_DW_Operadoras.mercadopago.GetEnumDescription());
            Assert.Null(enum_DW_Operadoras.pix.GetImage());
        }

        /// <summary>
        /// The service window and Service_StopAll pick the services by name ("Service_"), the
        /// wallet and TEF lists and the DFe log walk or print these enums: each value has one name.
        /// </summary>
        [Theory]
        [InlineData(typeof(enum_ServiceOrApp))]
        [InlineData(typeof(enum_DW_Operadoras))]
        [InlineData(typeof(enum_DW_Tef))]
        [InlineData(typeof(enum_BeltaDex_T008))]
        public void Enums_read_back_as_text_have_one_name_per_value(Type type)
        {
            Assert.Equal(Enum.GetNames(type).Length, Enum.GetValues(type).Cast<object>().Distinct().Count());
            if (type == typeof(enum_ServiceOrApp))
                Assert.Equal(new[] { "DFe", "SuperManager", "Update", "TankMonitor", "Boleto", "PosCard", "Sync", "Backup", "Mobile" },
                    Enum.GetValues<enum_ServiceOrApp>().Where(a => a.ToString().StartsWith("Service_")).Select(a => a.GetEnumDescription()));
        }
    }
}
