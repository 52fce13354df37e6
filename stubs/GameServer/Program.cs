// Stand-in for the game's TCP game server: the server NetworkSession / GameNetworkClient
// (src/ServerBase.cs) connects to, by default at 127.0.0.1:20200 (port: first argument, or the
// environment variable GAME_SERVER_PORT, which the game reads too).
// It encodes with the game's own classes (MDPacket, XProtocol and its rs_ classes, SCRAMBLE), so the
// bytes on the wire are the project's packet format. Each console line names an rs_ message and the
// values of its fields in wire order, e.g. "rs_update_shieldcount 0 7"; it is sent to the connected
// game. Lists are written a;b;c ("-" for none), structs as f1,f2,... ; missing values stay 0/empty.
// The game sends no request at connect (no rq_ is built anywhere), so nothing is answered
// unprompted; what the game sends is printed with its protocol id.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

static class Program
{
	static Socket _Game;

	static int Main(string[] args)
	{
		int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "20200");
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + port + ". Type: <rs_message> <values...>, help, quit.");
		new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
				continue;
			if (line == "quit" || line == "exit")
				break;
			try
			{
				Console.WriteLine(Command(line));
			}
			catch (Exception ex)
			{
				Console.WriteLine("error: " + ex.Message);
			}
		}
		listener.Stop();
		return 0;
	}

	static string Command(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		Type type = typeof(XProtocol).Assembly.GetType(words[0]);
		if (words[0] == "help" || type == null || !type.Name.StartsWith("rs_") || !typeof(XProtocol).IsAssignableFrom(type))
			return words[0] == "help" ? "Messages (fields in wire order):\n" + Help() : "unknown message '" + words[0] + "' (type help)";

		XProtocol proto = (XProtocol)Activator.CreateInstance(type);
		FieldInfo[] fields = Fields(type);
		if (words.Length - 1 > fields.Length)
			return type.Name + " has " + fields.Length + " fields: " + Describe(type);
		for (int i = 1; i < words.Length; i++)
			fields[i - 1].SetValue(proto, Parse(words[i], fields[i - 1].FieldType, fields[i - 1].GetValue(proto)));
		string text = type.Name + " " + string.Join(" ", fields.Select(f => f.Name + "=" + Show(f.GetValue(proto))));

		MDPacket packet = new MDPacket();
		proto.ProcessPacket(packet);
		Socket game = _Game;
		if (game == null || !game.Connected)
			return "not sent (no game connected): " + text;
		game.Send(packet.GetBuffer(), 0, packet.Size, SocketFlags.None);
		return "sent id " + proto.m_Protocol + " " + text + " (" + packet.Size + " bytes: " + BitConverter.ToString(packet.GetBuffer(), 0, packet.Size) + ")";
	}

	static void AcceptLoop(TcpListener listener)
	{
		while (true)
		{
			Socket socket;
			try
			{
				socket = listener.AcceptSocket();
			}
			catch (SocketException)
			{
				return;
			}
			Console.WriteLine("game connected from " + socket.RemoteEndPoint);
			_Game = socket;
			new Thread(() => ReceiveLoop(socket)) { IsBackground = true }.Start();
		}
	}

	// Framing as AsyncTCPSocket does it: Int16 size (header included), Int16 protocol id, body.
	static void ReceiveLoop(Socket socket)
	{
		try
		{
			byte[] header = new byte[4];
			while (ReadAll(socket, header, 0, 4))
			{
				int size = BitConverter.ToUInt16(header, 0);
				short id = BitConverter.ToInt16(header, 2);
				if (size < 4 || size > 16384)
				{
					Console.WriteLine("received a bad packet size " + size + ", closing");
					break;
				}
				byte[] packet = new byte[size];
				Array.Copy(header, packet, 4);
				if (!ReadAll(socket, packet, 4, size - 4))
					break;
				Console.WriteLine("received id " + id + " " + ProtocolName(id) + " (" + size + " bytes: " + BitConverter.ToString(packet) + ")");
			}
		}
		catch (SocketException)
		{
		}
		Console.WriteLine("game disconnected");
		socket.Close();
	}

	static bool ReadAll(Socket socket, byte[] buffer, int offset, int count)
	{
		while (count > 0)
		{
			int n = socket.Receive(buffer, offset, count, SocketFlags.None);
			if (n == 0)
				return false;
			offset += n;
			count -= n;
		}
		return true;
	}

	static string ProtocolName(short id)
	{
		FieldInfo field = typeof(PROTOCOL).GetFields().FirstOrDefault(f => f.IsLiteral && (short)f.GetRawConstantValue() == id);
		return field == null ? "?" : field.Name;
	}

	// Public instance fields in declaration order, which the rs_ classes keep equal to the wire order.
	static FieldInfo[] Fields(Type type)
	{
		return type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType == type).OrderBy(f => f.MetadataToken).ToArray();
	}

	static string Help()
	{
		return string.Join("\n", typeof(XProtocol).Assembly.GetTypes()
			.Where(t => t.Name.StartsWith("rs_") && typeof(XProtocol).IsAssignableFrom(t)).OrderBy(t => t.Name)
			.Select(t => "  " + t.Name + " " + Describe(t)));
	}

	static string Describe(Type type)
	{
		return string.Join(" ", Fields(type).Select(f => f.Name + ":" + TypeName(f.FieldType)));
	}

	static string TypeName(Type type)
	{
		if (type.IsArray)
			return TypeName(type.GetElementType()) + "[;]";
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			return TypeName(type.GetGenericArguments()[0]) + "[;]";
		if (type.IsValueType && !type.IsPrimitive)
			return type.Name + "(" + string.Join(",", type.GetFields().Select(f => f.Name)) + ")";
		return type.Name;
	}

	static object Parse(string text, Type type, object current)
	{
		if (type == typeof(string))
			return text;
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			string[] items = text == "-" ? new string[0] : text.Split(';');
			IList list = type.IsArray ? (IList)Array.CreateInstance(element, Math.Max(items.Length, current == null ? 0 : ((Array)current).Length)) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Length; i++)
			{
				object value = Parse(items[i], element, null);
				if (type.IsArray)
					list[i] = value;
				else
					list.Add(value);
			}
			return list;
		}
		if (type.IsValueType && !type.IsPrimitive)
		{
			// Packed structs are filled through their bytes: FieldInfo.SetValue on an unaligned
			// field of a Pack=1 struct crashes the runtime on arm64 (SIGBUS).
			byte[] bytes = new byte[Marshal.SizeOf(type)];
			string[] parts = text.Split(',');
			FieldInfo[] fields = type.GetFields();
			for (int i = 0; i < parts.Length && i < fields.Length; i++)
			{
				long value = Convert.ToInt64(Parse(parts[i], fields[i].FieldType, null));
				int offset = (int)Marshal.OffsetOf(type, fields[i].Name);
				for (int k = 0; k < Marshal.SizeOf(fields[i].FieldType); k++)
					bytes[offset + k] = (byte)(value >> (8 * k));
			}
			GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			object result = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), type);
			handle.Free();
			return result;
		}
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// The field values of a packed struct, read from its bytes (see Parse).
	static IEnumerable<object> StructFields(object value)
	{
		Type type = value.GetType();
		byte[] bytes = new byte[Marshal.SizeOf(type)];
		GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
		Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
		handle.Free();
		foreach (FieldInfo field in type.GetFields())
		{
			int offset = (int)Marshal.OffsetOf(type, field.Name);
			switch (Type.GetTypeCode(field.FieldType))
			{
			case TypeCode.Byte: yield return bytes[offset]; break;
			case TypeCode.SByte: yield return (sbyte)bytes[offset]; break;
			case TypeCode.Int16: yield return BitConverter.ToInt16(bytes, offset); break;
			case TypeCode.UInt16: yield return BitConverter.ToUInt16(bytes, offset); break;
			case TypeCode.Int32: yield return BitConverter.ToInt32(bytes, offset); break;
			case TypeCode.UInt32: yield return BitConverter.ToUInt32(bytes, offset); break;
			case TypeCode.Int64: yield return BitConverter.ToInt64(bytes, offset); break;
			default: yield return BitConverter.ToUInt64(bytes, offset); break;
			}
		}
	}

	static string Show(object value)
	{
		if (value is IList list && !(value is string))
			return "[" + string.Join(";", list.Cast<object>().Select(Show)) + "]";
		if (value != null && value.GetType().IsValueType && !value.GetType().IsPrimitive)
			return "(" + string.Join(",", StructFields(value).Select(Show)) + ")";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
