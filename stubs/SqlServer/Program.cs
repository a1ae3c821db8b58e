// Stands in for Microsoft SQL Server, which can't be had here. It listens on 127.0.0.1 (port 1433 unless
// given) and speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses: PRELOGIN, LOGIN7, SQL
// batches and RPC requests. The login's database names a PostgreSQL database; a stored procedure runs as
// the PostgreSQL function of the same name with named arguments, a batch runs as SQL text. PostgreSQL is
// reached with the Npgsql settings in PGCONNECTION (default: the local socket as the current user).
using Npgsql;
using NpgsqlTypes;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;

var port = args.Length > 0 ? int.Parse(args[0]) : 1433;
var settings = Environment.GetEnvironmentVariable("PGCONNECTION") ?? "Host=/var/run/postgresql;Username=" + Environment.UserName;
// Only connections from the same machine are accepted, whereas SQL Server can take connections
// over the network.
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, settings).Run());
}

class Session(TcpClient client, string settings)
{
    const int PacketSize = 4096;
    static readonly Regex Identifier = new("^[A-Za-z_][A-Za-z0-9_.]*$");
    readonly NetworkStream stream = client.GetStream();
    NpgsqlConnection? database;
    byte packetId;

    public void Run()
    {
        try
        {
            while (ReadMessage() is (byte type, byte[] data))
            {
                // Message types other than these five, transaction manager requests among them,
                // are read and then get no reply, whereas SQL Server answers each request.
                switch (type)
                {
                    case 0x12: Send([0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0]); break;
                    case 0x10: Login(data); break;
                    // The batch text reaches PostgreSQL unchanged, so SQL that only SQL Server's
                    // T-SQL dialect accepts fails here.
                    case 0x01: Execute(() => new NpgsqlCommand(Encoding.Unicode.GetString(data[SkipHeaders(data)..]), database), false); break;
                    case 0x03: Execute(() => Procedure(data), true); break;
                    case 0x06: Send(new Tokens().Done(0xFD, 0x20, 0).ToArray()); break;
                }
            }
        }
        catch (IOException) { }
        finally
        {
            database?.Dispose();
            client.Dispose();
        }
    }

    (byte, byte[])? ReadMessage()
    {
        var message = new MemoryStream();
        var header = new byte[8];
        byte type;
        do
        {
            if (!ReadExactly(header)) return null;
            type = header[0];
            var payload = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(payload)) return null;
            message.Write(payload);
        } while ((header[1] & 1) == 0);
        return (type, message.ToArray());
    }

    bool ReadExactly(byte[] buffer)
    {
        try { stream.ReadExactly(buffer); return true; }
        catch (EndOfStreamException) { return false; }
    }

    void Send(byte[] payload)
    {
        var offset = 0;
        do
        {
            var size = Math.Min(PacketSize - 8, payload.Length - offset);
            var last = offset + size == payload.Length;
            var length = size + 8;
            stream.Write([0x04, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, packetId++, 0]);
            stream.Write(payload, offset, size);
            offset += size;
        } while (offset < payload.Length);
    }

    void Login(byte[] data)
    {
        // Only the database name is taken from LOGIN7. User name and password are ignored, so
        // unlike SQL Server no credentials are checked, and a login fails only when PostgreSQL
        // refuses the connection.
        var name = Encoding.Unicode.GetString(data, BitConverter.ToUInt16(data, 68), BitConverter.ToUInt16(data, 70) * 2);
        var tokens = new Tokens();
        try
        {
            database = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(settings) { Database = name }.ConnectionString);
            database.Open();
        }
        catch (Exception e)
        {
            Send(tokens.Error("Login failed: " + e.Message).Done(0xFD, 0x02, 0).ToArray());
            return;
        }
        tokens.EnvChange(1, Tokens.BVarchar(name), Tokens.BVarchar("master"));
        tokens.EnvChange(7, [5, .. Tokens.Collation], [0]);
        var loginAck = new MemoryStream();
        loginAck.Write([1, 0x74, 0x00, 0x00, 0x04]);
        loginAck.Write(Tokens.BVarchar("Microsoft SQL Server"));
        loginAck.Write([15, 0, 0x07, 0xD0]);
        tokens.Token(0xAD, loginAck.ToArray());
        tokens.EnvChange(4, Tokens.BVarchar(PacketSize.ToString()), Tokens.BVarchar(PacketSize.ToString()));
        Send(tokens.Done(0xFD, 0, 0).ToArray());
    }

    static int SkipHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

    // An RPC request names a procedure and its parameters; it runs as select * from name(param => value, ...),
    // each value sent as untyped text so that PostgreSQL coerces it to the function's parameter type.
    NpgsqlCommand Procedure(byte[] data)
    {
        var reader = new Reader(data, SkipHeaders(data));
        var nameLength = reader.UInt16();
        // SQL Server also accepts a well-known procedure id in place of a name, whereas this stub
        // throws.
        if (nameLength == 0xFFFF) throw new NotSupportedException("procedure ids are not supported");
        var name = reader.Text(nameLength * 2);
        reader.UInt16();
        var command = new NpgsqlCommand { Connection = database };
        var arguments = new List<string>();
        while (reader.Position < data.Length)
        {
            var parameter = reader.Text(reader.Byte() * 2).TrimStart('@');
            // The parameter's status flags are skipped, so output parameters never come back. No
            // return value or return status token is sent either, whereas SQL Server sends them
            // after a procedure.
            reader.Byte();
            var value = reader.Value();
            command.Parameters.Add(new NpgsqlParameter { Value = ToText(value) ?? (object)DBNull.Value, NpgsqlDbType = NpgsqlDbType.Unknown });
            arguments.Add((parameter.Length > 0 ? Checked(parameter) + " => " : "") + "$" + command.Parameters.Count);
        }
        command.CommandText = $"select * from {Checked(name)}({string.Join(", ", arguments)})";
        return command;
    }

    static string Checked(string name) => Identifier.IsMatch(name) ? name : throw new ArgumentException("not a plain name: " + name);

    static string? ToText(object? value) => value switch
    {
        null => null,
        bool b => b ? "true" : "false",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture),
        byte[] bytes => "\\x" + Convert.ToHexString(bytes),
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    };

    void Execute(Func<NpgsqlCommand> prepare, bool procedure)
    {
        var tokens = new Tokens();
        byte done = procedure ? (byte)0xFE : (byte)0xFD;
        try
        {
            using (var command = prepare())
            using (var reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0 || reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void") continue;
                    var rows = new List<object?[]>();
                    while (reader.Read())
                    {
                        var row = new object?[reader.FieldCount];
                        for (var i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                    tokens.Result(Enumerable.Range(0, reader.FieldCount).Select(i => new Column(reader.GetName(i), reader.GetFieldType(i), rows, i)).ToArray(), rows);
                    tokens.Done(procedure ? (byte)0xFF : (byte)0xFD, 0x11, rows.Count);
                } while (reader.NextResult());
                tokens.Done(done, 0x10, Math.Max(0, reader.RecordsAffected));
            }
        }
        catch (Exception e) when (e is not IOException)
        {
            tokens = new Tokens().Error(e is PostgresException p ? p.MessageText : e.Message).Done(done, 0x02, 0);
        }
        Send(tokens.ToArray());
    }
}

// A result column, typed so that SqlClient reads it back as the .NET type PostgreSQL gave.
class Column
{
    public readonly string Name;
    public readonly byte Type;
    public readonly byte Size;
    public readonly byte Scale;

    public Column(string name, Type type, List<object?[]> rows, int index)
    {
        Name = name;
        (Type, Size) = type switch
        {
            _ when type == typeof(int) => ((byte)0x26, (byte)4),
            _ when type == typeof(long) => ((byte)0x26, (byte)8),
            _ when type == typeof(short) => ((byte)0x26, (byte)2),
            _ when type == typeof(bool) => ((byte)0x68, (byte)1),
            _ when type == typeof(Guid) => ((byte)0x24, (byte)16),
            _ when type == typeof(decimal) => ((byte)0x6A, (byte)17),
            _ when type == typeof(double) || type == typeof(float) => ((byte)0x6D, (byte)8),
            _ when type == typeof(DateTime) => ((byte)0x2A, (byte)7),
            _ => ((byte)0xE7, (byte)0),
        };
        if (Type == 0x6A)
            Scale = (byte)rows.Select(r => r[index] is decimal d ? d.Scale : 0).DefaultIfEmpty(0).Max();
    }
}

class Tokens
{
    readonly MemoryStream buffer = new();
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly BinaryWriter writer;

    public Tokens() => writer = new BinaryWriter(buffer, Encoding.Unicode);

    public byte[] ToArray() => buffer.ToArray();

    public static byte[] BVarchar(string text) => [(byte)text.Length, .. Encoding.Unicode.GetBytes(text)];

    public Tokens Token(byte type, byte[] body)
    {
        writer.Write(type);
        writer.Write((ushort)body.Length);
        writer.Write(body);
        return this;
    }

    public Tokens EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, [type, .. newValue, .. oldValue]);

    public Tokens Done(byte token, ushort status, long rows)
    {
        writer.Write(token);
        writer.Write(status);
        writer.Write((ushort)0);
        writer.Write(rows);
        return this;
    }

    public Tokens Error(string message)
    {
        var body = new MemoryStream();
        var w = new BinaryWriter(body);
        // Every error goes out with this same fixed number, state and class, whatever PostgreSQL
        // reported, whereas SQL Server gives each error its own number.
        w.Write(50000);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        w.Write(BVarchar("localhost"));
        w.Write((byte)0);
        w.Write(1);
        return Token(0xAA, body.ToArray());
    }

    public void Result(Column[] columns, List<object?[]> rows)
    {
        writer.Write((byte)0x81);
        writer.Write((ushort)columns.Length);
        foreach (var column in columns)
        {
            writer.Write(0);
            writer.Write((ushort)1);
            writer.Write(column.Type);
            switch (column.Type)
            {
                case 0x6A: writer.Write([column.Size, 38, column.Scale]); break;
                case 0xE7: writer.Write((ushort)0xFFFF); writer.Write(Collation); break;
                default: writer.Write(column.Size); break;
            }
            writer.Write(BVarchar(column.Name));
        }
        foreach (var row in rows)
        {
            writer.Write((byte)0xD1);
            for (var i = 0; i < columns.Length; i++) Value(columns[i], row[i]);
        }
    }

    void Value(Column column, object? value)
    {
        if (value == null)
        {
            if (column.Type == 0xE7) writer.Write(ulong.MaxValue);
            else writer.Write((byte)0);
            return;
        }
        switch (column.Type)
        {
            case 0x26:
                writer.Write(column.Size);
                if (column.Size == 2) writer.Write((short)value);
                else if (column.Size == 4) writer.Write((int)value);
                else writer.Write((long)value);
                break;
            case 0x68: writer.Write((byte)1); writer.Write((bool)value); break;
            case 0x24: writer.Write((byte)16); writer.Write(((Guid)value).ToByteArray()); break;
            case 0x6D: writer.Write((byte)8); writer.Write(Convert.ToDouble(value)); break;
            case 0x6A:
                var number = (decimal)value;
                var bits = decimal.GetBits(number);
                var magnitude = (new BigInteger((uint)bits[2]) << 64 | new BigInteger((uint)bits[1]) << 32 | (uint)bits[0]) * BigInteger.Pow(10, column.Scale - number.Scale);
                var bytes = new byte[16];
                magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                writer.Write((byte)17);
                writer.Write((byte)(number < 0 ? 0 : 1));
                writer.Write(bytes);
                break;
            case 0x2A:
                var date = (DateTime)value;
                writer.Write((byte)8);
                writer.Write(BitConverter.GetBytes(date.TimeOfDay.Ticks), 0, 5);
                writer.Write(BitConverter.GetBytes(date.Date.Ticks / TimeSpan.TicksPerDay), 0, 3);
                break;
            default:
                var text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
                writer.Write((ulong)text.Length);
                if (text.Length > 0) { writer.Write(text.Length); writer.Write(text); }
                writer.Write(0);
                break;
        }
    }
}

// Reads an RPC request's parameter values in the TDS types SqlClient sends.
class Reader(byte[] data, int position)
{
    public int Position => position;

    public byte Byte() => data[position++];
    public ushort UInt16() { position += 2; return BitConverter.ToUInt16(data, position - 2); }
    public byte[] Bytes(int count) { position += count; return data[(position - count)..position]; }
    public string Text(int bytes) => Encoding.Unicode.GetString(Bytes(bytes));

    static long Little(byte[] bytes) => bytes.Select((b, i) => (long)b << (8 * i)).Sum();

    public object? Value()
    {
        var type = Byte();
        switch (type)
        {
            case 0x30: return Byte();
            case 0x32: return Byte() != 0;
            case 0x34: return BitConverter.ToInt16(Bytes(2));
            case 0x38: return BitConverter.ToInt32(Bytes(4));
            case 0x7F: return BitConverter.ToInt64(Bytes(8));
            case 0x3B: return BitConverter.ToSingle(Bytes(4));
            case 0x3E: return BitConverter.ToDouble(Bytes(8));
            case 0x26: case 0x68: case 0x6D: case 0x24: case 0x6F:
                {
                    Byte();
                    var length = Byte();
                    if (length == 0) return null;
                    var bytes = Bytes(length);
                    return type switch
                    {
                        0x68 => bytes[0] != 0,
                        0x24 => new Guid(bytes),
                        0x6D => length == 4 ? BitConverter.ToSingle(bytes) : BitConverter.ToDouble(bytes),
                        0x6F when length == 8 => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(bytes)).AddTicks((long)Math.Round(BitConverter.ToUInt32(bytes, 4) * (TimeSpan.TicksPerSecond / 300.0))),
                        0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(bytes)).AddMinutes(BitConverter.ToUInt16(bytes, 2)),
                        _ => Little(bytes) switch { var n when length == 1 => (byte)n, var n when length == 2 => (short)n, var n when length == 4 => (int)n, var n => n },
                    };
                }
            case 0x6A: case 0x6C:
                {
                    Byte(); Byte();
                    var scale = Byte();
                    var length = Byte();
                    if (length == 0) return null;
                    var negative = Byte() == 0;
                    var magnitude = new byte[16];
                    Bytes(length - 1).CopyTo(magnitude, 0);
                    return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4), BitConverter.ToInt32(magnitude, 8), negative, scale);
                }
            case 0x28: case 0x2A: case 0x29:
                {
                    var scale = type == 0x28 ? (byte)0 : Byte();
                    var length = Byte();
                    if (length == 0) return null;
                    var timeLength = type == 0x28 ? 0 : type == 0x29 ? length : length - 3;
                    var time = TimeSpan.FromTicks(Little(Bytes(timeLength)) * (long)Math.Pow(10, 7 - scale));
                    if (type == 0x29) return time;
                    return new DateTime(Little(Bytes(3)) * TimeSpan.TicksPerDay).Add(time);
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    var maxLength = UInt16();
                    if (type != 0xA5 && type != 0xAD) Bytes(5);
                    byte[]? bytes;
                    if (maxLength == 0xFFFF)
                    {
                        var total = BitConverter.ToUInt64(Bytes(8));
                        if (total == ulong.MaxValue) return null;
                        var chunks = new MemoryStream();
                        for (int chunk; (chunk = BitConverter.ToInt32(Bytes(4))) > 0;) chunks.Write(Bytes(chunk));
                        bytes = chunks.ToArray();
                    }
                    else
                    {
                        var length = UInt16();
                        if (length == 0xFFFF) return null;
                        bytes = Bytes(length);
                    }
                    return type switch
                    {
                        0xE7 or 0xEF => Encoding.Unicode.GetString(bytes),
                        0xA7 or 0xAF => Encoding.Latin1.GetString(bytes),
                        _ => bytes,
                    };
                }
            default: throw new NotSupportedException($"TDS type 0x{type:X2} is not supported");
        }
    }
}
