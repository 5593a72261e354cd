// Stand-in for the LeanCloud Unity SDK (LeanCloud): a working object store held in memory and shared by the
// process, starting empty. Its tasks complete on the thread pool after a short delay, like a network round trip.
// It is also the licence server: nothing stores an Authorization_WiKi record, so every QR code is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace LeanCloud
{
    public class AVObject
    {
        static readonly Dictionary<string, AVObject> store = new Dictionary<string, AVObject>();
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public string ObjectId { get; private set; }
        public AVACL ACL { get; set; }

        static AVObject()
        {
            EngineHost.Resetting += () => { lock (store) store.Clear(); };
        }

        public AVObject(string className)
        {
            this.className = className;
        }

        public object this[string key]
        {
            get { object value; fields.TryGetValue(key, out value); return value; }
            set { fields[key] = value; }
        }

        public T Get<T>(string key)
        {
            return (T)fields[key];
        }

        public Task SaveAsync()
        {
            var copy = Copy();
            return Run(() =>
            {
                lock (store)
                {
                    ObjectId = copy.ObjectId = ObjectId ?? Guid.NewGuid().ToString("N").Substring(0, 24);
                    store[ObjectId] = copy;
                }
                return true;
            });
        }

        // Stored and returned objects are copies, as if sent through the server; lists come back as List<object>.
        AVObject Copy()
        {
            var o = new AVObject(className) { ObjectId = ObjectId, ACL = ACL };
            foreach (var f in fields)
                o.fields[f.Key] = f.Value is IList list ? list.Cast<object>().ToList() : f.Value;
            return o;
        }

        internal static List<AVObject> Find(string className, Func<AVObject, bool> match)
        {
            lock (store) return store.Values.Where(o => o.className == className && match(o)).Select(o => o.Copy()).ToList();
        }

        internal static Task<T> Run<T>(Func<T> work)
        {
            return Task.Run(async () => { await Task.Delay(50); return work(); });
        }
    }

    public class AVQuery<T> where T : AVObject
    {
        readonly string className;
        readonly Dictionary<string, object> where = new Dictionary<string, object>();

        public AVQuery(string className)
        {
            this.className = className;
        }

        public AVQuery<T> WhereEqualTo(string key, object value)
        {
            where[key] = value;
            return this;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return AVObject.Run(() => AVObject.Find(className, o => where.All(w => Equals(o[w.Key], w.Value))).Cast<T>());
        }

        public Task<T> GetAsync(string objectId)
        {
            return AVObject.Run(() => (T)AVObject.Find(className, o => o.ObjectId == objectId).FirstOrDefault()
                ?? throw new KeyNotFoundException("Object not found: " + className + " " + objectId));
        }
    }

    public class AVACL
    {
        public bool PublicReadAccess { get; set; }
        public bool PublicWriteAccess { get; set; }
    }

    public class AVInitializeBehaviour : MonoBehaviour
    {
        public string applicationID;
        public string applicationKey;
    }
}

namespace LeanCloud.Storage { }
