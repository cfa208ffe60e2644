public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel {
/// <summary>
/// Decodes one LogEntry message field by field, dispatching on field numbers 106 to 127. The obj
/// argument may be null or an existing instance. When it is an existing instance, only the fields
/// present in the stream overwrite its properties, so the call merges into it. Each branch just
/// assigns, so a field number repeated in the stream ends with its last value.
/// </summary>
private static Entities.LogEntry Read(Entities.LogEntry obj, ProtoBuf.ProtoReader reader) {
  // platform and actionType only hold the most recently decoded enum value between the cast and
  // the assignment.
  Entities.Platform platform = default(Entities.Platform);
  Entities.LogActionType actionType = default(Entities.LogActionType);
  int num;
  // ReadFieldHeader returns a positive field number for each field and zero once the message ends,
  // which exits the loop. Every branch ends with continue, so exactly one branch handles each
  // header.
  while ((num = reader.ReadFieldHeader()) > 0) {
    // These locals are shared scratch across the branches; each branch writes one before reading
    // it, so no value carries from one field to the next.
    string text; System.Nullable<int> nullableInt; System.DateTime date; int intValue; double doubleValue;
    // Comment
    if (num == 106) {
      // The instance is created lazily at the first field, so every branch repeats this null
      // check. Dropping it from any branch would leave obj null whenever that field comes first.
      if (obj == null) {
        Entities.LogEntry logEntry = new Entities.LogEntry();
        // The new instance is handed to the reader right after construction and before any
        // property is set, the same order used in every branch below.
        ProtoBuf.ProtoReader.NoteObject(logEntry, reader);
        obj = logEntry;
      }
      text = reader.ReadString();
      // A null string leaves the current Comment in place instead of clearing it.
      if (text != null) {
        obj.Comment = text;
      }
      continue;
    }
    // ContragentId
    if (num == 107) {
      if (obj == null) {
        Entities.LogEntry logEntry2 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry2, reader);
        obj = logEntry2;
      }
      // The presence of field 107 is what gives ContragentId a value; if the field never appears,
      // the property keeps whatever the instance already held. A wire value of 42, for example,
      // becomes a Nullable<int> holding 42.
      nullableInt = new System.Nullable<int>(reader.ReadInt32());
      obj.ContragentId = nullableInt;
      continue;
    }
    // Date
    if (num == 108) {
      if (obj == null) {
        Entities.LogEntry logEntry3 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry3, reader);
        obj = logEntry3;
      }
      // Dates are read through BclHelpers, matching the length-delimited form that
      // BclHelpers.WriteDateTime produces in the Write methods here, such as Poll field 131.
      date = ProtoBuf.BclHelpers.ReadDateTime(reader);
      obj.Date = date;
      continue;
    }
    // Id
    if (num == 109) {
      if (obj == null) {
        Entities.LogEntry logEntry4 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry4, reader);
        obj = logEntry4;
      }
      intValue = reader.ReadInt32();
      obj.Id = intValue;
      continue;
    }
    // Platform
    if (num == 110) {
      if (obj == null) {
        Entities.LogEntry logEntry5 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry5, reader);
        obj = logEntry5;
      }
      intValue = reader.ReadInt32();
      // Only 0 through 6 are accepted for Platform; a wire value of 7 or -1 goes to
      // ThrowEnumException rather than being cast to an undefined member.
      if (intValue < 0 || intValue > 6) {
        reader.ThrowEnumException(typeof(Entities.Platform), intValue);
      }
      platform = (Entities.Platform)intValue;
      obj.Platform = platform;
      continue;
    }
    // ProductId
    if (num == 111) {
      if (obj == null) {
        Entities.LogEntry logEntry6 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry6, reader);
        obj = logEntry6;
      }
      intValue = reader.ReadInt32();
      obj.ProductId = intValue;
      continue;
    }
    // ProductTypeName
    if (num == 112) {
      if (obj == null) {
        Entities.LogEntry logEntry7 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry7, reader);
        obj = logEntry7;
      }
      text = reader.ReadString();
      if (text != null) {
        obj.ProductTypeName = text;
      }
      continue;
    }
    // Quantity
    if (num == 113) {
      if (obj == null) {
        Entities.LogEntry logEntry8 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry8, reader);
        obj = logEntry8;
      }
      doubleValue = reader.ReadDouble();
      obj.Quantity = doubleValue;
      continue;
    }
    // RemainingAlloys
    if (num == 114) {
      if (obj == null) {
        Entities.LogEntry logEntry9 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry9, reader);
        obj = logEntry9;
      }
      doubleValue = reader.ReadDouble();
      // Like the other Remaining fields, the double is wrapped so the property becomes non-null
      // only when field 114 is present.
      System.Nullable<double> remainingAlloys = new System.Nullable<double>(doubleValue);
      obj.RemainingAlloys = remainingAlloys;
      continue;
    }
    // RemainingDarkMatter
    if (num == 115) {
      if (obj == null) {
        Entities.LogEntry logEntry10 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry10, reader);
        obj = logEntry10;
      }
      doubleValue = reader.ReadDouble();
      System.Nullable<double> remainingDarkMatter = new System.Nullable<double>(doubleValue);
      obj.RemainingDarkMatter = remainingDarkMatter;
      continue;
    }
    // RemainingElectronics
    if (num == 116) {
      if (obj == null) {
        Entities.LogEntry logEntry11 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry11, reader);
        obj = logEntry11;
      }
      doubleValue = reader.ReadDouble();
      System.Nullable<double> remainingElectronics = new System.Nullable<double>(doubleValue);
      obj.RemainingElectronics = remainingElectronics;
      continue;
    }
    // RemainingHelium
    if (num == 117) {
      if (obj == null) {
        Entities.LogEntry logEntry12 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry12, reader);
        obj = logEntry12;
      }
      doubleValue = reader.ReadDouble();
      System.Nullable<double> remainingHelium = new System.Nullable<double>(doubleValue);
      obj.RemainingHelium = remainingHelium;
      continue;
    }
    // RemainingIMP
    if (num == 118) {
      if (obj == null) {
        Entities.LogEntry logEntry13 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry13, reader);
        obj = logEntry13;
      }
      // RemainingIMP is read as a 64-bit integer, unlike the other Remaining fields, which are
      // doubles; a value above int.MaxValue, such as 3000000000, survives intact.
      System.Nullable<long> remainingIMP = new System.Nullable<long>(reader.ReadInt64());
      obj.RemainingIMP = remainingIMP;
      continue;
    }
    // RemainingSilver
    if (num == 119) {
      if (obj == null) {
        Entities.LogEntry logEntry14 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry14, reader);
        obj = logEntry14;
      }
      doubleValue = reader.ReadDouble();
      System.Nullable<double> remainingSilver = new System.Nullable<double>(doubleValue);
      obj.RemainingSilver = remainingSilver;
      continue;
    }
    // Type
    if (num == 120) {
      if (obj == null) {
        Entities.LogEntry logEntry15 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry15, reader);
        obj = logEntry15;
      }
      intValue = reader.ReadInt32();
      // LogActionType accepts 0 through 29, so 30 is rejected here; an enum member added with
      // value 30 would still be refused until this bound changes.
      if (intValue < 0 || intValue > 29) {
        reader.ThrowEnumException(typeof(Entities.LogActionType), intValue);
      }
      actionType = (Entities.LogActionType)intValue;
      obj.Type = actionType;
      continue;
    }
    // UserId
    if (num == 121) {
      if (obj == null) {
        Entities.LogEntry logEntry16 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry16, reader);
        obj = logEntry16;
      }
      intValue = reader.ReadInt32();
      obj.UserId = intValue;
      continue;
    }
    // ValueAlloys
    if (num == 122) {
      if (obj == null) {
        Entities.LogEntry logEntry17 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry17, reader);
        obj = logEntry17;
      }
      doubleValue = reader.ReadDouble();
      obj.ValueAlloys = doubleValue;
      continue;
    }
    // ValueDarkMatter
    if (num == 123) {
      if (obj == null) {
        Entities.LogEntry logEntry18 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry18, reader);
        obj = logEntry18;
      }
      doubleValue = reader.ReadDouble();
      obj.ValueDarkMatter = doubleValue;
      continue;
    }
    // ValueElectronics
    if (num == 124) {
      if (obj == null) {
        Entities.LogEntry logEntry19 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry19, reader);
        obj = logEntry19;
      }
      doubleValue = reader.ReadDouble();
      obj.ValueElectronics = doubleValue;
      continue;
    }
    // ValueHelium
    if (num == 125) {
      if (obj == null) {
        Entities.LogEntry logEntry20 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry20, reader);
        obj = logEntry20;
      }
      doubleValue = reader.ReadDouble();
      obj.ValueHelium = doubleValue;
      continue;
    }
    // ValueIMP
    if (num == 126) {
      if (obj == null) {
        Entities.LogEntry logEntry21 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry21, reader);
        obj = logEntry21;
      }
      // ValueIMP is a plain long, so unlike RemainingIMP it has no absent state; a missing field
      // 126 simply leaves the existing value.
      long valueIMP = reader.ReadInt64();
      obj.ValueIMP = valueIMP;
      continue;
    }
    // ValueSilver
    if (num == 127) {
      if (obj == null) {
        Entities.LogEntry logEntry22 = new Entities.LogEntry();
        ProtoBuf.ProtoReader.NoteObject(logEntry22, reader);
        obj = logEntry22;
      }
      doubleValue = reader.ReadDouble();
      obj.ValueSilver = doubleValue;
      continue;
    }
    // An unrecognised field number still forces the instance into existence before the payload is
    // skipped, so a message holding only unknown fields yields a non-null LogEntry.
    if (obj == null) {
      Entities.LogEntry logEntry23 = new Entities.LogEntry();
      ProtoBuf.ProtoReader.NoteObject(logEntry23, reader);
      obj = logEntry23;
    }
    // SkipField consumes the unknown field's payload so the next ReadFieldHeader starts at the
    // following header; without it the loop would parse payload bytes as a header.
    reader.SkipField();
  }
  // An empty message ends the loop at once; this block then supplies a fresh instance, so a null
  // obj never comes back as null.
  if (obj == null) {
    Entities.LogEntry logEntry24 = new Entities.LogEntry();
    ProtoBuf.ProtoReader.NoteObject(logEntry24, reader);
    obj = logEntry24;
  }
  return obj;
}
/// <summary>
/// Encodes a Poll as fields 128 to 134 in ascending order; these numbers must stay identical to the
/// ones Read(Poll) dispatches on.
/// </summary>
private static void Write(Entities.Poll obj, ProtoBuf.ProtoWriter writer) {
  // Only the exact Poll type is accepted; an instance of a derived class is passed to
  // ThrowUnexpectedSubtype rather than being written as a plain Poll.
  if (obj.GetType() != typeof(Entities.Poll)) {
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Entities.Poll), obj.GetType());
  }
  // Nullable fields are written only when they have a value, so a null ApplicationAllianceId
  // produces no bytes for field 128. On reading, that absence leaves the property untouched.
  System.Nullable<int> nullable = obj.ApplicationAllianceId;
  if (nullable != null) {
    int num = nullable.GetValueOrDefault();
    ProtoBuf.ProtoWriter.WriteFieldHeader(128, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(num, writer);
  }
  nullable = obj.CandidateUserId;
  if (nullable != null) {
    int num2 = nullable.GetValueOrDefault();
    ProtoBuf.ProtoWriter.WriteFieldHeader(129, ProtoBuf.WireType.Variant, writer);
    ProtoBuf.ProtoWriter.WriteInt32(num2, writer);
  }
  // Non-nullable fields are always written, zero included, so an Id of 0 still costs its header
  // and a one-byte zero.
  int id = obj.Id;
  ProtoBuf.ProtoWriter.WriteFieldHeader(130, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(id, writer);
  System.DateTime startDate = obj.StartDate;
  // StartDate uses the String (length-delimited) wire type because BclHelpers writes the DateTime
  // as a nested message, the form ReadDateTime expects on the other side.
  ProtoBuf.ProtoWriter.WriteFieldHeader(131, ProtoBuf.WireType.String, writer);
  ProtoBuf.BclHelpers.WriteDateTime(startDate, writer);
  Entities.PollType pollType = obj.Type;
  ProtoBuf.ProtoWriter.WriteFieldHeader(132, ProtoBuf.WireType.Variant, writer);
  // PollType 0 is the only value written. The header for field 132 has already been emitted when
  // any other value reaches ThrowEnumException.
  Entities.PollType key = pollType;
  if ((int)key == 0) {
    ProtoBuf.ProtoWriter.WriteInt32(0, writer);
  } else {
    ProtoBuf.ProtoWriter.ThrowEnumException(writer, key);
  }
  // VoicesNo and VoicesYes go out as Variant Int32 values, matching the ReadInt32 calls in
  // Read(Poll).
  int voicesNo = obj.VoicesNo;
  ProtoBuf.ProtoWriter.WriteFieldHeader(133, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(voicesNo, writer);
  int voicesYes = obj.VoicesYes;
  ProtoBuf.ProtoWriter.WriteFieldHeader(134, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(voicesYes, writer);
}
/// <summary>
/// Mirrors Write(Poll): decodes fields 128 to 134 into obj, creating it on the first field when it
/// is null, and otherwise merges into the given instance.
/// </summary>
private static Entities.Poll Read(Entities.Poll obj, ProtoBuf.ProtoReader reader) {
  Entities.PollType pollType = default(Entities.PollType);
  int num;
  while ((num = reader.ReadFieldHeader()) > 0) {
    System.Nullable<int> nullableInt; int intValue; System.DateTime date;
    // ApplicationAllianceId
    if (num == 128) {
      if (obj == null) {
        Entities.Poll poll = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll, reader);
        obj = poll;
      }
      // Write(Poll) omits null values, so a null ApplicationAllianceId is represented only by
      // field 128 being absent; any field that is present always yields a non-null value here.
      nullableInt = new System.Nullable<int>(reader.ReadInt32());
      obj.ApplicationAllianceId = nullableInt;
      continue;
    }
    // CandidateUserId
    if (num == 129) {
      if (obj == null) {
        Entities.Poll poll2 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll2, reader);
        obj = poll2;
      }
      nullableInt = new System.Nullable<int>(reader.ReadInt32());
      obj.CandidateUserId = nullableInt;
      continue;
    }
    // Id
    if (num == 130) {
      if (obj == null) {
        Entities.Poll poll3 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll3, reader);
        obj = poll3;
      }
      intValue = reader.ReadInt32();
      obj.Id = intValue;
      continue;
    }
    // StartDate
    if (num == 131) {
      if (obj == null) {
        Entities.Poll poll4 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll4, reader);
        obj = poll4;
      }
      date = ProtoBuf.BclHelpers.ReadDateTime(reader);
      obj.StartDate = date;
      continue;
    }
    // Type
    if (num == 132) {
      if (obj == null) {
        Entities.Poll poll5 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll5, reader);
        obj = poll5;
      }
      intValue = reader.ReadInt32();
      // Matches the write side: any PollType other than 0, such as 1, is rejected before the cast.
      if (intValue != 0) {
        reader.ThrowEnumException(typeof(Entities.PollType), intValue);
      }
      pollType = (Entities.PollType)intValue;
      obj.Type = pollType;
      continue;
    }
    // VoicesNo
    if (num == 133) {
      if (obj == null) {
        Entities.Poll poll6 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll6, reader);
        obj = poll6;
      }
      intValue = reader.ReadInt32();
      obj.VoicesNo = intValue;
      continue;
    }
    // VoicesYes
    if (num == 134) {
      if (obj == null) {
        Entities.Poll poll7 = new Entities.Poll();
        ProtoBuf.ProtoReader.NoteObject(poll7, reader);
        obj = poll7;
      }
      intValue = reader.ReadInt32();
      obj.VoicesYes = intValue;
      continue;
    }
    // Unknown field numbers are tolerated; the instance is made sure to exist, then the field is
    // skipped.
    if (obj == null) {
      Entities.Poll poll8 = new Entities.Poll();
      ProtoBuf.ProtoReader.NoteObject(poll8, reader);
      obj = poll8;
    }
    reader.SkipField();
  }
  // Guarantees a non-null Poll even for an empty message.
  if (obj == null) {
    Entities.Poll poll9 = new Entities.Poll();
    ProtoBuf.ProtoReader.NoteObject(poll9, reader);
    obj = poll9;
  }
  return obj;
}
/// <summary>
/// Writes all four ShipTacticsPosition fields unconditionally, numbered 135 to 138; unlike the
/// nullable Poll fields, none of them can be left out.
/// </summary>
private static void Write(Entities.ShipTacticsPosition obj, ProtoBuf.ProtoWriter writer) {
  if (obj.GetType() != typeof(Entities.ShipTacticsPosition)) {
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Entities.ShipTacticsPosition), obj.GetType());
  }
  double quantity = obj.Quantity;
  // Quantity is a double, so it goes out as Fixed64 and always takes eight bytes, whatever its
  // value.
  ProtoBuf.ProtoWriter.WriteFieldHeader(135, ProtoBuf.WireType.Fixed64, writer);
  ProtoBuf.ProtoWriter.WriteDouble(quantity, writer);
  int shipId = obj.ShipId;
  ProtoBuf.ProtoWriter.WriteFieldHeader(136, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(shipId, writer);
  int waveColumnIndex = obj.WaveColumnIndex;
  ProtoBuf.ProtoWriter.WriteFieldHeader(137, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(waveColumnIndex, writer);
  int waveRowIndex = obj.WaveRowIndex;
  ProtoBuf.ProtoWriter.WriteFieldHeader(138, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(waveRowIndex, writer);
}
/// <summary>
/// Decodes fields 135 to 138 into obj. The wave row and column indexes are stored exactly as read,
/// with no range check in this method.
/// </summary>
private static Entities.ShipTacticsPosition Read(Entities.ShipTacticsPosition obj, ProtoBuf.ProtoReader reader) {
  int num;
  while ((num = reader.ReadFieldHeader()) > 0) {
    double doubleValue; int intValue;
    // Quantity
    if (num == 135) {
      if (obj == null) {
        Entities.ShipTacticsPosition shipTacticsPosition = new Entities.ShipTacticsPosition();
        ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition, reader);
        obj = shipTacticsPosition;
      }
      // ReadDouble expects the Fixed64 form that Write(ShipTacticsPosition) emits for field 135.
      doubleValue = reader.ReadDouble();
      obj.Quantity = doubleValue;
      continue;
    }
    // ShipId
    if (num == 136) {
      if (obj == null) {
        Entities.ShipTacticsPosition shipTacticsPosition2 = new Entities.ShipTacticsPosition();
        ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition2, reader);
        obj = shipTacticsPosition2;
      }
      intValue = reader.ReadInt32();
      obj.ShipId = intValue;
      continue;
    }
    // WaveColumnIndex
    if (num == 137) {
      if (obj == null) {
        Entities.ShipTacticsPosition shipTacticsPosition3 = new Entities.ShipTacticsPosition();
        ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition3, reader);
        obj = shipTacticsPosition3;
      }
      intValue = reader.ReadInt32();
      obj.WaveColumnIndex = intValue;
      continue;
    }
    // WaveRowIndex
    if (num == 138) {
      if (obj == null) {
        Entities.ShipTacticsPosition shipTacticsPosition4 = new Entities.ShipTacticsPosition();
        ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition4, reader);
        obj = shipTacticsPosition4;
      }
      intValue = reader.ReadInt32();
      obj.WaveRowIndex = intValue;
      continue;
    }
    // Unknown fields are skipped here, and an empty message still yields a new instance from the
    // block after the loop.
    if (obj == null) {
      Entities.ShipTacticsPosition shipTacticsPosition5 = new Entities.ShipTacticsPosition();
      ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition5, reader);
      obj = shipTacticsPosition5;
    }
    reader.SkipField();
  }
  if (obj == null) {
    Entities.ShipTacticsPosition shipTacticsPosition6 = new Entities.ShipTacticsPosition();
    ProtoBuf.ProtoReader.NoteObject(shipTacticsPosition6, reader);
    obj = shipTacticsPosition6;
  }
  return obj;
}
/// <summary>
/// Encodes a Galaxy as fields 139 to 150. The coefficient floats are sent as Fixed32, Id and the
/// offsets as Variant Int32 and IsForNewUsers as a Variant boolean. Name is written only when
/// non-null, and Type comes last with a range check.
/// </summary>
private static void Write(Entities.Galaxy obj, ProtoBuf.ProtoWriter writer) {
  if (obj.GetType() != typeof(Entities.Galaxy)) {
    ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Entities.Galaxy), obj.GetType());
  }
  float alloysKoeff = obj.AlloysKoeff;
  // Fixed32 stores a float in four bytes, so 1.5f always costs four bytes plus the header.
  ProtoBuf.ProtoWriter.WriteFieldHeader(139, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(alloysKoeff, writer);
  float allResourcesKoeff = obj.AllResourcesKoeff;
  ProtoBuf.ProtoWriter.WriteFieldHeader(140, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(allResourcesKoeff, writer);
  float darkMatterKoeff = obj.DarkMatterKoeff;
  ProtoBuf.ProtoWriter.WriteFieldHeader(141, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(darkMatterKoeff, writer);
  float electronicsKoeff = obj.ElectronicsKoeff;
  ProtoBuf.ProtoWriter.WriteFieldHeader(142, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(electronicsKoeff, writer);
  float heliumKoeff = obj.HeliumKoeff;
  ProtoBuf.ProtoWriter.WriteFieldHeader(143, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(heliumKoeff, writer);
  int id = obj.Id;
  ProtoBuf.ProtoWriter.WriteFieldHeader(144, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(id, writer);
  bool isForNewUsers = obj.IsForNewUsers;
  // Booleans travel as a Variant, so false is written as 0 and still appears on the wire.
  ProtoBuf.ProtoWriter.WriteFieldHeader(145, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteBoolean(isForNewUsers, writer);
  string name = obj.Name;
  // A null Name is omitted entirely, and Read(Galaxy) then leaves Name as it was.
  if (name != null) {
    ProtoBuf.ProtoWriter.WriteFieldHeader(146, ProtoBuf.WireType.String, writer);
    ProtoBuf.ProtoWriter.WriteString(name, writer);
  }
  int offsetX = obj.OffsetX;
  ProtoBuf.ProtoWriter.WriteFieldHeader(147, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(offsetX, writer);
  int offsetY = obj.OffsetY;
  ProtoBuf.ProtoWriter.WriteFieldHeader(148, ProtoBuf.WireType.Variant, writer);
  ProtoBuf.ProtoWriter.WriteInt32(offsetY, writer);
  float silverKoeff = obj.SilverKoeff;
  ProtoBuf.ProtoWriter.WriteFieldHeader(149, ProtoBuf.WireType.Fixed32, writer);
  ProtoBuf.ProtoWriter.WriteSingle(silverKoeff, writer);
  Entities.GalaxyType type = obj.Type;
  ProtoBuf.ProtoWriter.WriteFieldHeader(150, ProtoBuf.WireType.Variant, writer);
  Entities.GalaxyType key = type;
  // GalaxyType values 0 to 3 are written; a value of 4 reaches ThrowEnumException after the field
  // 150 header has already been written. Read(Galaxy) applies the same 0 to 3 bounds, so the two
  // checks must change together.
  int typeValue = (int)key;
  if (typeValue >= 0 && typeValue <= 3) {
    ProtoBuf.ProtoWriter.WriteInt32(typeValue, writer);
  } else {
    ProtoBuf.ProtoWriter.ThrowEnumException(writer, key);
  }
}
/// <summary>
/// Decodes fields 139 to 150 into obj, creating it on the first field when it is null; fields
/// absent from the stream keep the instance's current values.
/// </summary>
private static Entities.Galaxy Read(Entities.Galaxy obj, ProtoBuf.ProtoReader reader) {
  Entities.GalaxyType galaxyType = default(Entities.GalaxyType);
  int num;
  while ((num = reader.ReadFieldHeader()) > 0) {
    float floatValue; int intValue; bool boolValue; string text;
    // AlloysKoeff
    if (num == 139) {
      if (obj == null) {
        Entities.Galaxy galaxy = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy, reader);
        obj = galaxy;
      }
      // ReadSingle matches the Fixed32 floats written for the coefficient fields.
      floatValue = reader.ReadSingle();
      obj.AlloysKoeff = floatValue;
      continue;
    }
    // AllResourcesKoeff
    if (num == 140) {
      if (obj == null) {
        Entities.Galaxy galaxy2 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy2, reader);
        obj = galaxy2;
      }
      floatValue = reader.ReadSingle();
      obj.AllResourcesKoeff = floatValue;
      continue;
    }
    // DarkMatterKoeff
    if (num == 141) {
      if (obj == null) {
        Entities.Galaxy galaxy3 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy3, reader);
        obj = galaxy3;
      }
      floatValue = reader.ReadSingle();
      obj.DarkMatterKoeff = floatValue;
      continue;
    }
    // ElectronicsKoeff
    if (num == 142) {
      if (obj == null) {
        Entities.Galaxy galaxy4 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy4, reader);
        obj = galaxy4;
      }
      floatValue = reader.ReadSingle();
      obj.ElectronicsKoeff = floatValue;
      continue;
    }
    // HeliumKoeff
    if (num == 143) {
      if (obj == null) {
        Entities.Galaxy galaxy5 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy5, reader);
        obj = galaxy5;
      }
      floatValue = reader.ReadSingle();
      obj.HeliumKoeff = floatValue;
      continue;
    }
    // Id
    if (num == 144) {
      if (obj == null) {
        Entities.Galaxy galaxy6 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy6, reader);
        obj = galaxy6;
      }
      intValue = reader.ReadInt32();
      obj.Id = intValue;
      continue;
    }
    // IsForNewUsers
    if (num == 145) {
      if (obj == null) {
        Entities.Galaxy galaxy7 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy7, reader);
        obj = galaxy7;
      }
      // ReadBoolean turns the Variant written by WriteBoolean back into a bool.
      boolValue = reader.ReadBoolean();
      obj.IsForNewUsers = boolValue;
      continue;
    }
    // Name
    if (num == 146) {
      if (obj == null) {
        Entities.Galaxy galaxy8 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy8, reader);
        obj = galaxy8;
      }
      text = reader.ReadString();
      if (text != null) {
        obj.Name = text;
      }
      continue;
    }
    // OffsetX
    if (num == 147) {
      if (obj == null) {
        Entities.Galaxy galaxy9 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy9, reader);
        obj = galaxy9;
      }
      intValue = reader.ReadInt32();
      obj.OffsetX = intValue;
      continue;
    }
    // OffsetY
    if (num == 148) {
      if (obj == null) {
        Entities.Galaxy galaxy10 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy10, reader);
        obj = galaxy10;
      }
      intValue = reader.ReadInt32();
      obj.OffsetY = intValue;
      continue;
    }
    // SilverKoeff
    if (num == 149) {
      if (obj == null) {
        Entities.Galaxy galaxy11 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy11, reader);
        obj = galaxy11;
      }
      floatValue = reader.ReadSingle();
      obj.SilverKoeff = floatValue;
      continue;
    }
    // Type
    if (num == 150) {
      if (obj == null) {
        Entities.Galaxy galaxy12 = new Entities.Galaxy();
        ProtoBuf.ProtoReader.NoteObject(galaxy12, reader);
        obj = galaxy12;
      }
      intValue = reader.ReadInt32();
      // Any Type outside 0 to 3 is refused before the cast, mirroring the check in Write(Galaxy).
      if (intValue < 0 || intValue > 3) {
        reader.ThrowEnumException(typeof(Entities.GalaxyType), intValue);
      }
      galaxyType = (Entities.GalaxyType)intValue;
      obj.Type = galaxyType;
      continue;
    }
    // As in the other readers, an unknown field still creates the instance before SkipField
    // discards its payload.
    if (obj == null) {
      Entities.Galaxy galaxy13 = new Entities.Galaxy();
      ProtoBuf.ProtoReader.NoteObject(galaxy13, reader);
      obj = galaxy13;
    }
    reader.SkipField();
  }
  // An empty Galaxy message returns a new default instance rather than null when obj was null.
  if (obj == null) {
    Entities.Galaxy galaxy14 = new Entities.Galaxy();
    ProtoBuf.ProtoReader.NoteObject(galaxy14, reader);
    obj = galaxy14;
  }
  return obj;
}
}
