// Stand-in for the library behind EPiServer.Data.Dynamic, which no registry here serves:
// only the members that src/app.cs calls, keeping the records in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EPiServer.Data.Dynamic
{
    public class EPiServerDynamicDataStoreFactory
    {
        public DynamicDataStore CreateStore(Type type)
        {
            return new DynamicDataStore(type);
        }
    }

    public class DynamicDataStore
    {
        private readonly Type type;
        private readonly List<PropertyBag> records = new List<PropertyBag>();

        public DynamicDataStore(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// Save returns nothing and appends a new record on every call in this stub, whereas the
        /// EPiServer store returns the saved object's Identity.
        /// </summary>
        public void Save(object value)
        {
            var bag = new PropertyBag();
            foreach (var property in type.GetProperties())
            {
                bag[property.Name] = property.GetValue(value);
            }
            records.Add(bag);
        }

        public IEnumerable<PropertyBag> FindAsPropertyBag(string propertyName, object value)
        {
            return records.Where(bag => bag.TryGetValue(propertyName, out var found) && Equals(found, value));
        }

        public IEnumerable<T> Find<T>(string propertyName, object value) where T : new()
        {
            foreach (var bag in FindAsPropertyBag(propertyName, value))
            {
                var item = new T();
                foreach (var property in typeof(T).GetProperties().Where(p => bag.ContainsKey(p.Name)))
                {
                    property.SetValue(item, bag[property.Name]);
                }
                yield return item;
            }
        }
    }

    public class PropertyBag : Dictionary<string, object>
    {
    }
}
