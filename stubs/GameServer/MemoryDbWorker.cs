// Plain stand-in of the game server: its "database", lists in memory behind SharedLib's IDbWorker,
// so SharedLib's repositories read it as they would read the real one. The tables the server
// writes (users and their rows) are kept in a data file between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharedLib;
using SharedLib.Data;

namespace GameServer
{
	/// <summary>
	/// One list per entity type. Not thread-safe: the server calls it under its own lock.
	/// </summary>
	public class MemoryDbWorker : IDbWorker
	{
		readonly Dictionary<Type, IList> tables;

		public MemoryDbWorker(Dictionary<Type, IList> tables)
		{
			this.tables = tables;
		}

		public List<T> Table<T>() where T : class
		{
			return (List<T>)Table(typeof(T));
		}

		IList Table(Type type)
		{
			IList list;
			if (!tables.TryGetValue(type, out list))
			{
				list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
				tables[type] = list;
			}
			return list;
		}

		public void Open(bool isTransactionReadonly = false)
		{
		}

		public IEnumerable<T> GetAll<T>() where T : class
		{
			return Table<T>();
		}

		public IEnumerable GetAll(Type type)
		{
			return Table(type);
		}

		public T GetById<T>(params object[] keyValues) where T : class
		{
			throw new NotSupportedException("Nothing reads rows by key here; the repositories filter GetAll.");
		}

		public T AddOrUpdate<T>(T entity) where T : class
		{
			var table = Table<T>();
			if (!table.Contains(entity))
			{
				table.Add(entity);
			}
			return entity;
		}

		public void OnlyUpdate<T>(List<T> _entities) where T : class
		{
		}

		public void OnlyInsert<T>(List<T> _entities) where T : class
		{
			Table<T>().AddRange(_entities);
		}

		public void OnlyDelete<T>(List<T> _entities) where T : class
		{
			Table<T>().RemoveAll(_entities.Contains);
		}

		public T Delete<T>(T obj) where T : class
		{
			Table<T>().Remove(obj);
			return obj;
		}

		public void Save()
		{
		}

		public void Close()
		{
		}

		public void DispatchWrite(Action<RepoContainer> func)
		{
			func(new RepoContainer(this));
		}

		public TRet DispatchReadonly<TRet>(Func<RepoContainer, TRet> func)
		{
			return func(new RepoContainer(this));
		}

		/// <summary>
		/// Writes the given tables to the file: per table its type name and the bytes of
		/// Utils.Serialize(List&lt;T&gt;). The file is replaced as a whole.
		/// </summary>
		public void SaveTables(string path, params Type[] types)
		{
			var temp = path + ".tmp";
			using (var writer = new BinaryWriter(File.Create(temp)))
			{
				writer.Write(types.Length);
				foreach (var type in types)
				{
					var bytes = Utils.Serialize(Table(type));
					writer.Write(type.Name);
					writer.Write(bytes.Length);
					writer.Write(bytes);
				}
			}
			File.Move(temp, path, true);
		}

		/// <summary>
		/// Reads the tables SaveTables wrote, replacing those lists; a missing file changes nothing.
		/// </summary>
		public void LoadTables(string path)
		{
			if (!File.Exists(path))
			{
				return;
			}
			using (var reader = new BinaryReader(File.OpenRead(path)))
			{
				var count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					var type = Utils.GetTypeByName(reader.ReadString());
					var list = (IList)Utils.DeserializeList(type, reader.ReadBytes(reader.ReadInt32()));
					var table = Table(type);
					table.Clear();
					if (list != null)
					{
						foreach (var item in list)
						{
							table.Add(item);
						}
					}
				}
			}
		}
	}
}
