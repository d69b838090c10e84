// Stand-in for the host platform's DataSource (Dradevio.Platform.Frameworks.Datas), which the
// real platform ships. A store of values by key and of lists of child DataSources by key.
using System.Collections.Generic;
using System.Linq;

namespace Dradevio.Platform.Frameworks.Datas
{
    public class DataSource
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly Dictionary<string, List<DataSource>> _lists = new Dictionary<string, List<DataSource>>();

        /// <summary>The value stored under the key, or null when there is none.</summary>
        public object GetValue(string key)
        {
            object value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(string key, object value)
        {
            _values[key] = value;
        }

        /// <summary>The live list under the key: changing it changes this DataSource.</summary>
        public List<DataSource> GetDataSourceList(string key)
        {
            List<DataSource> list;
            if (!_lists.TryGetValue(key, out list))
            {
                list = new List<DataSource>();
                _lists.Add(key, list);
            }
            return list;
        }

        public void AddDataSource(string key, DataSource dataSource)
        {
            GetDataSourceList(key).Add(dataSource);
        }

        public void RemoveAllDataSource(string key)
        {
            GetDataSourceList(key).Clear();
        }

        /// <summary>The keys that hold a value (read by the stand-in file service).</summary>
        public IEnumerable<string> ValueKeys
        {
            get { return _values.Keys; }
        }

        /// <summary>The keys that hold a child list (read by the stand-in file service).</summary>
        public IEnumerable<string> DataSourceListKeys
        {
            get { return _lists.Keys; }
        }

        /// <summary>The first child under the key, as T, or null.</summary>
        protected T FirstDataSource<T>(string key) where T : DataSource
        {
            return GetDataSourceList(key).FirstOrDefault() as T;
        }
    }
}
