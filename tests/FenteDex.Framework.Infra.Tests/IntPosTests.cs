using System;
using System.Globalization;
using System.IO;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Enums.Intpos;
using Xunit;

namespace FenteDex.Framework.Infra.Tests
{
#if NETFRAMEWORK
    // Only on net48 (Mono with MONO_IOMAP=all): InfraStandard's Utility_Folder.CreatePath appends
    // a backslash to the Req/Resp folder, which .NET on Linux takes as part of the name.
    /// <summary>
    /// The wallet client writes its request to Req/IntPos.001 and the point of sale answers in
    /// Resp/IntPos.001, both as "field = value" lines.
    /// </summary>
    public class IntPosTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "intpos-" + Guid.NewGuid().ToString("N"));
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

        public IntPosTests()
        {
            CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = _culture;
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Request_IsWrittenAsFieldLines_AndClearsTheOldResponse()
        {
            var intPos = new IntPos(_dir);
            File.WriteAllText(intPos.FileRx_001, "000-000 = CRT");
            intPos.ObjIntPos = new IntPos_File
            {
                _000_Header = enum_intpos_types.Transacao,
                _000_001_Integradora = 2,
                _001_Identificacao = "4711",
                _003_ValorTotal = 12.50m,
                _507_HabilitaBotaoCombustivel = null,
            };

            intPos.Write(enum_intpos_path.Req);

            Assert.False(File.Exists(intPos.FileRx_001));
            Assert.Equal(new[]
            {
                "000-000 = CRT",
                "000-001 = 2",
                "001-000 = 4711",
                "003-000 = 12,50",
                "009-000 = 1",
                "999-999 = 0",
            }, File.ReadAllLines(intPos.FileTx_001));
        }

        [Fact]
        public void WholeAmounts_ReadBackAsWritten()
        {
            var intPos = new IntPos(_dir);
            intPos.ObjIntPos = new IntPos_File { _000_Header = enum_intpos_types.Transacao, _003_ValorTotal = 100m, _020_ValorParcela = [50] };

            intPos.Write(enum_intpos_path.Req);
            intPos.Read(enum_intpos_path.Req);

            Assert.Equal(100m, intPos.ObjIntPos._003_ValorTotal);
            Assert.Equal(new[] { 50.0 }, intPos.ObjIntPos._020_ValorParcela);
        }

        [Fact]
        public void Response_IsReadIntoTheFields()
        {
            var intPos = new IntPos(_dir);
            File.WriteAllLines(intPos.FileRx_001, new[]
            {
                "000-000 = CRT",
                "001-000 = 4711",
                "003-000 = 1250",
                "009-000 = 0",
                "012-000 = 000654321",
                "020-001 = 6.25",
                "020-002 = 625",
                "028-000 = 2",
                "029-001 = \"VIA CLIENTE\"",
                "029-002 = \"APROVADO\"",
                "999-999 = 0",
            });

            intPos.Read(enum_intpos_path.Resp);

            var file = intPos.ObjIntPos;
            Assert.Equal(enum_intpos_types.Transacao, file._000_Header);
            Assert.Equal("4711", file._001_Identificacao);
            Assert.Equal(12.50m, file._003_ValorTotal);
            Assert.Equal("0", file._009_StatusTransacao);
            Assert.Equal("000654321", file._012_NSU);
            Assert.Equal(new[] { 6.25, 6.25 }, file._020_ValorParcela);
            Assert.Equal(2, file._028_000_QuantidadeLinhaComprovante);
            Assert.Equal(new[] { "VIA CLIENTE", "APROVADO" }, file._029_ComprovanteCompleto);
        }

        [Fact]
        public void Amounts_AreReadAlike_UnderADotCulture()
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var intPos = new IntPos(_dir);
            File.WriteAllLines(intPos.FileRx_001, new[] { "000-000 = CRT", "003-000 = 12,50", "050-000 = 1.25", "999-999 = 0" });

            intPos.Read(enum_intpos_path.Resp);

            Assert.Equal(12.50m, intPos.ObjIntPos._003_ValorTotal);
            Assert.Equal(1.25m, intPos.ObjIntPos._050_ValorTaxa);
        }

        [Fact]
        public void EmptyAmount_ReadsAsNull()
        {
            var intPos = new IntPos(_dir);
            File.WriteAllLines(intPos.FileRx_001, new[] { "000-000 = CRT", "003-000 = 1250", "050-000 = ", "999-999 = 0" });

            intPos.Read(enum_intpos_path.Resp);

            Assert.Equal(12.50m, intPos.ObjIntPos._003_ValorTotal);
            Assert.Null(intPos.ObjIntPos._050_ValorTaxa);
        }

        [Fact]
        public void MissingResponse_ReadsAsNull()
        {
            var intPos = new IntPos(_dir);

            intPos.Read(enum_intpos_path.Resp);

            Assert.Null(intPos.ObjIntPos);
        }
    }
#endif
}
