/*
 * Implements IDbWorker over IUMobileApp's static entity dictionaries instead of a database. Open,
 * Close, Save and the bulk OnlyInsert, OnlyUpdate and OnlyDelete methods do nothing, while GetById
 * and the non-generic GetAll throw. The dispatch methods run the delegate at once against
 * IUMobileApp.Repo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entities;
using SharedLib.Data;
using SharedLib;
using System.Linq;

public class IUMoblieClientDbWorker : IDbWorker
{
    /// <summary>
    /// add or update
    /// </summary>
    public T AddOrUpdate<T>(T entity) where T : class
    {
        if (!IUMobileApp.GetFixedEntityData<T>().Contains(entity))
            IUMobileApp.GetFixedEntityData<T>().Add(entity);
        if (!IUMobileApp.GetUserRelatedEntityData<T>().Contains(entity))
            IUMobileApp.GetUserRelatedEntityData<T>().Add(entity);
        return entity;
    }
    /// <summary>
    /// close database
    /// </summary>
    public void Close()
    {

    }


    /// <summary>
    /// Removes the first element equal to obj from each list for T. The break after Remove stops
    /// the foreach, which would otherwise throw when the loop continues over a list that has just
    /// been changed.
    /// </summary>
    public T Delete<T>(T obj) where T : class
    {
        var com = EqualityComparer<T>.Default;
        if (IUMobileApp.GetFixedEntityData<T>().Contains(obj))
        {
            foreach (var entity in IUMobileApp.GetFixedEntityData<T>())
            {
                if (com.Equals(entity, obj))
                {
                    IUMobileApp.GetFixedEntityData<T>().Remove(entity);
                    break;
                }
            }
        }
        if (IUMobileApp.GetUserRelatedEntityData<T>().Contains(obj))
        {
            foreach (var entity in IUMobileApp.GetUserRelatedEntityData<T>())
            {
                if (com.Equals(entity, obj))
                {
                    IUMobileApp.GetUserRelatedEntityData<T>().Remove(entity);
                    break;
                }
            }
        }
        return obj;
    }

    /// <summary>
    /// For User, the stored list is copied with ToList and the current IUMobileApp.User is
    /// appended, so the stored list itself is not changed. Types listed in
    /// SharedSettings.FixedEntities are read from the fixed dictionary; all others are read from
    /// the user-related one.
    /// </summary>
    public IEnumerable<T> GetAll<T>() where T : class
    {
        if (typeof(T) == typeof(User))
        {
            var users = IUMobileApp.GetUserRelatedEntityData<User>().ToList();
            users.Add(IUMobileApp.User);
            return users as IEnumerable<T>;
        }

        if (SharedSettings.FixedEntities.Contains(typeof (T)))
        {
            return IUMobileApp.GetFixedEntityData<T>();
        }
        else
        {
            return IUMobileApp.GetUserRelatedEntityData<T>();
        }
    }

    /// <summary>
    /// get entity by id (поиск по первичному ключу)
    /// </summary>
    public T GetById<T>(params object[] keyValues) where T : class
    {
        throw new NotImplementedException("Not implemented for client");
    }
    /// <summary>
    /// open database
    /// </summary>
    public void Open(bool isTransactionReadonly)
    {

    }

    /// <summary>
    /// save changes
    /// </summary>
    public void Save()
    {

    }



    /// <summary>
    /// Runs the delegate synchronously against the shared repository; there is no transaction or
    /// queue.
    /// </summary>
    public void DispatchWrite(Action<RepoContainer> func)
    {
        func(IUMobileApp.Repo);
    }

    public TRet DispatchReadonly<TRet>(Func<RepoContainer, TRet> func)
    {
        return func(IUMobileApp.Repo);
    }

    public IEnumerable GetAll(Type type)
    {
        throw new NotImplementedException();
    }

    public void OnlyUpdate<T>(List<T> _entities) where T : class
    {
    }

    public void OnlyInsert<T>(List<T> _entities) where T : class
    {
    }

    public void OnlyDelete<T>(List<T> _entities) where T : class
    {
    }


}
