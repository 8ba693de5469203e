// A stand-in for Revit's API, written for this project's callers: extensible storage (schemas by GUID, entities on elements, the filter by schema) for the hole and casing code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public partial class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
        internal List<string> FieldNames { get; } = new List<string>();
        public Guid GUID { get; internal set; }
        public string SchemaName { get; internal set; }

        public static Schema Lookup(Guid guid) => schemas.TryGetValue(guid, out var s) ? s : null;
        internal static void Register(Schema schema) { schemas[schema.GUID] = schema; }
    }

    public partial class SchemaBuilder
    {
        private readonly Schema schema;
        public SchemaBuilder(Guid guid) { schema = new Schema { GUID = guid }; }
        public SchemaBuilder SetSchemaName(string name) { schema.SchemaName = name; return this; }
        /// <summary>
        /// The field type is dropped, so Entity.Get&lt;T&gt; and Set&lt;T&gt; accept any T for a
        /// field that exists. Revit checks T against the field's declared type.
        /// </summary>
        public SchemaBuilder AddSimpleField(string fieldName, Type fieldType) { schema.FieldNames.Add(fieldName); return this; }
        public Schema Finish() { Schema.Register(schema); return schema; }
    }

    public partial class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Schema Schema { get; }
        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName)
        {
            if (Schema == null) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The entity is not valid.");
            if (!Schema.FieldNames.Contains(fieldName)) throw new Autodesk.Revit.Exceptions.ArgumentException("No field " + fieldName + " in the schema.");
            return values.TryGetValue(fieldName, out var v) ? (T)v : default(T);
        }

        public void Set<T>(string fieldName, T value)
        {
            if (Schema == null || !Schema.FieldNames.Contains(fieldName)) throw new Autodesk.Revit.Exceptions.ArgumentException("No field " + fieldName + " in the schema.");
            values[fieldName] = value;
        }
    }

    public partial class ExtensibleStorageFilter : ElementFilter
    {
        private readonly Guid guid;
        public ExtensibleStorageFilter(Guid schemaGuid) { guid = schemaGuid; }
        internal override bool Passes(Element element) => element.GetEntity(Schema.Lookup(guid) ?? new Schema { GUID = guid }).IsValid();
    }
}

namespace Autodesk.Revit.DB
{
    using Autodesk.Revit.DB.ExtensibleStorage;

    public partial class Element
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();

        public Entity GetEntity(Schema schema)
        {
            if (schema == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The schema is null.");
            return entities.TryGetValue(schema.GUID, out var e) ? e : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            Document?.EnsureTransaction();
            entities[entity.Schema.GUID] = entity;
            Document?.MarkModified(Id);
        }
    }
}
