// Stand-in for Microsoft SQL Server: a TDS listener over SQLite. This part speaks TDS 7.4 with
// one client: prelogin, login, SQL batches, RPC sp_executesql with typed parameters, attention,
// and answers with column metadata, rows, DONE tokens and ERROR tokens.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// One client connection.
    /// </summary>
    internal sealed class TdsSession
    {
        #region Constants

        /// <summary>
        /// The packet size is fixed at 4096 in this stub, and the login reply announces it whatever
        /// size the client asked for; SQL Server uses the packet size that the client requests in
        /// its login record.
        /// </summary>
        private const int PacketSize = 4096;

        private const ushort DoneMore = 0x0001;
        private const ushort DoneError = 0x0002;
        private const ushort DoneCount = 0x0010;
        private const ushort DoneAttention = 0x0020;
        private const ushort CommandSelect = 0xC1;
        private const ushort CommandInsert = 0xC3;
        private const ushort CommandDelete = 0xC4;
        private const ushort CommandUpdate = 0xC5;

        #endregion

        #region Fields

        private readonly TcpClient client;
        private readonly SqliteBackend backend;
        private readonly ushort spid;
        private NetworkStream stream;
        private byte packetId;

        #endregion

        #region Constructor

        public TdsSession(TcpClient client, SqliteBackend backend, ushort spid)
        {
            this.client = client;
            this.backend = backend;
            this.spid = spid;
        }

        #endregion

        #region Message loop

        /// <summary>
        /// Answers the client's messages until it disconnects.
        /// </summary>
        public void Run()
        {
            try
            {
                using (this.client)
                {
                    this.client.NoDelay = true;
                    this.stream = this.client.GetStream();
                    byte[] message;
                    while ((message = this.ReadMessage(out byte type)) != null)
                    {
                        byte[] reply;
                        try
                        {
                            reply = this.Answer(type, message);
                        }
                        catch (Exception ex) when (!(ex is IOException))
                        {
                            // A message the stand-in cannot read still gets an answer.
                            reply = Error(ex.Message, type == 0x03 ? (byte)0xFE : (byte)0xFD);
                        }

                        this.Send(reply);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
            {
                // The client went away.
            }
        }

        /// <summary>
        /// The reply to one client message.
        /// </summary>
        private byte[] Answer(byte type, byte[] message)
        {
            switch (type)
            {
                case 0x12:
                    return Prelogin();
                case 0x10:
                    return LoginAck(message);
                case 0x01:
                    int start = SkipAllHeaders(message);
                    return this.Run(Encoding.Unicode.GetString(message, start, message.Length - start), null, false);
                case 0x03:
                    return this.Rpc(message);
                case 0x06:
                    // An attention is answered only after the reply to the previous message has
                    // been sent, so nothing is cancelled here; SQL Server stops the running batch
                    // when the attention arrives and then acknowledges it.
                    return Done(0xFD, DoneAttention, 0, 0);
                default:
                    // Transaction manager requests and the rest: nothing to do.
                    return Done(0xFD, 0, 0, 0);
            }
        }

        /// <summary>
        /// Reads the packets of one message and returns their joined payload, or null at the end
        /// of the stream.
        /// </summary>
        private byte[] ReadMessage(out byte type)
        {
            type = 0;
            MemoryStream payload = new MemoryStream();
            byte[] header = new byte[8];
            while (true)
            {
                if (!this.ReadExactly(header))
                {
                    return null;
                }

                type = header[0];
                byte[] body = new byte[Math.Max(0, ((header[2] << 8) | header[3]) - 8)];
                if (!this.ReadExactly(body))
                {
                    return null;
                }

                payload.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return payload.ToArray();
                }
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = this.stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }

                read += n;
            }

            return true;
        }

        /// <summary>
        /// Sends a token stream as reply packets.
        /// </summary>
        private void Send(byte[] data)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                byte[] packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(offset + chunk >= data.Length ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[4] = (byte)(this.spid >> 8);
                packet[5] = (byte)this.spid;
                packet[6] = ++this.packetId;
                Buffer.BlockCopy(data, offset, packet, 8, chunk);
                this.stream.Write(packet, 0, packet.Length);
                offset += chunk;
            }
            while (offset < data.Length);
            this.stream.Flush();
        }

        #endregion

        #region Prelogin and login

        /// <summary>
        /// Prelogin reply: version 15.0, encryption not supported, no instance, no MARS.
        /// </summary>
        private static byte[] Prelogin()
        {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            MemoryStream data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                data.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length }, 0, 5);
                offset += options[i].Length;
            }

            data.WriteByte(0xFF);
            foreach (byte[] option in options)
            {
                data.Write(option, 0, option.Length);
            }

            return data.ToArray();
        }

        /// <summary>
        /// Login reply: any sign-in is accepted. Database, collation and packet size changes,
        /// LOGINACK and DONE.
        /// </summary>
        private static byte[] LoginAck(byte[] login)
        {
            // The database name: offset and character count at 68 in the login record.
            int offset = BitConverter.ToUInt16(login, 68);
            int chars = BitConverter.ToUInt16(login, 70);
            TokenWriter w = new TokenWriter();
            // The database that the client names is accepted and echoed back without any check.
            // SQL Server refuses a login to a database that does not exist or cannot be opened.
            w.EnvChange(1, chars > 0 ? Encoding.Unicode.GetString(login, offset, chars * 2) : "master", "master");

            w.Byte(0xE3);
            w.UInt16((ushort)(1 + 1 + TokenWriter.Collation.Length + 1));
            w.Byte(7);
            w.Byte((byte)TokenWriter.Collation.Length);
            w.Bytes(TokenWriter.Collation);
            w.Byte(0);

            string program = "Microsoft SQL Server";
            w.Byte(0xAD);
            w.UInt16((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            w.Byte(1);
            w.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.BVarChar(program);
            w.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });

            w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            w.Done(0xFD, 0, 0, 0);
            return w.ToArray();
        }

        #endregion

        #region Batches and RPC

        /// <summary>
        /// Runs an RPC: sp_executesql (sent as proc id 10) with the statement, its declarations
        /// and the values.
        /// </summary>
        private byte[] Rpc(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            ushort nameLength = r.UInt16();
            string procedure = nameLength == 0xFFFF ? (r.UInt16() == 10 ? "sp_executesql" : "?") : r.Text(nameLength);
            r.UInt16();
            List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
            while (!r.AtEnd)
            {
                string name = r.Text(r.Byte());
                r.Byte();
                parameters.Add(new KeyValuePair<string, object>(name, r.TypedValue()));
            }

            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count == 0)
            {
                return Error("Could not find stored procedure '" + procedure + "'.", 0xFE);
            }

            // The second sp_executesql parameter, the declaration list, is skipped, and output
            // parameters are never written back. SQL Server types the values by those declarations
            // and returns output values in RETURNVALUE tokens.
            return this.Run(Convert.ToString(parameters[0].Value), parameters.GetRange(2, Math.Max(0, parameters.Count - 2)), true);
        }

        /// <summary>
        /// Runs the text on the database and writes its results. Inside an RPC each statement ends
        /// with DONEINPROC and the whole with RETURNSTATUS and DONEPROC.
        /// </summary>
        private byte[] Run(string text, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            List<ResultSet> results;
            bool schemaOnly;
            try
            {
                results = this.backend.Execute(text, parameters, out schemaOnly);
            }
            catch (SqlError error)
            {
                return Error(error.Message, rpc ? (byte)0xFE : (byte)0xFD);
            }

            // The client counts affected rows only from DONE tokens whose command is not a SELECT.
            string verb = text.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
            // A statement that does not begin with INSERT or DELETE is reported under the UPDATE
            // command code, even one that begins with a comment or WITH. SQL Server reports the
            // code of the statement it actually ran.
            ushort otherCommand = verb == "INSERT" ? CommandInsert : verb == "DELETE" ? CommandDelete : CommandUpdate;

            TokenWriter w = new TokenWriter();
            for (int i = 0; i < results.Count; i++)
            {
                ResultSet result = results[i];
                ushort status = DoneCount;
                long count = result.RecordsAffected;
                if (result.Columns != null)
                {
                    w.ColMetadata(result.Columns);
                    count = schemaOnly ? 0 : result.Rows.Count;
                    status = schemaOnly ? (ushort)0 : DoneCount;
                    foreach (object[] row in schemaOnly ? new List<object[]>() : result.Rows)
                    {
                        w.Row(result.Columns, row);
                    }
                }

                if (rpc || i < results.Count - 1)
                {
                    status |= DoneMore;
                }

                w.Done(rpc ? (byte)0xFF : (byte)0xFD, status, result.Columns != null ? CommandSelect : otherCommand, count);
            }

            if (rpc)
            {
                w.Byte(0x79);
                w.Int32(0);
                w.Done(0xFE, 0, 0, 0);
            }
            else if (results.Count == 0)
            {
                w.Done(0xFD, 0, 0, 0);
            }

            return w.ToArray();
        }

        /// <summary>
        /// ERROR token (class 16) followed by a DONE or DONEPROC with the error bit.
        /// </summary>
        private static byte[] Error(string message, byte doneToken)
        {
            TokenWriter w = new TokenWriter();
            string server = "SqlServerStandIn";
            w.Byte(0xAA);
            w.UInt16((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            // Every error carries number 50000, state 1 and class 16 in this stub. SQL Server
            // sends the number, state and severity of the actual error.
            w.Int32(50000);
            w.Byte(1);
            w.Byte(16);
            w.UInt16((ushort)message.Length);
            w.Bytes(Encoding.Unicode.GetBytes(message));
            w.BVarChar(server);
            w.BVarChar(string.Empty);
            w.Int32(1);
            w.Done(doneToken, DoneError, 0, 0);
            return w.ToArray();
        }

        /// <summary>
        /// A lone DONE token.
        /// </summary>
        private static byte[] Done(byte token, ushort status, ushort command, long count)
        {
            TokenWriter w = new TokenWriter();
            w.Done(token, status, command, count);
            return w.ToArray();
        }

        /// <summary>
        /// Offset after the ALL_HEADERS block (its UInt32 total length) of a batch or RPC message.
        /// </summary>
        private static int SkipAllHeaders(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        #endregion
    }

    #region Token writer

    /// <summary>
    /// Writes TDS tokens and values into a buffer.
    /// </summary>
    internal sealed class TokenWriter
    {
        /// <summary>Collation sent with text columns and in the login (Latin1_General_CI_AS).</summary>
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
        private readonly MemoryStream buffer = new MemoryStream();

        public byte[] ToArray()
        {
            return this.buffer.ToArray();
        }

        public void Byte(byte value)
        {
            this.buffer.WriteByte(value);
        }

        public void Bytes(byte[] value)
        {
            this.buffer.Write(value, 0, value.Length);
        }

        public void UInt16(ushort value)
        {
            this.Bytes(BitConverter.GetBytes(value));
        }

        public void Int32(int value)
        {
            this.Bytes(BitConverter.GetBytes(value));
        }

        /// <summary>B_VARCHAR: one-byte character count, then UTF-16.</summary>
        public void BVarChar(string value)
        {
            this.Byte((byte)value.Length);
            this.Bytes(Encoding.Unicode.GetBytes(value));
        }

        /// <summary>ENVCHANGE with a new and an old text value.</summary>
        public void EnvChange(byte type, string newValue, string oldValue)
        {
            this.Byte(0xE3);
            this.UInt16((ushort)(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2));
            this.Byte(type);
            this.BVarChar(newValue);
            this.BVarChar(oldValue);
        }

        /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
        public void Done(byte token, ushort status, ushort command, long count)
        {
            this.Byte(token);
            this.UInt16(status);
            this.UInt16(command);
            this.Bytes(BitConverter.GetBytes(count));
        }

        /// <summary>COLMETADATA: per column user type, flags (nullable, identity), TYPE_INFO, name.</summary>
        public void ColMetadata(List<ResultColumn> columns)
        {
            this.Byte(0x81);
            this.UInt16((ushort)columns.Count);
            foreach (ResultColumn column in columns)
            {
                this.Bytes(new byte[4]);
                this.UInt16((ushort)(0x0001 | (column.Identity ? 0x0010 : 0)));
                switch (column.Kind)
                {
                    case SqlKind.Int:
                        this.Bytes(new byte[] { 0x26, 4 });
                        break;
                    case SqlKind.Bit:
                        this.Bytes(new byte[] { 0x68, 1 });
                        break;
                    case SqlKind.Float:
                        this.Bytes(new byte[] { 0x6D, 8 });
                        break;
                    case SqlKind.Money:
                        this.Bytes(new byte[] { 0x6E, 8 });
                        break;
                    case SqlKind.DateTime:
                        this.Bytes(new byte[] { 0x6F, 8 });
                        break;
                    default:
                        this.Byte(0xE7);
                        this.UInt16(8000);
                        this.Bytes(Collation);
                        break;
                }

                this.BVarChar(column.Name.Length > 128 ? column.Name.Substring(0, 128) : column.Name);
            }
        }

        /// <summary>ROW: each value in its column's type; length 0 (0xFFFF for text) is NULL.</summary>
        public void Row(List<ResultColumn> columns, object[] row)
        {
            this.Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                object value = row[i];
                if (value == null)
                {
                    if (columns[i].Kind == SqlKind.NVarChar)
                    {
                        this.UInt16(0xFFFF);
                    }
                    else
                    {
                        this.Byte(0);
                    }

                    continue;
                }

                switch (columns[i].Kind)
                {
                    case SqlKind.Int:
                        this.Byte(4);
                        this.Int32((int)value);
                        break;
                    case SqlKind.Bit:
                        this.Byte(1);
                        this.Byte((bool)value ? (byte)1 : (byte)0);
                        break;
                    case SqlKind.Float:
                        this.Byte(8);
                        this.Bytes(BitConverter.GetBytes((double)value));
                        break;
                    case SqlKind.Money:
                        long units = (long)Math.Round((decimal)value * 10000m);
                        this.Byte(8);
                        this.Int32((int)(units >> 32));
                        this.Int32((int)(uint)units);
                        break;
                    case SqlKind.DateTime:
                        DateTime date = (DateTime)value;
                        this.Byte(8);
                        this.Int32((int)(date.Date - SqlEpoch).TotalDays);
                        this.Int32((int)Math.Min(25919999, Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3)));
                        break;
                    default:
                        byte[] text = Encoding.Unicode.GetBytes((string)value);
                        this.UInt16((ushort)text.Length);
                        this.Bytes(text);
                        break;
                }
            }
        }
    }

    #endregion

    #region Token reader

    /// <summary>
    /// Reads the values of an RPC message: names and TYPE_INFO-described parameter values.
    /// </summary>
    internal sealed class TdsReader
    {
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
        private readonly byte[] data;
        private int position;

        public TdsReader(byte[] data, int position)
        {
            this.data = data;
            this.position = position;
        }

        public bool AtEnd
        {
            get { return this.position >= this.data.Length; }
        }

        public byte Byte()
        {
            return this.data[this.position++];
        }

        public ushort UInt16()
        {
            return BitConverter.ToUInt16(this.Bytes(2), 0);
        }

        public byte[] Bytes(int count)
        {
            byte[] value = new byte[count];
            Buffer.BlockCopy(this.data, this.position, value, 0, count);
            this.position += count;
            return value;
        }

        /// <summary>UTF-16 text of the given character count.</summary>
        public string Text(int chars)
        {
            return Encoding.Unicode.GetString(this.Bytes(chars * 2));
        }

        /// <summary>
        /// Reads TYPE_INFO and the value that follows, for the types System.Data.SqlClient sends:
        /// INTN, BITN, FLTN, MONEYN, DATETIMN, DECIMALN/NUMERICN, NVARCHAR and NTEXT; returns int, long,
        /// bool, double, decimal, DateTime, string or null.
        /// </summary>
        public object TypedValue()
        {
            byte type = this.Byte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6E: // MONEYN
                case 0x6F: // DATETIMN
                {
                    this.Byte();
                    int length = this.Byte();
                    if (length == 0)
                    {
                        return null;
                    }

                    byte[] v = this.Bytes(length);
                    switch (type)
                    {
                        case 0x26:
                            return length == 1 ? v[0] : length == 2 ? BitConverter.ToInt16(v, 0) : length == 4 ? BitConverter.ToInt32(v, 0) : (object)BitConverter.ToInt64(v, 0);
                        case 0x68:
                            return v[0] != 0;
                        case 0x6D:
                            return length == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0);
                        case 0x6E:
                            return (((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4)) / 10000m;
                        default:
                            // DATETIME: days since 1900 and 1/300 s.
                            return SqlEpoch.AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
                    }
                }

                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                {
                    this.Byte();
                    this.Byte();
                    int scale = this.Byte();
                    int length = this.Byte();
                    if (length == 0)
                    {
                        return null;
                    }

                    bool positive = this.Byte() == 1;
                    decimal value = (decimal)new BigInteger(this.Bytes(length - 1), true, false) / (decimal)BigInteger.Pow(10, scale);
                    return positive ? value : -value;
                }

                case 0xE7: // NVARCHAR
                {
                    ushort max = this.UInt16();
                    this.Bytes(5);
                    if (max != 0xFFFF)
                    {
                        ushort length = this.UInt16();
                        return length == 0xFFFF ? null : Encoding.Unicode.GetString(this.Bytes(length));
                    }

                    // nvarchar(max): total length, then chunks of UInt32 length + data, ending with 0.
                    if (BitConverter.ToUInt64(this.Bytes(8), 0) == ulong.MaxValue)
                    {
                        return null;
                    }

                    MemoryStream chunks = new MemoryStream();
                    int chunk;
                    while ((chunk = BitConverter.ToInt32(this.Bytes(4), 0)) > 0)
                    {
                        chunks.Write(this.Bytes(chunk), 0, chunk);
                    }

                    return Encoding.Unicode.GetString(chunks.ToArray());
                }
            }

            if (type == 0x63)
            {
                // NTEXT, as the client sends a statement of more than 4000 characters: max length,
                // collation, then the value's length (-1 = NULL) and data.
                this.Bytes(4 + 5);
                int length = BitConverter.ToInt32(this.Bytes(4), 0);
                return length < 0 ? null : Encoding.Unicode.GetString(this.Bytes(length));
            }

            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
        }
    }

    #endregion
}
