/*
 * Serializes and deserializes fleet, vector, quaternion, battle-result and loot objects with
 * protobuf-net, each under its own fixed field numbers and wire types. Write methods emit each
 * member as a field header plus value, wrapping nested messages and collection entries in
 * StartSubItem/EndSubItem pairs. Read methods loop over field headers, dispatch on the field
 * number and skip unknown fields. Readers of reference types create the target lazily and register
 * it with the reader, and they return an instance even for an empty message. The vector and
 * quaternion readers do no creation; they update the value passed in and return it.
 */
using SharedLib;
using Entities;
using ProtoBuf;
using System;
		using ProtoBuf.Meta;
		using System.Collections.Generic;
		using OpenTK;
public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel {
			/// <summary>
			/// Merges fields 400–409 into obj, or into a new fleet if obj is null, and returns the
			/// result, so callers must use the returned reference.
			/// </summary>
			private static RealtimeUserFleet Read(RealtimeUserFleet obj, ProtoReader source){
				int num;
				// ReadFieldHeader returns 0 at the end of the message or of the enclosing
				// sub-item, which ends the loop.
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						// Each case first creates the fleet if it is still null and notes it with
						// the reader before reading its value, so the object exists before any
						// nested read needs it.
						case 400:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							double tmp400 = source.ReadDouble();
							obj.AdditionalDamagedRatingPts = tmp400;
							break;}
						case 401:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							// A present field always yields a value; if field 401 is absent,
							// FleetId keeps whatever it held before.
							System.Nullable<int> tmp401 = (System.Nullable<int>)source.ReadInt32();
							obj.FleetId = tmp401;
							break;}
						case 402:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							bool tmp402 = source.ReadBoolean();
							obj.IsAutopilot = tmp402;
							break;}
						case 403:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							bool tmp403 = source.ReadBoolean();
							obj.IsWantData = tmp403;
							break;}
						case 404:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							// StartSubItem limits the reader to the length-prefixed nested
							// message, so the Loot reader's header loop stops at its end; the
							// shown Loot reader always returns an instance, merged into any
							// existing Loot.
							SubItemToken tmp = ProtoReader.StartSubItem(source);
							Loot tmp404 = Read(obj.Loot, source);
							ProtoReader.EndSubItem(tmp, source);
							if ((tmp404 != null)) obj.Loot = tmp404;
							break;}
						case 405:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							double tmp405 = source.ReadDouble();
							obj.NegativeDamagedRatingPts = tmp405;
							break;}
						case 406:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							List<RealtimeModule> tmp406 = obj.RealtimeModules;
							if ((tmp406 == null)) tmp406 = new List<RealtimeModule>();
							// The field number is saved so that TryReadFieldHeader continues only
							// while the next header is also 406; three modules on the wire as
							// three consecutive 406 entries give three iterations, and any other
							// field ends the loop.
							int tmp410 = source.FieldNumber;
							do {
								SubItemToken tmp = ProtoReader.StartSubItem(source);
								// Each element is read from null, so every entry becomes a fresh
								// module object.
								RealtimeModule tmp411 = Read((RealtimeModule)null, source);
								ProtoReader.EndSubItem(tmp, source);
								tmp406.Add(tmp411);
							} while (source.TryReadFieldHeader(tmp410));
							break;}
						case 407:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							List<RealtimeShipInFleet> tmp407 = obj.RealtimeShips;
							if ((tmp407 == null)) tmp407 = new List<RealtimeShipInFleet>();
							int tmp414 = source.FieldNumber;
							do {
								SubItemToken tmp = ProtoReader.StartSubItem(source);
								RealtimeShipInFleet tmp415 = Read((RealtimeShipInFleet)null, source);
								ProtoReader.EndSubItem(tmp, source);
								tmp407.Add(tmp415);
							} while (source.TryReadFieldHeader(tmp414));
							break;}
						case 408:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							int tmp408 = source.ReadInt32();
							obj.TeamId = tmp408;
							break;}
						case 409:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							int tmp409 = source.ReadInt32();
							obj.UserId = tmp409;
							break;}
						default:
							{if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
							source.SkipField();
							break;}
					}
				}
				// A message with no fields still produces a new fleet, so this method never
				// returns null.
				if (obj == null) { obj = new RealtimeUserFleet(); ProtoReader.NoteObject(obj, source); }
				return obj;
			}
			
			/// <summary>
			/// Writes LengthSquared, X and Y as fixed32 floats under 410–412, every time, even when
			/// they are zero.
			/// </summary>
			private static void Write(SVector2 obj, ProtoWriter dest){
				float tmp410 = obj.LengthSquared;
				ProtoWriter.WriteFieldHeader(410, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp410, dest);
				float tmp411 = obj.X;
				ProtoWriter.WriteFieldHeader(411, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp411, dest);
				float tmp412 = obj.Y;
				ProtoWriter.WriteFieldHeader(412, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp412, dest);
			}
			
			/// <summary>
			/// No null check or creation happens here: the value passed in is updated field by
			/// field and returned, and fields missing from the stream keep their incoming values.
			/// </summary>
			private static SVector2 Read(SVector2 obj, ProtoReader source){
				int num;
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						case 410:
							{float tmp410 = source.ReadSingle();
							obj.LengthSquared = tmp410;
							break;}
						case 411:
							{float tmp411 = source.ReadSingle();
							obj.X = tmp411;
							break;}
						case 412:
							{float tmp412 = source.ReadSingle();
							obj.Y = tmp412;
							break;}
						default:
							{source.SkipField();
							break;}
					}
				}
				return obj;
			}
			
			/// <summary>
			/// Writes X, Y and Z unconditionally as fixed32 floats under 413–415, mirroring the
			/// SVector3 reader.
			/// </summary>
			private static void Write(SVector3 obj, ProtoWriter dest){
				float tmp413 = obj.X;
				ProtoWriter.WriteFieldHeader(413, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp413, dest);
				float tmp414 = obj.Y;
				ProtoWriter.WriteFieldHeader(414, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp414, dest);
				float tmp415 = obj.Z;
				ProtoWriter.WriteFieldHeader(415, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp415, dest);
			}
			
			private static SVector3 Read(SVector3 obj, ProtoReader source){
				int num;
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						case 413:
							{float tmp413 = source.ReadSingle();
							obj.X = tmp413;
							break;}
						case 414:
							{float tmp414 = source.ReadSingle();
							obj.Y = tmp414;
							break;}
						case 415:
							{float tmp415 = source.ReadSingle();
							obj.Z = tmp415;
							break;}
						default:
							{source.SkipField();
							break;}
					}
				}
				return obj;
			}
			
			/// <summary>
			/// Writes W and X, then Xyz as a nested SVector3 message under 418, then Y and Z;
			/// StartSubItem gets null, so the writer is given no object to track for this sub-item.
			/// </summary>
			private static void Write(SQuaternion obj, ProtoWriter dest){
				float tmp416 = obj.W;
				ProtoWriter.WriteFieldHeader(416, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp416, dest);
				float tmp417 = obj.X;
				ProtoWriter.WriteFieldHeader(417, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp417, dest);
				SVector3 tmp418 = obj.Xyz;
				ProtoWriter.WriteFieldHeader(418, WireType.String, dest);
				SubItemToken tmp = ProtoWriter.StartSubItem(null, dest);
					Write(tmp418, dest);
				ProtoWriter.EndSubItem(tmp, dest);
				float tmp419 = obj.Y;
				ProtoWriter.WriteFieldHeader(419, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp419, dest);
				float tmp420 = obj.Z;
				ProtoWriter.WriteFieldHeader(420, WireType.Fixed32, dest);
				ProtoWriter.WriteSingle(tmp420, dest);
			}
			
			private static SQuaternion Read(SQuaternion obj, ProtoReader source){
				int num;
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						case 416:
							{float tmp416 = source.ReadSingle();
							obj.W = tmp416;
							break;}
						case 417:
							{float tmp417 = source.ReadSingle();
							obj.X = tmp417;
							break;}
						case 418:
							{SubItemToken tmp = ProtoReader.StartSubItem(source);
							// The current Xyz is the starting point for the nested read, and the
							// returned value is assigned back, because the reader returns an
							// updated copy rather than changing obj.Xyz.
							SVector3 tmp418 = Read(obj.Xyz, source);
							ProtoReader.EndSubItem(tmp, source);
							obj.Xyz = tmp418;
							break;}
						case 419:
							{float tmp419 = source.ReadSingle();
							obj.Y = tmp419;
							break;}
						case 420:
							{float tmp420 = source.ReadSingle();
							obj.Z = tmp420;
							break;}
						default:
							{source.SkipField();
							break;}
					}
				}
				return obj;
			}
			
			/// <summary>
			/// Only the exact BattleOutputParams type is accepted; a subclass instance throws,
			/// since this writer knows only the base members.
			/// </summary>
			private static void Write(BattleOutputParams obj, ProtoWriter dest){
				if ((obj.GetType() != typeof(BattleOutputParams))){
					TypeModel.ThrowUnexpectedSubtype(typeof(BattleOutputParams), obj.GetType());
				}
				// A null collection writes nothing, and so does an empty one, so after a round
				// trip the reader cannot tell an empty list or dictionary from null.
				if ((obj.UserFleetsOfBattle != null)) {
					foreach (RealtimeUserFleet item in obj.UserFleetsOfBattle) {
							// Each fleet goes out as its own length-delimited field 421, so the
							// list appears on the wire as repeated 421 entries in list order.
							ProtoWriter.WriteFieldHeader(421, WireType.String, dest);
							SubItemToken tmp = ProtoWriter.StartSubItem(item, dest);
								Write(item, dest);
							ProtoWriter.EndSubItem(tmp, dest);
					}
				}
				if ((obj.UsersFinalAdditionalRating != null)) {
					foreach (KeyValuePair<int, long> item in obj.UsersFinalAdditionalRating) {
							ProtoWriter.WriteFieldHeader(422, WireType.String, dest);
							// Each dictionary entry is written as a separate 422 sub-message
							// through the key/value-pair overload of Write.
							SubItemToken tmp = ProtoWriter.StartSubItem(null, dest);
								Write(item, dest);
							ProtoWriter.EndSubItem(tmp, dest);
					}
				}
				if ((obj.UsersLoot != null)) {
					foreach (KeyValuePair<int, Loot> item in obj.UsersLoot) {
							ProtoWriter.WriteFieldHeader(423, WireType.String, dest);
							SubItemToken tmp = ProtoWriter.StartSubItem(null, dest);
								Write(item, dest);
							ProtoWriter.EndSubItem(tmp, dest);
					}
				}
				{
					// WinnerTeamId is written only when it has a value; an absent 424 leaves it
					// unset on read.
					System.Nullable<int> tmp424 = obj.WinnerTeamId;
					if (tmp424.HasValue) {
						int tmp425 = tmp424.GetValueOrDefault();
						ProtoWriter.WriteFieldHeader(424, WireType.Variant, dest);
						ProtoWriter.WriteInt32((int)tmp425, dest);
					}
				}
			}
			
			/// <summary>
			/// Merges fields 421–424 into obj or into a new instance; repeated fields append to any
			/// existing collections.
			/// </summary>
			private static BattleOutputParams Read(BattleOutputParams obj, ProtoReader source){
				int num;
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						case 421:
							{if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
							List<RealtimeUserFleet> tmp421 = obj.UserFleetsOfBattle;
							// The original reference is kept so that, after the loop, only a newly
							// created list is assigned back: if UserFleetsOfBattle was null, a new
							// list is filled and set; if it already held 2 fleets and 3 arrive, it
							// ends with 5 in the same list.
							List<RealtimeUserFleet> tmp999 = tmp421;
							if ((tmp421 == null)) tmp421 = new List<RealtimeUserFleet>();
							int tmp429 = source.FieldNumber;
							do {
								SubItemToken tmp = ProtoReader.StartSubItem(source);
								RealtimeUserFleet tmp430 = Read((RealtimeUserFleet)null, source);
								ProtoReader.EndSubItem(tmp, source);
								tmp421.Add(tmp430);
							} while (source.TryReadFieldHeader(tmp429));
							List<RealtimeUserFleet> tmp1000 = object.ReferenceEquals(tmp999, tmp421) ? null : tmp421;
							if ((tmp1000 != null)) obj.UserFleetsOfBattle = tmp1000;
							break;}
						case 422:
							{if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
							Dictionary<int, long> tmp422 = obj.UsersFinalAdditionalRating;
							Dictionary<int, long> tmp999 = tmp422;
							if ((tmp422 == null)) tmp422 = new Dictionary<int, long>();
							int tmp433 = source.FieldNumber;
							do {
								// Each entry starts from a default pair that the pair reader fills
								// from the nested message.
								KeyValuePair<int, long> tmp431 = default(KeyValuePair<int, long>);
								KeyValuePair<int, long> tmp434 = tmp431;
								SubItemToken tmp = ProtoReader.StartSubItem(source);
								KeyValuePair<int, long> tmp435 = Read(tmp434, source);
								// The pair is then added through ICollection, which for Dictionary
								// acts like Add: a key repeated in the stream, or already present
								// in a reused dictionary, throws ArgumentException.
								ProtoReader.EndSubItem(tmp, source);
								((ICollection<KeyValuePair<int, long>>)tmp422).Add(tmp435);
							} while (source.TryReadFieldHeader(tmp433));
							Dictionary<int, long> tmp1000 = object.ReferenceEquals(tmp999, tmp422) ? null : tmp422;
							if ((tmp1000 != null)) obj.UsersFinalAdditionalRating = tmp1000;
							break;}
						case 423:
							{if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
							Dictionary<int, Loot> tmp423 = obj.UsersLoot;
							Dictionary<int, Loot> tmp999 = tmp423;
							if ((tmp423 == null)) tmp423 = new Dictionary<int, Loot>();
							int tmp438 = source.FieldNumber;
							do {
								KeyValuePair<int, Loot> tmp436 = default(KeyValuePair<int, Loot>);
								KeyValuePair<int, Loot> tmp439 = tmp436;
								SubItemToken tmp = ProtoReader.StartSubItem(source);
								// Loot entries use the same per-entry pattern as field 422,
								// including the throw on a duplicate user key.
								KeyValuePair<int, Loot> tmp440 = Read(tmp439, source);
								ProtoReader.EndSubItem(tmp, source);
								((ICollection<KeyValuePair<int, Loot>>)tmp423).Add(tmp440);
							} while (source.TryReadFieldHeader(tmp438));
							Dictionary<int, Loot> tmp1000 = object.ReferenceEquals(tmp999, tmp423) ? null : tmp423;
							if ((tmp1000 != null)) obj.UsersLoot = tmp1000;
							break;}
						case 424:
							{if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
							// A present 424 always sets WinnerTeamId to a value, so the reader
							// never writes null into it.
							System.Nullable<int> tmp424 = (System.Nullable<int>)source.ReadInt32();
							obj.WinnerTeamId = tmp424;
							break;}
						default:
							{if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
							source.SkipField();
							break;}
					}
				}
				// A message with no fields still produces a new instance, so this method never
				// returns null.
				if (obj == null) { obj = new BattleOutputParams(); ProtoReader.NoteObject(obj, source); }
				return obj;
			}
			
			/// <summary>
			/// Every long loot amount is written unconditionally, zeros included; CardLoot is
			/// written only when non-null, and its instance is passed to StartSubItem.
			/// </summary>
			private static void Write(Loot obj, ProtoWriter dest){
				if ((obj.GetType() != typeof(Loot))){
					TypeModel.ThrowUnexpectedSubtype(typeof(Loot), obj.GetType());
				}
				long tmp425 = obj.AlloysLoot;
				ProtoWriter.WriteFieldHeader(425, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp425, dest);
				Card tmp426 = obj.CardLoot;
				if ((tmp426 != null)) {
					ProtoWriter.WriteFieldHeader(426, WireType.String, dest);
					SubItemToken tmp = ProtoWriter.StartSubItem(tmp426, dest);
						Write(tmp426, dest);
					ProtoWriter.EndSubItem(tmp, dest);
				}
				long tmp427 = obj.CardLootQuantity;
				ProtoWriter.WriteFieldHeader(427, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp427, dest);
				long tmp428 = obj.DarkMatterLoot;
				ProtoWriter.WriteFieldHeader(428, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp428, dest);
				long tmp429 = obj.ElectronicsLoot;
				ProtoWriter.WriteFieldHeader(429, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp429, dest);
				long tmp430 = obj.HeliumLoot;
				ProtoWriter.WriteFieldHeader(430, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp430, dest);
				long tmp431 = obj.SilverLoot;
				ProtoWriter.WriteFieldHeader(431, WireType.Variant, dest);
				ProtoWriter.WriteInt64(tmp431, dest);
			}
			
			/// <summary>
			/// Merges fields 425–431 into obj or a new Loot; amounts missing from the stream keep
			/// their existing values.
			/// </summary>
			private static Loot Read(Loot obj, ProtoReader source){
				int num;
				while((num = source.ReadFieldHeader()) > 0) {
					switch(num) {
						case 425:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp425 = source.ReadInt64();
							obj.AlloysLoot = tmp425;
							break;}
						case 426:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							SubItemToken tmp = ProtoReader.StartSubItem(source);
							// The card sub-message is read into the existing CardLoot if there is
							// one; the result is assigned only when non-null, so a null result
							// leaves the previous card in place.
							Card tmp426 = Read(obj.CardLoot, source);
							ProtoReader.EndSubItem(tmp, source);
							if ((tmp426 != null)) obj.CardLoot = tmp426;
							break;}
						case 427:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp427 = source.ReadInt64();
							obj.CardLootQuantity = tmp427;
							break;}
						case 428:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp428 = source.ReadInt64();
							obj.DarkMatterLoot = tmp428;
							break;}
						case 429:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp429 = source.ReadInt64();
							obj.ElectronicsLoot = tmp429;
							break;}
						case 430:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp430 = source.ReadInt64();
							obj.HeliumLoot = tmp430;
							break;}
						case 431:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							long tmp431 = source.ReadInt64();
							obj.SilverLoot = tmp431;
							break;}
						default:
							{if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
							source.SkipField();
							break;}
					}
				}
				// A message with no fields still produces a new Loot, so this method never returns
				// null.
				if (obj == null) { obj = new Loot(); ProtoReader.NoteObject(obj, source); }
				return obj;
			}
}
