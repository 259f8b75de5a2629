// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): only what SmartLib, its tests and its example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    public enum DxfCode { Text = 1 }

    public readonly record struct ObjectId(long Value);

    public readonly record struct TypedValue(int TypeCode, object Value);

    public readonly record struct DBDictionaryEntry(string Key);

    public class ResultBuffer
    {
        readonly List<TypedValue> values = new List<TypedValue>();
        public void Add(TypedValue value) => values.Add(value);
        public TypedValue[] AsArray() => values.ToArray();
    }

    public class DBObject
    {
        internal Database Database;
        public ObjectId ObjectId { get; internal set; }
        public bool IsWriteEnabled { get; internal set; } = true;   // a new object is open for write
        public void UpgradeOpen() => IsWriteEnabled = true;
        protected void AssertWriteEnabled()
        {
            if (!IsWriteEnabled) throw new InvalidOperationException("eNotOpenForWrite");
        }
    }

    public class Xrecord : DBObject
    {
        ResultBuffer data;
        public ResultBuffer Data
        {
            get => data;
            set { AssertWriteEnabled(); data = value; }
        }
    }

    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        readonly SortedDictionary<string, ObjectId> entries = new SortedDictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        public bool Contains(string key) => entries.ContainsKey(key);
        public ObjectId GetAt(string key) => entries[key];
        public ObjectId SetAt(string key, DBObject value)
        {
            AssertWriteEnabled();
            return entries[key] = Database.Add(value);
        }
        public IEnumerator<DBDictionaryEntry> GetEnumerator()
        {
            foreach (string key in entries.Keys) yield return new DBDictionaryEntry(key);
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Database
    {
        readonly Dictionary<ObjectId, DBObject> objects = new Dictionary<ObjectId, DBObject>();
        public Database()
        {
            NamedObjectsDictionaryId = Add(new DBDictionary());
            objects[NamedObjectsDictionaryId].IsWriteEnabled = false;
        }
        public ObjectId NamedObjectsDictionaryId { get; }
        public TransactionManager TransactionManager => new TransactionManager(this);
        internal DBObject this[ObjectId id] => objects[id];
        internal ObjectId Add(DBObject value)
        {
            value.Database = this;
            value.ObjectId = new ObjectId(objects.Count + 1);
            objects.Add(value.ObjectId, value);
            return value.ObjectId;
        }
    }

    public class TransactionManager
    {
        readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() => new Transaction(database);
    }

    public class Transaction : IDisposable
    {
        readonly Database database;
        readonly List<DBObject> opened = new List<DBObject>();
        internal Transaction(Database database) { this.database = database; }
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject value = database[id];
            opened.Add(value);
            if (mode == OpenMode.ForWrite) value.IsWriteEnabled = true;
            return value;
        }
        public void AddNewlyCreatedDBObject(DBObject value, bool add) => opened.Add(value);
        /// <summary>
        /// Here Commit only closes the opened objects, the same as Dispose. In AutoCAD, disposing a
        /// transaction without Commit aborts it and undoes its changes, but in this stub the
        /// changes stay either way.
        /// </summary>
        public void Commit() => Dispose();
        public void Dispose()
        {
            foreach (DBObject value in opened) value.IsWriteEnabled = false;   // closes what it opened
            opened.Clear();
        }
    }
}
