using System.Collections.Generic;
using Draravo.Model;
using log4net;

namespace Draravo.Repositories.Fendafen
{
    /// <summary>
    /// Caches lists and objects per company, keyed by table path. Both caches are dropped when the
    /// table's timestamp changes.
    /// </summary>
    public abstract class CachingRepository<T> : Repository<T>, ICachingRepository<T> where T : IAmMatchable
    {
        private readonly Dictionary<string, TimestampList<T>> _tableCache = new Dictionary<string, TimestampList<T>>();
        private readonly Dictionary<string, Dictionary<string, T>> _objectCache = new Dictionary<string, Dictionary<string, T>>();
        private readonly Dictionary<string, int> _objectCacheTimestamp = new Dictionary<string, int>();


        protected CachingRepository(string draravoDatabasePath, IDraravoTableFactory draravoTableFactory,
            IFiscalYearRepository fiscalYearRepository, IJitMaker jitmaker, IFileIO fileIo, ILog log)
            : base(draravoDatabasePath, draravoTableFactory, fiscalYearRepository, jitmaker, fileIo, log)
        {
        }

        private int Timestamp(Company company)
        {
            var path = CalculatePathToTable(company, TableName);
            int timestamp = FendafenHelper.GetDraravoTable(company, path).TimeStamp;
            return timestamp;
        }

        private void PurgeCacheIfDirty(Company company)
        {
            // The key is the table path, so companies sharing a path share one cache.
            string hashcode = GetHashCode(company);
            if (!_tableCache.ContainsKey(hashcode) && !_objectCacheTimestamp.ContainsKey(hashcode))
            {
                return;
            }
            // The table is opened once for its timestamp, which both caches are checked against.
            var timestamp = Timestamp(company);
            if ((_tableCache.ContainsKey(hashcode) && _tableCache[hashcode].Timestamp != timestamp)
                || (_objectCacheTimestamp.ContainsKey(hashcode) && _objectCacheTimestamp[hashcode] != timestamp))
            {
                Log.DebugFormat("Tömt cachen för {0}", GetType().Name);
                EmptyCacheForCompany(hashcode);
            }
        }

        public override TimestampList<T> GetAll(Company company)
        {
            PurgeCacheIfDirty(company);
            var hashcode = GetHashCode(company);
            // Checked again inside the lock so that two threads cannot both load and add the list.
            if (!_tableCache.ContainsKey(hashcode))
            {
                lock (_tableCache)
                {
                    if (!_tableCache.ContainsKey(hashcode))
                    {
                        var list = base.GetAll(company);
                        _tableCache.Add(hashcode, list);
                        // Every caller gets a clone, so changes it makes do not alter the cache.
                        return list.Clone();
                    }
                }
            }
            return _tableCache[hashcode].Clone();
            
        }

        private void EmptyCacheForCompany(string hashCode)
        {
            _tableCache.Remove(hashCode);
            if (_objectCache.ContainsKey(hashCode))
            {
                _objectCache.Remove(hashCode);
                _objectCacheTimestamp.Remove(hashCode);
            }
        }

        private string GetHashCode(Company company)
        {
            return CalculatePathToTable(company, TableName);
        }

        public override T Get(Company company, string id)
        {
            // A null id never touches the cache and returns the default value.
            if (id == null)
            {
                return default(T);
            }
            PurgeCacheIfDirty(company);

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

        /// <summary>
        /// A new company cache is stored together with the first requested object, so Get finds it
        /// already there.
        /// </summary>
        private Dictionary<string, T> MakeSureWeHaveAnObjectCacheForCompany(string id, Company company)
        {
            string hashCode = GetHashCode(company);
            if (_objectCache.ContainsKey(hashCode))
            {
                return _objectCache[hashCode];
            }

            lock (_objectCache)
            {
                if (!_objectCache.ContainsKey(hashCode))
                {
                    var objectCacheForCompany = new Dictionary<string, T>();
                    _objectCacheTimestamp[hashCode] = Timestamp(company);
                    _objectCache.Add(hashCode, objectCacheForCompany);
                    // A missing object is cached as well, so later lookups do not read the table
                    // again.
                    var obj = base.Get(company, id);
                    objectCacheForCompany.Add(id, obj);
                    return objectCacheForCompany;
                }
                return _objectCache[hashCode];
            }
        }
    }
}
