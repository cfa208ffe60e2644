/*
 * Declares the data-access contract: open with a read-only flag, generic reads, insert, update and
 * delete calls, then save and close.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SharedLib.Data
{
    public interface IDbWorker
    {
        /// <summary>
        /// Callers that omit the flag pass false.
        /// </summary>
        void Open(bool isTransactionReadonly = false);
        IEnumerable<T> GetAll<T>() where T : class;
        IEnumerable GetAll(Type type);

        T GetById<T>(params object[] keyValues) where T : class;
        T AddOrUpdate<T>(T entity) where T : class;
        void OnlyUpdate<T>(List<T> _entities) where T : class;
        void OnlyInsert<T>(List<T> _entities) where T : class;
        void OnlyDelete<T>(List<T> _entities) where T : class;
        T Delete<T>(T obj) where T : class;

        void Save();
        void Close();

        /// <summary>
        /// Both dispatch methods hand a RepoContainer to the callback; only the read-only variant
        /// returns the callback's result.
        /// </summary>
        void DispatchWrite(Action<RepoContainer> func);
        TRet DispatchReadonly<TRet>(Func<RepoContainer, TRet> func);
    }
}
