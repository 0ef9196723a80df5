// Stand-in for the game's serialization (not the game's code): writes values in order to a stream.
// A class is written once and later met again as a reference; its data is queued and written after
// the current object, in the order queued. WriteGeneric writes a value with its type: a proto as
// its id, a game service as a reference resolved on load, a mod's class through its own static
// Serialize, and a class marked [GenerateSerializer], a stand-in type or a value type field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Mafi.Core.Prototypes;

namespace Mafi.Serialization
{
    public class BlobWriter
    {
        internal const byte NULL = 0, PROTO = 1, RESOLVED = 2, TYPE = 3, DELEGATE = 4, VALUE = 5;

        private readonly BinaryWriter m_out;
        private readonly Predicate<object> m_isResolvedOnLoad;
        private readonly Dictionary<object, int> m_ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly Queue<(object Obj, Action<object, BlobWriter> Write)> m_queue = new Queue<(object, Action<object, BlobWriter>)>();

        /// <param name="isResolvedOnLoad">Objects written as a reference that the loading game resolves.</param>
        public BlobWriter(Stream stream, Predicate<object> isResolvedOnLoad = null)
        {
            m_out = new BinaryWriter(stream);
            m_isResolvedOnLoad = isResolvedOnLoad ?? (_ => false);
        }

        public void WriteInt(int value) => m_out.Write(value);
        public void WriteBool(bool value) => m_out.Write(value);
        public void WriteFloat(float value) => m_out.Write(value);

        public void WriteString(string value)
        {
            m_out.Write(value != null);
            if (value != null)
                m_out.Write(value);
        }

        /// <summary>Writes a reference to the object; true when it is met for the first time and its data must follow.</summary>
        public bool TryStartClassSerialization<T>(T value) where T : class
        {
            if (value == null)
            {
                WriteInt(0);
                return false;
            }
            if (m_ids.TryGetValue(value, out int id))
            {
                WriteInt(id);
                return false;
            }
            m_ids.Add(value, m_ids.Count + 1);
            WriteInt(-1);
            return true;
        }

        public void EnqueueDataSerialization(object obj, Action<object, BlobWriter> serializeData) => m_queue.Enqueue((obj, serializeData));

        /// <summary>Writes the queued data, including what it queues in turn.</summary>
        public void Flush()
        {
            while (m_queue.Count > 0)
            {
                var (obj, write) = m_queue.Dequeue();
                write(obj, this);
            }
            m_out.Flush();
        }

        public void WriteArray<T>(T[] array)
        {
            WriteInt(array?.Length ?? -1);
            foreach (T item in array ?? Array.Empty<T>())
                WriteGeneric(item);
        }

        public void WriteGeneric<T>(T value) => writeAny(value);

        private void writeAny(object value)
        {
            switch (value)
            {
                case null:
                    m_out.Write(NULL);
                    return;
                case Proto proto:
                    m_out.Write(PROTO);
                    WriteString(proto.Id.Value);
                    return;
                case Type type:
                    m_out.Write(TYPE);
                    WriteString(type.AssemblyQualifiedName);
                    return;
                case Delegate del:
                    m_out.Write(DELEGATE);
                    writeDelegate(del);
                    return;
            }
            Type t = value.GetType();
            if (!t.IsValueType && m_isResolvedOnLoad(value))
            {
                m_out.Write(RESOLVED);
                WriteString(t.AssemblyQualifiedName);
                return;
            }
            m_out.Write(VALUE);
            WriteString(t.AssemblyQualifiedName);
            writeValue(value, t);
        }

        private void writeValue(object value, Type t)
        {
            if (t.IsEnum)
                t = Enum.GetUnderlyingType(t);
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Boolean: m_out.Write((bool)value); return;
                case TypeCode.Byte: m_out.Write((byte)value); return;
                case TypeCode.SByte: m_out.Write((sbyte)value); return;
                case TypeCode.Char: m_out.Write((char)value); return;
                case TypeCode.Int16: m_out.Write(Convert.ToInt16(value)); return;
                case TypeCode.UInt16: m_out.Write(Convert.ToUInt16(value)); return;
                case TypeCode.Int32: m_out.Write(Convert.ToInt32(value)); return;
                case TypeCode.UInt32: m_out.Write(Convert.ToUInt32(value)); return;
                case TypeCode.Int64: m_out.Write(Convert.ToInt64(value)); return;
                case TypeCode.UInt64: m_out.Write(Convert.ToUInt64(value)); return;
                case TypeCode.Single: m_out.Write((float)value); return;
                case TypeCode.Double: m_out.Write((double)value); return;
                case TypeCode.Decimal: m_out.Write((decimal)value); return;
                case TypeCode.String: WriteString((string)value); return;
            }
            if (t.IsArray)
            {
                var array = (Array)value;
                WriteInt(array.Length);
                foreach (object item in array)
                    writeAny(item);
                return;
            }
            MethodInfo serialize = OwnSerializer(t, "Serialize");
            if (serialize != null)
            {
                serialize.Invoke(null, new[] { value, this });
                return;
            }
            if (t.IsValueType)
            {
                writeFields(value, t);
                return;
            }
            if (!CanSaveFields(t))
                throw new InvalidOperationException($"{t.FullName} has no serializer: it has no static Serialize and no [GenerateSerializer].");
            if (TryStartClassSerialization(value))
                EnqueueDataSerialization(value, (obj, writer) => writer.writeFields(obj, obj.GetType()));
        }

        private void writeFields(object obj, Type type)
        {
            if (obj is IDictionary dict && !type.IsValueType)
            {
                WriteInt(dict.Count);
                foreach (DictionaryEntry entry in dict)
                {
                    writeAny(entry.Key);
                    writeAny(entry.Value);
                }
                return;
            }
            if (IsHashSet(type))
            {
                var items = ((IEnumerable)obj).Cast<object>().ToArray();
                WriteInt(items.Length);
                foreach (object item in items)
                    writeAny(item);
                return;
            }
            foreach (FieldInfo field in SavedFields(type))
                writeAny(field.GetValue(obj));
        }

        /// <summary>Hashed collections are saved as their items (hash codes of strings differ between runs).</summary>
        internal static bool IsHashSet(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>))
                    return true;
            return false;
        }

        /// <summary>Writes the fields that the stand-in's own classes declare on the object (the game's part of a mod's subclass).</summary>
        public void WriteStandInFields(object obj)
        {
            foreach (FieldInfo field in SavedFields(obj.GetType()).Where(f => f.DeclaringType.Assembly == typeof(BlobWriter).Assembly))
                writeAny(field.GetValue(obj));
        }

        private void writeDelegate(Delegate del)
        {
            WriteString(del.GetType().AssemblyQualifiedName);
            Delegate[] parts = del.GetInvocationList();
            WriteInt(parts.Length);
            foreach (Delegate part in parts)
            {
                writeAny(part.Target);
                WriteString(part.Method.DeclaringType.AssemblyQualifiedName);
                WriteString(part.Method.Name);
                WriteString(string.Join(",", part.Method.GetParameters().Select(p => p.ParameterType.FullName)));
            }
        }

        /// <summary>A mod's own static Serialize(T, BlobWriter) or Deserialize(BlobReader), declared on the type itself.</summary>
        internal static MethodInfo OwnSerializer(Type type, string name)
        {
            if (type.Assembly == typeof(BlobWriter).Assembly)
                return null;
            return type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == name && (name == "Serialize"
                    ? m.GetParameters().Length == 2 && m.GetParameters()[1].ParameterType == typeof(BlobWriter)
                    : m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(BlobReader)));
        }

        /// <summary>Classes saved field by field: marked [GenerateSerializer], the stand-in's own, .NET's, or compiler-made.</summary>
        internal static bool CanSaveFields(Type type)
            => type.GetCustomAttribute<GenerateSerializerAttribute>() != null
            || type.Assembly == typeof(BlobWriter).Assembly
            || type.Assembly == typeof(object).Assembly || type.Assembly.GetName().Name.StartsWith("System.")
            || type.GetCustomAttribute<CompilerGeneratedAttribute>() != null;

        /// <summary>The instance fields of the type and its bases, without [DoNotSave] ones.</summary>
        internal static IEnumerable<FieldInfo> SavedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!IsNotSaved(field))
                        yield return field;
        }

        /// <summary>Marked [DoNotSave] or [DoNotSaveCreateNewOnLoad], on the field or on the property it backs.</summary>
        internal static bool IsNotSaved(FieldInfo field)
        {
            MemberInfo member = field.Name.StartsWith("<") && field.Name.EndsWith(">k__BackingField")
                ? (MemberInfo)field.DeclaringType.GetProperty(field.Name.Substring(1, field.Name.IndexOf('>') - 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ?? field
                : field;
            return member.GetCustomAttribute<DoNotSaveAttribute>() != null || member.GetCustomAttribute<DoNotSaveCreateNewOnLoadAttribute>() != null;
        }
    }
}
