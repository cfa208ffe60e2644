/*
 * Builds a protobuf-net type model by reflection and uses it to turn objects into byte arrays or
 * files, optionally gzip-compressed, and back again. The model lives in one static field shared by
 * all instances: Compile or SetTypeModel fill it, and otherwise the first Serialize,
 * SerializeToFile or Deserialize call builds it in memory. SerializatorInit registers every type
 * of the assembly that defines User plus a fixed list, and AddTypeToModel gives each selected
 * member a field number from a shared counter. Bytes must be read with the same isCompressed value
 * they were written with.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using OpenTK;
using System.Linq;
using Entities;
using Ionic.Zlib;
using Ionic.Zip;

namespace SharedLib
{
    public class ProtobufSerializer
    {
        /// <summary>
        /// Model used by every instance; null until Compile, SetTypeModel or the first serialize or
        /// deserialize call.
        /// </summary>
        private static TypeModel serializator;

        /// <summary>
        /// Serializes model builds, which also reset and advance the shared index counter.
        /// </summary>
        private static object spinLock = new object();

        /// <summary>
        /// Next protobuf field number; reset to 1 for each build and advanced across all types, so
        /// numbers are unique within one model.
        /// </summary>
        private static int index = 1; 

        public ProtobufSerializer()
        {
        }

        /// <summary>
        /// Every instance uses the given model from then on, and lazy building is skipped because
        /// the field is no longer null.
        /// </summary>
        public static void SetTypeModel(TypeModel model)
        {
            serializator = model;
        }

        /// <summary>
        /// With toFile a DLL name is passed, so SerializatorInit always rebuilds and writes
        /// ProtobufTypeModel.dll into the directory; without it an existing model is kept.
        /// </summary>
        public static void Compile(string directory = "", bool toFile = true)
        {
            if (toFile)
                serializator = SerializatorInit(directory, "ProtobufTypeModel");
            else
                serializator = SerializatorInit();
        }

        public T Deserialize<T>(byte[] _objBytes, bool isCompressed = true)
        {
            // The cast throws InvalidCastException if the bytes describe a different type.
            return (T)Deserialize(typeof(T), _objBytes, isCompressed);
        }

        public object Deserialize(Type objType, byte[] _objBytes, bool isCompressed = true)
        {
            // The model is built before the null check, so even a call with null bytes builds it.
            if (serializator == null)
                Compile(toFile: false);
            if (_objBytes != null)
            {
                using (MemoryStream memStream = new MemoryStream(_objBytes))
                {
                    if (isCompressed)
                    {
                        using (GZipStream zipStream = new GZipStream(memStream, CompressionMode.Decompress, CompressionLevel.BestSpeed))
                        {
                            return serializator.Deserialize(zipStream, null, objType);
                        }
                    }
                    // Uncompressed reads are limited to the array's length.
                    return serializator.Deserialize(memStream, null, objType, _objBytes.Length);
                }
            }
            throw new ArgumentNullException();
        }

        public byte[] Serialize(object obj, bool isCompressed = true)
        {
            if (serializator == null)
                Compile(toFile: false);
            if (obj != null)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    if (isCompressed)
                    {
                        // The byte array is taken after the gzip stream is disposed, which
                        // finishes the compressed data; MemoryStream.ToArray still works once the
                        // stream is closed.
                        using (GZipStream zipStream = new GZipStream(memStream, CompressionMode.Compress, CompressionLevel.BestSpeed))
                        {
                            serializator.Serialize(zipStream, obj);
                        }
                        // Get it as a array of bytes
                        return memStream.ToArray();
                    }
                    serializator.Serialize(memStream, obj);
                    return memStream.ToArray();
                }
            }
            throw new ArgumentNullException();
        }

        public void SerializeToFile(object obj, string filename, bool isCompressed = true)
        {
            if (serializator == null)
                Compile(toFile: false);
            if (obj != null)
            {
                // FileMode.Create overwrites an existing file, and FileShare.None keeps other
                // readers and writers out until it closes.
                using (var fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    if (isCompressed)
                    {
                        using (GZipStream zipStream = new GZipStream(fileStream, CompressionMode.Compress, CompressionLevel.BestSpeed))
                        {
                            serializator.Serialize(zipStream, obj);
                        }
                        // Returning inside the using still disposes the file stream after the gzip
                        // stream.
                        return;
                    }
                    serializator.Serialize(fileStream, obj);
                }
            }
            else
                throw new ArgumentNullException();
        }

        /// <summary>
        /// Builds the closed list type at run time, for example Card gives List&lt;Card&gt;; the
        /// caller casts the returned object.
        /// </summary>
        public object DeserializeList(Type tableType, byte[] obj, bool isCompressed = true)
        {
            var listType = typeof(List<>).MakeGenericType(new[] { tableType });
            return Deserialize(listType, obj, isCompressed);
        }

        private static TypeModel SerializatorInit(string directory="", string dllName="")
        {
            // An existing model is reused only when no DLL is requested.
            if (serializator!=null && String.IsNullOrEmpty(dllName))
                return serializator;
            lock (spinLock)
            {
                // Restarting at 1 gives the same numbers when the same types are added in the same
                // order.
                index = 1;
                Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
                var typeModel = TypeModel.Create();
                typeModel.AutoCompile = false;
                typeModel.AllowParseableTypes = true;
                typeModel.AutoAddMissingTypes = true;

                // Field numbers follow the order GetTypes returns and then member names, so adding
                // or renaming a member shifts the numbers of every later member and type, and
                // bytes written under one model may not read under another.
                var typeList = typeof(User).Assembly.GetTypes();
                foreach (var type in typeList)
                {
                    AddTypeToModel(typeModel, type);

                }

                //Add Manual types
                AddTypeToModel(typeModel, typeof(RealtimeShipInFleet));
                // These types are added after all assembly types, so their members get the highest
                // numbers.
                AddTypeToModel(typeModel, typeof(RealtimeUserFleet));
                AddTypeToModel(typeModel, typeof(SVector2));
                AddTypeToModel(typeModel, typeof(SVector3));
                AddTypeToModel(typeModel, typeof(SQuaternion));
                AddTypeToModel(typeModel, typeof(BattleOutputParams));
                AddTypeToModel(typeModel, typeof(Loot));
                AddTypeToModel(typeModel, typeof(RealtimeModule));

                // Without a DLL name the model is compiled in memory; with one, CompilerOptions
                // writes it to directory plus name.dll.
                if (String.IsNullOrEmpty(dllName))
                    typeModel.Compile();
                else
                {
                    var compilerOptions = new RuntimeTypeModel.CompilerOptions();
                    compilerOptions.OutputPath = Path.Combine(directory, dllName + ".dll");
                    compilerOptions.TypeName = dllName;
                    // The written DLL targets the same runtime version as the assembly that
                    // defines User.
                    compilerOptions.ImageRuntimeVersion = typeof(User).Assembly.ImageRuntimeVersion;
                    typeModel.Compile(compilerOptions);
                }
                return typeModel;
            }
        }


        private static MetaType AddTypeToModel(RuntimeTypeModel typeModel, Type type)
        {
            // Properties are kept when their getter returns a value type, enum, array, primitive
            // or string, or when they carry HasValueForSerialization, so other reference types
            // need the attribute; they are sorted by name.
            MetaType metaType = null;
            // Add explicit for basic object
            var props = from p in type.GetProperties()
                        where p.GetGetMethod().ReturnType.IsValueType || p.GetGetMethod().ReturnType.IsEnum || p.GetGetMethod().ReturnType.IsArray
                        || p.GetGetMethod().ReturnType.IsPrimitive || p.GetGetMethod().ReturnType == typeof(String) ||
                        p.GetCustomAttributes(typeof(Entities.HasValueForSerializationAttribute), false).Length != 0
                        orderby p.Name
                        select p;
            // Only public fields with the attribute are taken, also sorted by name, and they are
            // numbered after the type's properties.
            var fields = from f in type.GetFields()
                         where f.IsPublic && f.GetCustomAttributes(typeof(Entities.HasValueForSerializationAttribute), false).Length != 0
                         orderby f.Name
                         select f;
            metaType = typeModel.Add(type, true);

            foreach (var p in props)
            {
                // Abstract types cannot be constructed, so the constructor is switched off; this
                // happens only when the type has at least one selected property.
                if (type.IsAbstract)
                {
                    metaType.UseConstructor = false;
                }
                // Example: a first type with properties Alpha and Beta gets 1 and 2, and the next
                // type's first member gets 3.
                var field = metaType.AddField(index, p.Name);
                index++;
            }
            foreach (var f in fields)
            {
                var field = metaType.AddField(index, f.Name);
                index++;
            }
            return metaType;
        }
    }
}
