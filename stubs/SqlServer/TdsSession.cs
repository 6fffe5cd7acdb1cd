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

        private const byte PacketReply = 0x04;
        private static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSERVER_STANDIN_TRACE") == "1";
        private const int PacketSize = 4096;

        private const ushort DoneMore = 0x0001;
        private const ushort DoneError = 0x0002;
        private const ushort DoneCount = 0x0010;
        private const ushort DoneAttention = 0x0020;
        private const ushort CommandSelect = 0xC1;
        private const ushort CommandInsert = 0xC3;
        private const ushort CommandDelete = 0xC4;
        private const ushort CommandUpdate = 0xC5;

        /// <summary>Collation sent with text columns and in the login (Latin1_General_CI_AS).</summary>
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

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
                    while (true)
                    {
                        byte[] message = this.ReadMessage(out byte type);
                        if (message == null)
                        {
                            return;
                        }

                        if (Trace)
                        {
                            Console.Error.WriteLine("spid " + this.spid + ": message 0x" + type.ToString("X2") + ", " + message.Length + " bytes");
                        }

                        byte[] reply;
                        try
                        {
                            reply = this.Answer(type, message);
                        }
                        catch (Exception ex) when (!(ex is IOException))
                        {
                            // A message the stand-in cannot read still gets an answer.
                            reply = Error(50000, ex.Message, type == 0x03 ? (byte)0xFE : (byte)0xFD);
                        }

                        this.Send(reply);
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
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
                    return this.Batch(message);
                case 0x03:
                    return this.Rpc(message);
                case 0x06:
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
                if (!this.ReadExactly(header, 8))
                {
                    return null;
                }

                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[Math.Max(0, length - 8)];
                if (!this.ReadExactly(body, body.Length))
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

        private bool ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = this.stream.Read(buffer, read, count - read);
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
                bool last = offset + chunk >= data.Length;
                byte[] packet = new byte[chunk + 8];
                packet[0] = PacketReply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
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
            byte[] version = { 15, 0, 0x07, 0xD0, 0, 0 };
            byte[][] options = { version, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            MemoryStream data = new MemoryStream();
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                data.WriteByte((byte)i);
                data.WriteByte((byte)(offset >> 8));
                data.WriteByte((byte)offset);
                data.WriteByte((byte)(options[i].Length >> 8));
                data.WriteByte((byte)options[i].Length);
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
            string database = "master";
            if (login.Length >= 72)
            {
                int offset = BitConverter.ToUInt16(login, 68);
                int chars = BitConverter.ToUInt16(login, 70);
                if (chars > 0 && offset + chars * 2 <= login.Length)
                {
                    database = Encoding.Unicode.GetString(login, offset, chars * 2);
                }
            }

            TokenWriter w = new TokenWriter();
            w.EnvChange(1, database, "master");

            w.Byte(0xE3);
            w.UInt16((ushort)(1 + 1 + Collation.Length + 1));
            w.Byte(7);
            w.Byte((byte)Collation.Length);
            w.Bytes(Collation);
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
        /// Runs a SQL batch (after its ALL_HEADERS).
        /// </summary>
        private byte[] Batch(byte[] message)
        {
            int start = SkipAllHeaders(message);
            string text = Encoding.Unicode.GetString(message, start, message.Length - start);
            return this.Run(text, null, false);
        }

        /// <summary>
        /// Runs an RPC: sp_executesql with the statement, its declarations and the values.
        /// </summary>
        private byte[] Rpc(byte[] message)
        {
            TdsReader r = new TdsReader(message, SkipAllHeaders(message));
            ushort nameLength = r.UInt16();
            string procedure;
            if (nameLength == 0xFFFF)
            {
                ushort id = r.UInt16();
                procedure = id == 10 ? "sp_executesql" : "proc id " + id;
            }
            else
            {
                procedure = r.Text(nameLength);
            }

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
                return Error(2812, "Could not find stored procedure '" + procedure + "'.", 0xFE);
            }

            string statement = Convert.ToString(parameters[0].Value);
            List<KeyValuePair<string, object>> values = parameters.Count > 2 ? parameters.GetRange(2, parameters.Count - 2) : null;
            return this.Run(statement, values, true);
        }

        /// <summary>
        /// Runs the text on the database and writes its results. Inside an RPC each statement ends
        /// with DONEINPROC and the whole with RETURNSTATUS and DONEPROC.
        /// </summary>
        private byte[] Run(string text, List<KeyValuePair<string, object>> parameters, bool rpc)
        {
            if (Trace)
            {
                Console.Error.WriteLine("spid " + this.spid + ": " + text + (parameters == null ? string.Empty : " [" + string.Join(", ", parameters.ConvertAll(p => p.Key + "=" + p.Value)) + "]"));
            }

            List<ResultSet> results;
            bool schemaOnly;
            try
            {
                results = this.backend.Execute(text, parameters, out schemaOnly);
            }
            catch (SqlError error)
            {
                return Error(error.Number, error.Message, rpc ? (byte)0xFE : (byte)0xFD);
            }

            // The client counts affected rows only from DONE tokens whose command is not a SELECT.
            string verb = text.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
            ushort otherCommand = verb == "INSERT" ? CommandInsert : verb == "DELETE" ? CommandDelete : CommandUpdate;

            TokenWriter w = new TokenWriter();
            for (int i = 0; i < results.Count; i++)
            {
                ResultSet result = results[i];
                ushort status = 0;
                long count = result.RecordsAffected;
                if (result.Columns != null)
                {
                    w.ColMetadata(result.Columns);
                    if (!schemaOnly)
                    {
                        foreach (object[] row in result.Rows)
                        {
                            w.Row(result.Columns, row);
                        }

                        status = DoneCount;
                        count = result.Rows.Count;
                    }
                }
                else
                {
                    status = DoneCount;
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
        private static byte[] Error(int number, string message, byte doneToken)
        {
            TokenWriter w = new TokenWriter();
            string server = "SqlServerStandIn";
            w.Byte(0xAA);
            w.UInt16((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            w.Int32(number);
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
        /// Offset after the ALL_HEADERS block of a batch or RPC message.
        /// </summary>
        private static int SkipAllHeaders(byte[] message)
        {
            if (message.Length >= 4)
            {
                int total = BitConverter.ToInt32(message, 0);
                if (total >= 4 && total <= message.Length)
                {
                    return total;
                }
            }

            return 0;
        }

        #endregion
    }

    #region Token writer

    /// <summary>
    /// Writes TDS tokens and values into a buffer.
    /// </summary>
    internal sealed class TokenWriter
    {
        private static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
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
                        this.Byte(0x26);
                        this.Byte(4);
                        break;
                    case SqlKind.BigInt:
                        this.Byte(0x26);
                        this.Byte(8);
                        break;
                    case SqlKind.Bit:
                        this.Byte(0x68);
                        this.Byte(1);
                        break;
                    case SqlKind.Float:
                        this.Byte(0x6D);
                        this.Byte(8);
                        break;
                    case SqlKind.Money:
                        this.Byte(0x6E);
                        this.Byte(8);
                        break;
                    case SqlKind.Decimal:
                        this.Byte(0x6A);
                        this.Byte(DecimalLength(column.Precision));
                        this.Byte(column.Precision);
                        this.Byte(column.Scale);
                        break;
                    case SqlKind.DateTime:
                        this.Byte(0x6F);
                        this.Byte(8);
                        break;
                    default:
                        this.Byte(0xE7);
                        this.UInt16(column.Long ? (ushort)0xFFFF : (ushort)8000);
                        this.Bytes(Collation);
                        break;
                }

                this.BVarChar(column.Name.Length > 128 ? column.Name.Substring(0, 128) : column.Name);
            }
        }

        /// <summary>ROW: each value in its column's type; length 0 (or 0xFFFF for text) is NULL.</summary>
        public void Row(List<ResultColumn> columns, object[] row)
        {
            this.Byte(0xD1);
            for (int i = 0; i < columns.Count; i++)
            {
                ResultColumn column = columns[i];
                object value = row[i];
                if (value == null)
                {
                    if (column.Kind != SqlKind.NVarChar)
                    {
                        this.Byte(0);
                    }
                    else if (column.Long)
                    {
                        this.Bytes(BitConverter.GetBytes(ulong.MaxValue));
                    }
                    else
                    {
                        this.UInt16(0xFFFF);
                    }

                    continue;
                }

                switch (column.Kind)
                {
                    case SqlKind.Int:
                        this.Byte(4);
                        this.Int32(Convert.ToInt32(value));
                        break;
                    case SqlKind.BigInt:
                        this.Byte(8);
                        this.Bytes(BitConverter.GetBytes(Convert.ToInt64(value)));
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
                    case SqlKind.Decimal:
                        decimal amount = (decimal)value;
                        byte length = DecimalLength(column.Precision);
                        BigInteger unscaled = new BigInteger(Math.Round(Math.Abs(amount) * Pow10(column.Scale)));
                        byte[] magnitude = new byte[length - 1];
                        byte[] raw = unscaled.ToByteArray(true, false);
                        Buffer.BlockCopy(raw, 0, magnitude, 0, Math.Min(raw.Length, magnitude.Length));
                        this.Byte(length);
                        this.Byte(amount < 0 ? (byte)0 : (byte)1);
                        this.Bytes(magnitude);
                        break;
                    case SqlKind.DateTime:
                        DateTime date = (DateTime)value;
                        uint ticks = (uint)Math.Min(25919999, Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
                        this.Byte(8);
                        this.Int32((int)(date.Date - SqlEpoch).TotalDays);
                        this.Bytes(BitConverter.GetBytes(ticks));
                        break;
                    default:
                        byte[] text = Encoding.Unicode.GetBytes((string)value);
                        if (column.Long)
                        {
                            this.Bytes(BitConverter.GetBytes((ulong)text.Length));
                            if (text.Length > 0)
                            {
                                this.Int32(text.Length);
                                this.Bytes(text);
                            }

                            this.Int32(0);
                        }
                        else
                        {
                            this.UInt16((ushort)text.Length);
                            this.Bytes(text);
                        }

                        break;
                }
            }
        }

        private static byte DecimalLength(byte precision)
        {
            return precision <= 9 ? (byte)5 : precision <= 19 ? (byte)9 : precision <= 28 ? (byte)13 : (byte)17;
        }

        private static decimal Pow10(int scale)
        {
            decimal result = 1m;
            for (int i = 0; i < scale; i++)
            {
                result *= 10m;
            }

            return result;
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
            ushort value = BitConverter.ToUInt16(this.data, this.position);
            this.position += 2;
            return value;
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
        /// Reads TYPE_INFO and the value that follows; returns int, long, bool, double, decimal,
        /// DateTime, DateTimeOffset, TimeSpan, Guid, string, byte[] or null.
        /// </summary>
        public object TypedValue()
        {
            byte type = this.Byte();
            switch (type)
            {
                case 0x1F: return null;
                case 0x30: return (int)this.Byte();
                case 0x32: return this.Byte() != 0;
                case 0x34: return (int)BitConverter.ToInt16(this.Bytes(2), 0);
                case 0x38: return BitConverter.ToInt32(this.Bytes(4), 0);
                case 0x7F: return BitConverter.ToInt64(this.Bytes(8), 0);
                case 0x3B: return (double)BitConverter.ToSingle(this.Bytes(4), 0);
                case 0x3E: return BitConverter.ToDouble(this.Bytes(8), 0);
                case 0x3C: return Money(this.Bytes(8));
                case 0x7A: return Money(this.Bytes(4));
                case 0x3D: return DateTimeValue(this.Bytes(8));
                case 0x3A: return DateTimeValue(this.Bytes(4));
            }

            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6E: // MONEYN
                case 0x6F: // DATETIMN
                case 0x24: // GUID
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
                            return Money(v);
                        case 0x6F:
                            return DateTimeValue(v);
                        default:
                            return new Guid(v);
                    }
                }

                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                case 0x37: // DECIMAL
                case 0x3F: // NUMERIC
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
                    BigInteger magnitude = new BigInteger(this.Bytes(length - 1), true, false);
                    decimal value = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                    return positive ? value : -value;
                }

                case 0x28: // DATEN
                {
                    int length = this.Byte();
                    return length == 0 ? null : (object)Date(this.Bytes(3), 0);
                }

                case 0x29: // TIMEN
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                {
                    int scale = this.Byte();
                    int length = this.Byte();
                    if (length == 0)
                    {
                        return null;
                    }

                    byte[] v = this.Bytes(length);
                    int timeLength = type == 0x29 ? length : type == 0x2A ? length - 3 : length - 5;
                    byte[] timeBytes = new byte[8];
                    Buffer.BlockCopy(v, 0, timeBytes, 0, timeLength);
                    long units = BitConverter.ToInt64(timeBytes, 0);
                    TimeSpan time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29)
                    {
                        return time;
                    }

                    DateTime date = Date(v, timeLength) + time;
                    if (type == 0x2A)
                    {
                        return date;
                    }

                    short offset = BitConverter.ToInt16(v, timeLength + 3);
                    return new DateTimeOffset(date, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(offset));
                }

                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                case 0xA7: // BIGVARCHAR
                case 0xAF: // BIGCHAR
                case 0xA5: // BIGVARBINARY
                case 0xAD: // BIGBINARY
                {
                    ushort max = this.UInt16();
                    if (type != 0xA5 && type != 0xAD)
                    {
                        this.Bytes(5);
                    }

                    byte[] raw;
                    if (max == 0xFFFF)
                    {
                        ulong total = BitConverter.ToUInt64(this.Bytes(8), 0);
                        if (total == ulong.MaxValue)
                        {
                            return null;
                        }

                        MemoryStream chunks = new MemoryStream();
                        int chunk;
                        while ((chunk = BitConverter.ToInt32(this.Bytes(4), 0)) > 0)
                        {
                            chunks.Write(this.Bytes(chunk), 0, chunk);
                        }

                        raw = chunks.ToArray();
                    }
                    else
                    {
                        ushort length = this.UInt16();
                        if (length == 0xFFFF)
                        {
                            return null;
                        }

                        raw = this.Bytes(length);
                    }

                    if (type == 0xA5 || type == 0xAD)
                    {
                        return raw;
                    }

                    return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
                }
            }

            throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
        }

        /// <summary>MONEY (8 bytes: high, low) or SMALLMONEY (4 bytes), in units of 1/10000.</summary>
        private static decimal Money(byte[] v)
        {
            long units = v.Length == 4
                ? BitConverter.ToInt32(v, 0)
                : ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4);
            return units / 10000m;
        }

        /// <summary>DATETIME (days since 1900 and 1/300 s) or SMALLDATETIME (days and minutes).</summary>
        private static DateTime DateTimeValue(byte[] v)
        {
            if (v.Length == 4)
            {
                return SqlEpoch.AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
            }

            DateTime day = SqlEpoch.AddDays(BitConverter.ToInt32(v, 0));
            return day.AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
        }

        /// <summary>DATE: three bytes, days since 0001-01-01.</summary>
        private static DateTime Date(byte[] v, int offset)
        {
            int days = v[offset] | (v[offset + 1] << 8) | (v[offset + 2] << 16);
            return DateTime.MinValue.AddDays(days);
        }
    }

    #endregion
}
