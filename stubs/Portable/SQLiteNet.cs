// Stand-in for SQLite.Net-PCL (no registry serves it): a bridge that keeps the SQLite.Net names
// the core uses and hands the work to the served sqlite-net-pcl. That ORM reads only its own
// attribute types, so the bridge maps [PrimaryKey]/[AutoIncrement] to CreateFlags.ImplicitPK /
// AutoIncPK (every key here is int Id) and [Table] to the table name, before a type's first use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite;

namespace SQLite.Net.Interop
{
    /// <summary>The platform's native SQLite; the served package brings its own.</summary>
    public interface ISQLitePlatform { }
}

namespace SQLite.Net.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreAttribute : SQLite.IgnoreAttribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name) { Name = name; }

        public string Name { get; private set; }
    }
}

namespace SQLite.Net
{
    using SQLite.Net.Attributes;
    using SQLite.Net.Interop;

    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        private readonly HashSet<Type> _mapped = new HashSet<Type>();

        public SQLiteConnection(ISQLitePlatform sqlitePlatform, string databasePath, bool storeDateTimeAsTicks = true)
            : base(databasePath, storeDateTimeAsTicks) { }

        private TableMapping Map(Type type)
        {
            lock (_mapped)
            {
                if (!_mapped.Add(type))
                    return GetMapping(type);
                var properties = type.GetProperties();
                var flags = CreateFlags.None;
                if (properties.Any(p => p.IsDefined(typeof(PrimaryKeyAttribute))))
                    flags |= CreateFlags.ImplicitPK;
                if (properties.Any(p => p.IsDefined(typeof(AutoIncrementAttribute))))
                    flags |= CreateFlags.AutoIncPK;
                var mapping = GetMapping(type, flags);
                var table = type.GetCustomAttribute<Attributes.TableAttribute>();
                if (table != null)
                    typeof(TableMapping).GetProperty(nameof(TableMapping.TableName)).SetValue(mapping, table.Name);
                return mapping;
            }
        }

        public new CreateTableResult CreateTable<T>(CreateFlags createFlags = CreateFlags.None) => CreateTable(typeof(T), Map(typeof(T)).CreateFlags);

        public new int DropTable<T>() => DropTable(Map(typeof(T)));

        public new TableQuery<T> Table<T>() where T : new()
        {
            Map(typeof(T));
            return base.Table<T>();
        }

        public new T Get<T>(object pk) where T : new()
        {
            Map(typeof(T));
            return base.Get<T>(pk);
        }

        public new int Insert(object obj) => Insert(obj, string.Empty, Map(obj.GetType()).MappedType);

        public new int Update(object obj) => Update(obj, Map(obj.GetType()).MappedType);

        public new int Delete(object objectToDelete)
        {
            Map(objectToDelete.GetType());
            return base.Delete(objectToDelete);
        }
    }
}
