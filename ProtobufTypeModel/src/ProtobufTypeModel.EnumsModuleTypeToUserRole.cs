/*
 * Converts a set of Entities enums and one attribute class to and from protobuf wire data using
 * protobuf-net's ProtoWriter and ProtoReader, with one Write and one Read overload per type,
 * picked by the compiler from the parameter type. Each enum Write emits field 1 as a varint
 * holding the enum's numeric value, and each enum Read turns the Int32 it reads back into the
 * member with that same number, so the mapping is the identity in both directions. Each enum
 * accepts only a fixed list of numbers, and both directions hand any other number to the library's
 * enum exception helpers. Enum Read consumes no field header, so the reader must already sit on
 * the value, while Write emits its own header. The attribute type has no serialized members: Write
 * only checks its exact runtime type, and Read skips whatever fields it finds and always returns
 * an instance.
 */
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtobufTypeModel : TypeModel
{
	/// <summary>
	/// Writes a ModuleType as field 1 on dest. Numeric values 0 through 29 are encoded as
	/// themselves. Any other number, such as an out-of-range int cast to the enum, reaches the
	/// default branch.
	/// </summary>
	private static void Write(global::Entities.ModuleType value, global::ProtoBuf.ProtoWriter dest)
	{
		// The header goes out before the value is checked, so when the default branch is taken,
		// dest already holds a field-1 header with no value written after it.
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		// Switching on the int lets each case write its own label unchanged. For example, a value
		// of 12 becomes varint 12 right after the field-1 header.
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case 5:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case 6:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case 7:
				ProtoWriter.WriteInt32(7, dest);
				break;
			case 8:
				ProtoWriter.WriteInt32(8, dest);
				break;
			case 9:
				ProtoWriter.WriteInt32(9, dest);
				break;
			case 10:
				ProtoWriter.WriteInt32(10, dest);
				break;
			case 11:
				ProtoWriter.WriteInt32(11, dest);
				break;
			case 12:
				ProtoWriter.WriteInt32(12, dest);
				break;
			case 13:
				ProtoWriter.WriteInt32(13, dest);
				break;
			case 14:
				ProtoWriter.WriteInt32(14, dest);
				break;
			case 15:
				ProtoWriter.WriteInt32(15, dest);
				break;
			case 16:
				ProtoWriter.WriteInt32(16, dest);
				break;
			case 17:
				ProtoWriter.WriteInt32(17, dest);
				break;
			case 18:
				ProtoWriter.WriteInt32(18, dest);
				break;
			case 19:
				ProtoWriter.WriteInt32(19, dest);
				break;
			case 20:
				ProtoWriter.WriteInt32(20, dest);
				break;
			case 21:
				ProtoWriter.WriteInt32(21, dest);
				break;
			case 22:
				ProtoWriter.WriteInt32(22, dest);
				break;
			case 23:
				ProtoWriter.WriteInt32(23, dest);
				break;
			case 24:
				ProtoWriter.WriteInt32(24, dest);
				break;
			case 25:
				ProtoWriter.WriteInt32(25, dest);
				break;
			case 26:
				ProtoWriter.WriteInt32(26, dest);
				break;
			case 27:
				ProtoWriter.WriteInt32(27, dest);
				break;
			case 28:
				ProtoWriter.WriteInt32(28, dest);
				break;
			case 29:
				ProtoWriter.WriteInt32(29, dest);
				break;
			// Numbers outside 0–29, negatives included, are not written; the boxed enum value is
			// passed to the library's enum exception helper instead.
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Reads a ModuleType from the current field's value. No header is read here, so the reader
	/// must already be positioned past field 1's header. The value parameter is not consulted, and
	/// the result depends only on the number read.
	/// </summary>
	private static global::Entities.ModuleType Read(global::Entities.ModuleType value, global::ProtoBuf.ProtoReader source)
	{
		// Starting from default keeps result definitely assigned on every path, including the
		// default branch.
		global::Entities.ModuleType result = default(global::Entities.ModuleType);
		// ReadInt32 decodes the varint payload. A wire value of 29 maps to the member numbered 29,
		// while 30 or -1 falls to the default case.
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.ModuleType)0;
				break;
			case 1:
				result = (global::Entities.ModuleType)1;
				break;
			case 2:
				result = (global::Entities.ModuleType)2;
				break;
			case 3:
				result = (global::Entities.ModuleType)3;
				break;
			case 4:
				result = (global::Entities.ModuleType)4;
				break;
			case 5:
				result = (global::Entities.ModuleType)5;
				break;
			case 6:
				result = (global::Entities.ModuleType)6;
				break;
			case 7:
				result = (global::Entities.ModuleType)7;
				break;
			case 8:
				result = (global::Entities.ModuleType)8;
				break;
			case 9:
				result = (global::Entities.ModuleType)9;
				break;
			case 10:
				result = (global::Entities.ModuleType)10;
				break;
			case 11:
				result = (global::Entities.ModuleType)11;
				break;
			case 12:
				result = (global::Entities.ModuleType)12;
				break;
			case 13:
				result = (global::Entities.ModuleType)13;
				break;
			case 14:
				result = (global::Entities.ModuleType)14;
				break;
			case 15:
				result = (global::Entities.ModuleType)15;
				break;
			case 16:
				result = (global::Entities.ModuleType)16;
				break;
			case 17:
				result = (global::Entities.ModuleType)17;
				break;
			case 18:
				result = (global::Entities.ModuleType)18;
				break;
			case 19:
				result = (global::Entities.ModuleType)19;
				break;
			case 20:
				result = (global::Entities.ModuleType)20;
				break;
			case 21:
				result = (global::Entities.ModuleType)21;
				break;
			case 22:
				result = (global::Entities.ModuleType)22;
				break;
			case 23:
				result = (global::Entities.ModuleType)23;
				break;
			case 24:
				result = (global::Entities.ModuleType)24;
				break;
			case 25:
				result = (global::Entities.ModuleType)25;
				break;
			case 26:
				result = (global::Entities.ModuleType)26;
				break;
			case 27:
				result = (global::Entities.ModuleType)27;
				break;
			case 28:
				result = (global::Entities.ModuleType)28;
				break;
			case 29:
				result = (global::Entities.ModuleType)29;
				break;
			// Unknown numbers are never stored in result. The reader's enum exception helper is
			// given the enum type and the raw number, so the failure names both.
			default:
				source.ThrowEnumException(typeof(global::Entities.ModuleType), num);
				break;
		}
		// Returns the member whose number equals the wire value.
		return result;
	}
	/// <summary>
	/// Platform uses the same scheme with the accepted range narrowed to 0–6. This writer and the
	/// reader below must keep identical case lists, or a value one accepts is rejected by the
	/// other.
	/// </summary>
	private static void Write(global::Entities.Platform value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case 5:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case 6:
				ProtoWriter.WriteInt32(6, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Mirrors the Platform writer: wire numbers 0 through 6 map to the member with the same
	/// number, for example 3 to (Platform)3, and any other number is rejected.
	/// </summary>
	private static global::Entities.Platform Read(global::Entities.Platform value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.Platform result = default(global::Entities.Platform);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.Platform)0;
				break;
			case 1:
				result = (global::Entities.Platform)1;
				break;
			case 2:
				result = (global::Entities.Platform)2;
				break;
			case 3:
				result = (global::Entities.Platform)3;
				break;
			case 4:
				result = (global::Entities.Platform)4;
				break;
			case 5:
				result = (global::Entities.Platform)5;
				break;
			case 6:
				result = (global::Entities.Platform)6;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.Platform), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// PollType accepts exactly one number, 0, so every other numeric value goes to the exception
	/// helper. A zero is still written as a header plus a one-byte varint rather than being left
	/// out.
	/// </summary>
	private static void Write(global::Entities.PollType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Only wire value 0 is accepted. Because result starts at default, which is numerically 0, the
	/// single case assigns the value it already holds.
	/// </summary>
	private static global::Entities.PollType Read(global::Entities.PollType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.PollType result = default(global::Entities.PollType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.PollType)0;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.PollType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// ResourceType is encoded only for numbers 0–4; a value of 5 or above is refused after the
	/// header has been written.
	/// </summary>
	private static void Write(global::Entities.ResourceType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Decodes wire values 0–4 into ResourceType. This list matches the writer above, so every
	/// value written there reads back unchanged.
	/// </summary>
	private static global::Entities.ResourceType Read(global::Entities.ResourceType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.ResourceType result = default(global::Entities.ResourceType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.ResourceType)0;
				break;
			case 1:
				result = (global::Entities.ResourceType)1;
				break;
			case 2:
				result = (global::Entities.ResourceType)2;
				break;
			case 3:
				result = (global::Entities.ResourceType)3;
				break;
			case 4:
				result = (global::Entities.ResourceType)4;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.ResourceType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// ResourceWealthType has the same 0–4 range as ResourceType but is a separate overload, chosen
	/// from the static type of value.
	/// </summary>
	private static void Write(global::Entities.ResourceWealthType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Reads ResourceWealthType and accepts exactly the same 0–4 numbers as its writer.
	/// </summary>
	private static global::Entities.ResourceWealthType Read(global::Entities.ResourceWealthType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.ResourceWealthType result = default(global::Entities.ResourceWealthType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.ResourceWealthType)0;
				break;
			case 1:
				result = (global::Entities.ResourceWealthType)1;
				break;
			case 2:
				result = (global::Entities.ResourceWealthType)2;
				break;
			case 3:
				result = (global::Entities.ResourceWealthType)3;
				break;
			case 4:
				result = (global::Entities.ResourceWealthType)4;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.ResourceWealthType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// FleetType numbers 0–7 pass through unchanged; 8 and above, or any negative, go to the
	/// default branch.
	/// </summary>
	private static void Write(global::Entities.FleetType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case 5:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case 6:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case 7:
				ProtoWriter.WriteInt32(7, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Inverse of the FleetType writer. For example, a wire value of 7 returns (FleetType)7, and 8
	/// is rejected.
	/// </summary>
	private static global::Entities.FleetType Read(global::Entities.FleetType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.FleetType result = default(global::Entities.FleetType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.FleetType)0;
				break;
			case 1:
				result = (global::Entities.FleetType)1;
				break;
			case 2:
				result = (global::Entities.FleetType)2;
				break;
			case 3:
				result = (global::Entities.FleetType)3;
				break;
			case 4:
				result = (global::Entities.FleetType)4;
				break;
			case 5:
				result = (global::Entities.FleetType)5;
				break;
			case 6:
				result = (global::Entities.FleetType)6;
				break;
			case 7:
				result = (global::Entities.FleetType)7;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.FleetType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// ShipType accepts 27 numbers, 0 through 26, and writes each as its own varint.
	/// </summary>
	private static void Write(global::Entities.ShipType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			case 5:
				ProtoWriter.WriteInt32(5, dest);
				break;
			case 6:
				ProtoWriter.WriteInt32(6, dest);
				break;
			case 7:
				ProtoWriter.WriteInt32(7, dest);
				break;
			case 8:
				ProtoWriter.WriteInt32(8, dest);
				break;
			case 9:
				ProtoWriter.WriteInt32(9, dest);
				break;
			case 10:
				ProtoWriter.WriteInt32(10, dest);
				break;
			case 11:
				ProtoWriter.WriteInt32(11, dest);
				break;
			case 12:
				ProtoWriter.WriteInt32(12, dest);
				break;
			case 13:
				ProtoWriter.WriteInt32(13, dest);
				break;
			case 14:
				ProtoWriter.WriteInt32(14, dest);
				break;
			case 15:
				ProtoWriter.WriteInt32(15, dest);
				break;
			case 16:
				ProtoWriter.WriteInt32(16, dest);
				break;
			case 17:
				ProtoWriter.WriteInt32(17, dest);
				break;
			case 18:
				ProtoWriter.WriteInt32(18, dest);
				break;
			case 19:
				ProtoWriter.WriteInt32(19, dest);
				break;
			case 20:
				ProtoWriter.WriteInt32(20, dest);
				break;
			case 21:
				ProtoWriter.WriteInt32(21, dest);
				break;
			case 22:
				ProtoWriter.WriteInt32(22, dest);
				break;
			case 23:
				ProtoWriter.WriteInt32(23, dest);
				break;
			case 24:
				ProtoWriter.WriteInt32(24, dest);
				break;
			case 25:
				ProtoWriter.WriteInt32(25, dest);
				break;
			case 26:
				ProtoWriter.WriteInt32(26, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Decodes 0–26 into ShipType. A member numbered 27 would be rejected by both this reader and
	/// the writer until each gains a case for it.
	/// </summary>
	private static global::Entities.ShipType Read(global::Entities.ShipType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.ShipType result = default(global::Entities.ShipType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.ShipType)0;
				break;
			case 1:
				result = (global::Entities.ShipType)1;
				break;
			case 2:
				result = (global::Entities.ShipType)2;
				break;
			case 3:
				result = (global::Entities.ShipType)3;
				break;
			case 4:
				result = (global::Entities.ShipType)4;
				break;
			case 5:
				result = (global::Entities.ShipType)5;
				break;
			case 6:
				result = (global::Entities.ShipType)6;
				break;
			case 7:
				result = (global::Entities.ShipType)7;
				break;
			case 8:
				result = (global::Entities.ShipType)8;
				break;
			case 9:
				result = (global::Entities.ShipType)9;
				break;
			case 10:
				result = (global::Entities.ShipType)10;
				break;
			case 11:
				result = (global::Entities.ShipType)11;
				break;
			case 12:
				result = (global::Entities.ShipType)12;
				break;
			case 13:
				result = (global::Entities.ShipType)13;
				break;
			case 14:
				result = (global::Entities.ShipType)14;
				break;
			case 15:
				result = (global::Entities.ShipType)15;
				break;
			case 16:
				result = (global::Entities.ShipType)16;
				break;
			case 17:
				result = (global::Entities.ShipType)17;
				break;
			case 18:
				result = (global::Entities.ShipType)18;
				break;
			case 19:
				result = (global::Entities.ShipType)19;
				break;
			case 20:
				result = (global::Entities.ShipType)20;
				break;
			case 21:
				result = (global::Entities.ShipType)21;
				break;
			case 22:
				result = (global::Entities.ShipType)22;
				break;
			case 23:
				result = (global::Entities.ShipType)23;
				break;
			case 24:
				result = (global::Entities.ShipType)24;
				break;
			case 25:
				result = (global::Entities.ShipType)25;
				break;
			case 26:
				result = (global::Entities.ShipType)26;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.ShipType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// StarType accepts 0–4 and has the same shape as the resource enums.
	/// </summary>
	private static void Write(global::Entities.StarType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Reads StarType values 0–4 and rejects every other number.
	/// </summary>
	private static global::Entities.StarType Read(global::Entities.StarType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.StarType result = default(global::Entities.StarType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.StarType)0;
				break;
			case 1:
				result = (global::Entities.StarType)1;
				break;
			case 2:
				result = (global::Entities.StarType)2;
				break;
			case 3:
				result = (global::Entities.StarType)3;
				break;
			case 4:
				result = (global::Entities.StarType)4;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.StarType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// Unlike the other enums here, TechnologyType's accepted list starts at 1. The value 0
	/// therefore cannot be written: writing default(TechnologyType) reaches the exception helper.
	/// </summary>
	private static void Write(global::Entities.TechnologyType value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// A wire value of 0 is rejected for TechnologyType, so the default initial result is never a
	/// legitimate outcome; only members 1 through 4 are returned.
	/// </summary>
	private static global::Entities.TechnologyType Read(global::Entities.TechnologyType value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.TechnologyType result = default(global::Entities.TechnologyType);
		int num = source.ReadInt32();
		switch (num)
		{
			case 1:
				result = (global::Entities.TechnologyType)1;
				break;
			case 2:
				result = (global::Entities.TechnologyType)2;
				break;
			case 3:
				result = (global::Entities.TechnologyType)3;
				break;
			case 4:
				result = (global::Entities.TechnologyType)4;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.TechnologyType), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// UserRole numbers 0–4 are written as themselves after the field-1 header.
	/// </summary>
	private static void Write(global::Entities.UserRole value, global::ProtoBuf.ProtoWriter dest)
	{
		ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
		switch ((int)value)
		{
			case 0:
				ProtoWriter.WriteInt32(0, dest);
				break;
			case 1:
				ProtoWriter.WriteInt32(1, dest);
				break;
			case 2:
				ProtoWriter.WriteInt32(2, dest);
				break;
			case 3:
				ProtoWriter.WriteInt32(3, dest);
				break;
			case 4:
				ProtoWriter.WriteInt32(4, dest);
				break;
			default:
				ProtoWriter.ThrowEnumException(dest, (object)value);
				break;
		}
	}
	/// <summary>
	/// Reads UserRole from wire values 0–4; any other number goes to the exception helper.
	/// </summary>
	private static global::Entities.UserRole Read(global::Entities.UserRole value, global::ProtoBuf.ProtoReader source)
	{
		global::Entities.UserRole result = default(global::Entities.UserRole);
		int num = source.ReadInt32();
		switch (num)
		{
			case 0:
				result = (global::Entities.UserRole)0;
				break;
			case 1:
				result = (global::Entities.UserRole)1;
				break;
			case 2:
				result = (global::Entities.UserRole)2;
				break;
			case 3:
				result = (global::Entities.UserRole)3;
				break;
			case 4:
				result = (global::Entities.UserRole)4;
				break;
			default:
				source.ThrowEnumException(typeof(global::Entities.UserRole), num);
				break;
		}
		return result;
	}
	/// <summary>
	/// Writes no fields for this attribute type, so its message body is empty. It only checks that
	/// value's runtime type is exactly this class and reports a derived instance through
	/// ThrowUnexpectedSubtype. value must be non-null, since GetType is called on it.
	/// </summary>
	private static void Write(global::Entities.HasValueForSerializationAttribute value, global::ProtoBuf.ProtoWriter dest)
	{
		if (value.GetType() != typeof(global::Entities.HasValueForSerializationAttribute))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.HasValueForSerializationAttribute), value.GetType());
		}
	}
	/// <summary>
	/// Reads this attribute type by consuming and discarding every field until the message ends. It
	/// always returns an instance: the one passed in if non-null, otherwise a newly created one.
	/// </summary>
	private static global::Entities.HasValueForSerializationAttribute Read(global::Entities.HasValueForSerializationAttribute value, global::ProtoBuf.ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the message, which ends the loop. Every positive
		// field number, whichever it is, gets the same treatment.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			// The instance is created lazily on the first field, so a caller-supplied value is
			// kept and later fields never create a second instance.
			if (value == null)
			{
				global::Entities.HasValueForSerializationAttribute hasValueForSerializationAttribute = new global::Entities.HasValueForSerializationAttribute();
				// NoteObject registers the new instance with the reader, which protobuf-net uses
				// to track object references.
				global::ProtoBuf.ProtoReader.NoteObject(hasValueForSerializationAttribute, source);
				value = hasValueForSerializationAttribute;
			}
			// No field is mapped on this type, so each field's payload is skipped. The reader must
			// consume a field before the next header can be read correctly.
			source.SkipField();
		}
		// Covers an empty message. With zero fields the loop never runs, so a null value gets its
		// instance here; for example, empty input yields a fresh, registered object.
		if (value == null)
		{
			global::Entities.HasValueForSerializationAttribute hasValueForSerializationAttribute2 = new global::Entities.HasValueForSerializationAttribute();
			global::ProtoBuf.ProtoReader.NoteObject(hasValueForSerializationAttribute2, source);
			value = hasValueForSerializationAttribute2;
		}
		return value;
	}
}
