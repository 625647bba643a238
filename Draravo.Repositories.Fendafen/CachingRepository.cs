/*
 * Adds per-company caching to Repository<T>. GetAll results are kept as whole-table lists and Get
 * results as per-id objects, both keyed by the company's table path. Before reading,
 * PurgeCacheIfDirty compares the stored timestamps with the table's current TimeStamp and drops
 * both caches for that company if either is stale. Creation of cache entries uses double-checked
 * locking. A null id returns default without touching the table.
 */
using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    public abstract class CachingRepository<T> : Repository<T>, ICachingRepository<T> where T : IAmMatchable
    {
        /// <summary>
        /// Whole-table results from GetAll, each list carrying the timestamp it was read at.
        /// </summary>
        private readonly Dictionary<string, TimestampList<T>> _tableCache = new Dictionary<string, TimestampList<T>>();
        /// <summary>
        /// Per-company maps from id to object. Null results are stored too, so a missing id is not
        /// looked up again until the cache is purged.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, T>> _objectCache = new Dictionary<string, Dictionary<string, T>>();
        /// <summary>
        /// Table timestamp taken when a company's object cache was created.
        /// </summary>
        private readonly Dictionary<string, int> _objectCacheTimestamp = new Dictionary<string, int>();


        protected CachingRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, IJitMaker jitmaker, IFileIO fileIo, ILog log)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitmaker, fileIo, log)
        {
        }

        private int Timestamp(Company company)
        {
            var path = CalculatePathToTable(company, TableName);
            return FendafenHelper.GetDraravoTable(company, path).TimeStamp;
        }

        private void PurgeCacheIfDirty(Company company)
        {
            string cacheKey = GetCacheKey(company);
            // With nothing cached for this company, the table is not opened at all.
            if (!_tableCache.ContainsKey(cacheKey) && !_objectCacheTimestamp.ContainsKey(cacheKey))
            {
                return;
            }
            // The table is opened once for its timestamp, which both caches are checked against.
            var timestamp = Timestamp(company);
            if ((_tableCache.ContainsKey(cacheKey) && _tableCache[cacheKey].Timestamp != timestamp)
                || (_objectCacheTimestamp.ContainsKey(cacheKey) && _objectCacheTimestamp[cacheKey] != timestamp))
            {
                Log.DebugFormat("Tömt cachen för {0}", GetType().Name);
                // A stale entry in either cache clears both for this company.
                EmptyCacheForCompany(cacheKey);
            }
        }

        public override TimestampList<T> GetAll(Company company)
        {
            PurgeCacheIfDirty(company);
            var cacheKey = GetCacheKey(company);
            if (!_tableCache.ContainsKey(cacheKey))
            {
                lock (_tableCache)
                {
                    // Checked again under the lock so only one thread loads and adds the list.
                    if (!_tableCache.ContainsKey(cacheKey))
                    {
                        var list = base.GetAll(company);
                        _tableCache.Add(cacheKey, list);
                        // Every caller gets a clone, so changes it makes do not alter the cache.
                        return list.Clone();
                    }
                }
            }
            return _tableCache[cacheKey].Clone();
            
        }

        private void EmptyCacheForCompany(string cacheKey)
        {
            // The table cache entry is removed regardless; the object timestamp goes only together
            // with the object cache.
            _tableCache.Remove(cacheKey);
            if (_objectCache.ContainsKey(cacheKey))
            {
                _objectCache.Remove(cacheKey);
                _objectCacheTimestamp.Remove(cacheKey);
            }
        }

        private string GetCacheKey(Company company)
        {
            // The key is a path, so Company objects that resolve to the same table path share
            // cache entries.
            return CalculatePathToTable(company, TableName);
        }

        public override T Get(Company company, string id)
        {
            if (id == null)
            {
                return default(T);
            }
            PurgeCacheIfDirty(company);

            // When the object cache is created, the requested id is loaded into it as well, so the
            // lookup below hits on the first call.
            var objectCacheForCompany = MakeSureWeHaveAnObjectCacheForCompany(id, company);
            if (objectCacheForCompany.ContainsKey(id))
            {
                return objectCacheForCompany[id];
            }
            lock (objectCacheForCompany)
            {
                if (!objectCacheForCompany.ContainsKey(id))
                {
                    var obj = base.Get(company, id);
                    objectCacheForCompany.Add(id, obj);
                    return obj;
                }
            }
            return objectCacheForCompany[id];
        }

        private Dictionary<string, T> MakeSureWeHaveAnObjectCacheForCompany(string id, Company company)
        {
            string cacheKey = GetCacheKey(company);
            if (_objectCache.ContainsKey(cacheKey))
            {
                return _objectCache[cacheKey];
            }

            lock (_objectCache)
            {
                if (!_objectCache.ContainsKey(cacheKey))
                {
                    var objectCacheForCompany = new Dictionary<string, T>();
                    // The timestamp is taken before the first object is loaded.
                    _objectCacheTimestamp[cacheKey] = Timestamp(company);
                    _objectCache.Add(cacheKey, objectCacheForCompany);
                    var obj = base.Get(company, id);
                    objectCacheForCompany.Add(id, obj);
                    return objectCacheForCompany;
                }
                return _objectCache[cacheKey];
            }
        }
    }
}
