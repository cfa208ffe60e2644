using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib.Data;

namespace TestSupport
{
	/// <summary>
	/// In-memory store standing for the server's database in tests. It holds its RepoContainer
	/// strongly, because repositories keep the container only through a WeakReference.
	/// Entities with an Id of 0 get the next free Id when stored; others are matched by their own
	/// Equals (the entity key).
	/// </summary>
	public class MemoryDbWorker : IDbWorker
	{
		private readonly Dictionary<Type, IList> tables = new Dictionary<Type, IList>();
		private int lastId;

		public RepoContainer Repo { get; private set; }

		public MemoryDbWorker()
		{
			Repo = new RepoContainer(this);
		}

		/// <summary>
		/// Stores the given entities, as the server's seeding would.
		/// </summary>
		public MemoryDbWorker With<T>(params T[] entities) where T : class
		{
			foreach (var entity in entities)
				AddOrUpdate(entity);
			return this;
		}

		private List<T> Table<T>() where T : class
		{
			IList table;
			if (!tables.TryGetValue(typeof(T), out table))
				tables[typeof(T)] = table = new List<T>();
			return (List<T>)table;
		}

		public void Open(bool isTransactionReadonly = false) { }
		public void Save() { }
		public void Close() { }

		public IEnumerable<T> GetAll<T>() where T : class
		{
			// A snapshot, so callers may delete while iterating an earlier query.
			return Table<T>().ToList();
		}

		public IEnumerable GetAll(Type type)
		{
			IList table;
			return tables.TryGetValue(type, out table) ? table.Cast<object>().ToList() : new List<object>();
		}

		public T GetById<T>(params object[] keyValues) where T : class
		{
			if (!typeof(IHasId).IsAssignableFrom(typeof(T)) || keyValues.Length != 1)
				throw new NotSupportedException("Only single Id keys are stored by id.");
			return Table<T>().FirstOrDefault(x => ((IHasId)x).Id == (int)keyValues[0]);
		}

		public T AddOrUpdate<T>(T entity) where T : class
		{
			var table = Table<T>();
			var withId = entity as IHasId;
			if (withId != null && withId.Id == 0)
			{
				withId.Id = ++lastId;
				table.Add(entity);
				return entity;
			}
			if (withId != null)
				lastId = Math.Max(lastId, withId.Id);
			int index = table.FindIndex(x => ReferenceEquals(x, entity) || x.Equals(entity));
			if (index >= 0)
				table[index] = entity;
			else
				table.Add(entity);
			return entity;
		}

		public void OnlyUpdate<T>(List<T> _entities) where T : class
		{
			var table = Table<T>();
			foreach (var entity in _entities)
			{
				int index = table.FindIndex(x => ReferenceEquals(x, entity) || x.Equals(entity));
				if (index >= 0)
					table[index] = entity;
			}
		}

		public void OnlyInsert<T>(List<T> _entities) where T : class
		{
			foreach (var entity in _entities)
				AddOrUpdate(entity);
		}

		public void OnlyDelete<T>(List<T> _entities) where T : class
		{
			foreach (var entity in _entities)
				Delete(entity);
		}

		public T Delete<T>(T obj) where T : class
		{
			Table<T>().RemoveAll(x => ReferenceEquals(x, obj) || x.Equals(obj));
			return obj;
		}

		public void DispatchWrite(Action<RepoContainer> func)
		{
			func(Repo);
		}

		public TRet DispatchReadonly<TRet>(Func<RepoContainer, TRet> func)
		{
			return func(Repo);
		}
	}
}
