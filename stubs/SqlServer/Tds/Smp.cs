// Stand-in for Microsoft SQL Server: one MARS session of a connection (Session Multiplex Protocol). Each write
// (one TDS packet) goes out as an SMP DATA frame; the window told to the client lets it send on.
// Written from the TDS/SMP specification; not SQL Server code.
using System;
using System.IO;

namespace FenteDex.Stubs.SqlServer.Tds
{
    public sealed class SmpSession : Stream
    {
        const int Window = 16;
        readonly Stream _net;
        readonly ushort _id;
        uint _sent;
        public uint Received;
        public readonly MemoryStream Pending = new MemoryStream();

        public SmpSession(Stream net, ushort id) { _net = net; _id = id; }

        void Frame(byte flags, byte[] data, int offset, int count)
        {
            var frame = new byte[16 + count];
            frame[0] = 0x53;
            frame[1] = flags;
            BitConverter.GetBytes(_id).CopyTo(frame, 2);
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 4);
            BitConverter.GetBytes(flags == 0x08 ? ++_sent : _sent).CopyTo(frame, 8);
            BitConverter.GetBytes(Received + Window).CopyTo(frame, 12);
            Array.Copy(data, offset, frame, 16, count);
            _net.Write(frame, 0, frame.Length);
        }

        /// <summary>Tells the client it may send further packets of a request not yet complete.</summary>
        public void Ack() { Frame(0x02, Array.Empty<byte>(), 0, 0); _net.Flush(); }

        public override void Write(byte[] buffer, int offset, int count) => Frame(0x08, buffer, offset, count);
        public override void Flush() => _net.Flush();

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
