/*
 * Generic base for the repositories: every write and GetAll is forwarded to the DbWorker of the
 * RepoContainer passed at construction.
 */
using System;
using System.Collections.Generic;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class BaseRepo<TEntity> where TEntity : class
    {
        /// <summary>
        /// Only a weak reference to the container is kept. If nothing else holds the container and
        /// it is collected, Target is null and RepoContainer returns null.
        /// </summary>
        private WeakReference repoContainer;
        protected RepoContainer RepoContainer
        {
            get { return (RepoContainer)repoContainer.Target; }
            set { repoContainer = new WeakReference(value); }
        }

        protected BaseRepo(RepoContainer repoContainer)
        {
            RepoContainer = repoContainer;
        }

        public TEntity AddOrUpdate(TEntity entity)
        {
            return RepoContainer.DbWorker.AddOrUpdate(entity);
        }

        public void OnlyUpdate(List<TEntity> _entities)
        {
            RepoContainer.DbWorker.OnlyUpdate(_entities);
        }
        public void OnlyInsert(List<TEntity> _entities)
        {
            RepoContainer.DbWorker.OnlyInsert(_entities);
        }
        public void OnlyDelete(List<TEntity> _entities)
        {
            RepoContainer.DbWorker.OnlyDelete(_entities);
        }
        public TEntity Delete(TEntity entity)
        {
            return RepoContainer.DbWorker.Delete(entity);
        }

        /// <summary>
        /// Virtual so that a subclass can override it; UserRepo overrides it while still calling
        /// this base version.
        /// </summary>
        public virtual IEnumerable<TEntity> GetAll()
        {
            return RepoContainer.DbWorker.GetAll<TEntity>();
        }
    }
}
