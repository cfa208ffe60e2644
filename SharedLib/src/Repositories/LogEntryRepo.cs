/*
 * Finds LogEntry records among GetAll(): one by Id, or every entry whose Type equals the given
 * LogActionType. Both lookups start from GetAll() on every call.
 */
using System;
using System.Collections.Generic;
using Entities;
using SharedLib.Data;
using SharedLib.Repositories;

namespace SharedLib.Repositories
{
    public class LogEntryRepo : BaseRepo<LogEntry>
    {
        public LogEntryRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public LogEntry GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<LogEntry> GetByType(LogActionType type)
        {
            return GetAll().WhereExt(x => x.Type == type);
        }
    }
}
