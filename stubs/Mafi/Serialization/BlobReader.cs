// Stand-in for the game's serialization (not the game's code): reads back what BlobWriter wrote,
// in the same order. A class met for the first time is created without its constructor and its
// data is read when the queue reaches it; protos come from ProtosDb and game services from the
// loading game's resolver. After the data, the host calls FinishLoading: resolved members are set
// and the after-load methods run, by priority.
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
    public class BlobReader
    {
        private const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly BinaryReader m_in;
        private readonly DependencyResolver m_resolver;
        private readonly List<object> m_objects = new List<object>();
        private readonly Queue<(object Obj, Action<object, BlobReader> Read)> m_queue = new Queue<(object, Action<object, BlobReader>)>();
        private readonly List<(object Obj, string Method, InitPriority Priority)> m_initAfterLoad = new List<(object, string, InitPriority)>();
        private readonly List<(object Obj, string Field, Type Type)> m_resolvedMembers = new List<(object, string, Type)>();

        public BlobReader(Stream stream, DependencyResolver resolver = null)
        {
            m_in = new BinaryReader(stream);
            m_resolver = resolver;
        }

        public int ReadInt() => m_in.ReadInt32();
        public bool ReadBool() => m_in.ReadBoolean();
        public float ReadFloat() => m_in.ReadSingle();
        public string ReadString() => m_in.ReadBoolean() ? m_in.ReadString() : null;

        /// <summary>Reads a reference written by TryStartClassSerialization; true when the object is new and its data follows.</summary>
        public bool TryStartClassDeserialization<T>(out T obj, Func<BlobReader, Type, T> customFactory = null, Type typeOverride = null, bool allowNull = false) where T : class
        {
            int id = ReadInt();
            if (id >= 0)
            {
                obj = id == 0 ? null : (T)m_objects[id - 1];
                return false;
            }
            Type type = typeOverride ?? typeof(T);
            obj = customFactory != null ? customFactory(this, type) : (T)RuntimeHelpers.GetUninitializedObject(type);
            m_objects.Add(obj);
            return true;
        }

        public void EnqueueDataDeserialization(object obj, Action<object, BlobReader> deserializeData, object unused = null) => m_queue.Enqueue((obj, deserializeData));

        /// <summary>Reads the queued data, including what it queues in turn.</summary>
        public void ReadQueued()
        {
            while (m_queue.Count > 0)
            {
                var (obj, read) = m_queue.Dequeue();
                read(obj, this);
            }
        }

        public void RegisterInitAfterLoad(object obj, string methodName, InitPriority priority) => m_initAfterLoad.Add((obj, methodName, priority));

        public void RegisterResolvedMember(object obj, string fieldName, Type type, bool throwIfNotFound) => m_resolvedMembers.Add((obj, fieldName, type));

        /// <summary>Sets the members to resolve, then runs the after-load methods by priority (those read since the last call).</summary>
        public void FinishLoading()
        {
            foreach (var (obj, field, type) in m_resolvedMembers)
                SetField(obj, field, m_resolver.Resolve(type));
            foreach (var (obj, method, _) in m_initAfterLoad.OrderBy(i => i.Priority))
                findMethod(obj.GetType(), method).Invoke(obj, null);
            m_resolvedMembers.Clear();
            m_initAfterLoad.Clear();
        }

        /// <summary>Sets a field (or the backing field of a property) of the object or of its bases, read-only ones too.</summary>
        public void SetField<T>(T obj, string fieldName, object value)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(fieldName, ALL | BindingFlags.DeclaredOnly) ?? t.GetField($"<{fieldName}>k__BackingField", ALL | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(obj, value);
                    return;
                }
            }
            throw new MissingFieldException(obj.GetType().FullName, fieldName);
        }

        public T[] ReadArray<T>()
        {
            int length = ReadInt();
            if (length < 0)
                return null;
            var array = new T[length];
            for (int i = 0; i < length; i++)
                array[i] = ReadGenericAs<T>();
            return array;
        }

        public T ReadGenericAs<T>() => (T)readAny();

        private object readAny()
        {
            switch (m_in.ReadByte())
            {
                case BlobWriter.NULL:
                    return null;
                case BlobWriter.PROTO:
                    string id = ReadString();
                    return m_resolver.Resolve<ProtosDb>().Get(new Proto.ID(id)).ValueOrNull
                        ?? throw new InvalidOperationException($"The save names proto '{id}', which is not registered.");
                case BlobWriter.TYPE:
                    return readType();
                case BlobWriter.DELEGATE:
                    return readDelegate();
                case BlobWriter.RESOLVED:
                    return m_resolver.Resolve(readType());
                default:
                    return readValue(readType());
            }
        }

        private object readValue(Type t)
        {
            Type code = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
            object primitive;
            switch (Type.GetTypeCode(code))
            {
                case TypeCode.Boolean: primitive = m_in.ReadBoolean(); break;
                case TypeCode.Byte: primitive = m_in.ReadByte(); break;
                case TypeCode.SByte: primitive = m_in.ReadSByte(); break;
                case TypeCode.Char: primitive = m_in.ReadChar(); break;
                case TypeCode.Int16: primitive = m_in.ReadInt16(); break;
                case TypeCode.UInt16: primitive = m_in.ReadUInt16(); break;
                case TypeCode.Int32: primitive = m_in.ReadInt32(); break;
                case TypeCode.UInt32: primitive = m_in.ReadUInt32(); break;
                case TypeCode.Int64: primitive = m_in.ReadInt64(); break;
                case TypeCode.UInt64: primitive = m_in.ReadUInt64(); break;
                case TypeCode.Single: primitive = m_in.ReadSingle(); break;
                case TypeCode.Double: primitive = m_in.ReadDouble(); break;
                case TypeCode.Decimal: primitive = m_in.ReadDecimal(); break;
                case TypeCode.String: return ReadString();
                default: primitive = null; break;
            }
            if (primitive != null)
                return t.IsEnum ? Enum.ToObject(t, primitive) : primitive;
            if (t.IsArray)
            {
                var array = Array.CreateInstance(t.GetElementType(), ReadInt());
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(readAny(), i);
                return array;
            }
            MethodInfo deserialize = BlobWriter.OwnSerializer(t, "Deserialize");
            if (deserialize != null)
                return deserialize.Invoke(null, new object[] { this });
            if (t.IsValueType)
            {
                object boxed = RuntimeHelpers.GetUninitializedObject(t);
                readFields(boxed, t);
                return boxed;
            }
            if (TryStartClassDeserialization(out object obj, typeOverride: t))
                EnqueueDataDeserialization(obj, (o, reader) => reader.readFields(o, o.GetType()));
            return obj;
        }

        private void readFields(object obj, Type type)
        {
            if (obj is IDictionary && !type.IsValueType)
            {
                type.GetConstructor(Type.EmptyTypes).Invoke(obj, null);
                var dict = (IDictionary)obj;
                int count = ReadInt();
                for (int i = 0; i < count; i++)
                {
                    object key = readAny();
                    dict[key] = readAny();
                }
                return;
            }
            if (BlobWriter.IsHashSet(type))
            {
                type.GetConstructor(Type.EmptyTypes).Invoke(obj, null);
                MethodInfo add = type.GetMethod("Add");
                int count = ReadInt();
                for (int i = 0; i < count; i++)
                    add.Invoke(obj, new[] { readAny() });
                return;
            }
            readFields(obj, type, _ => true);
        }

        /// <summary>Reads what BlobWriter.WriteStandInFields wrote.</summary>
        public void ReadStandInFields(object obj) => readFields(obj, obj.GetType(), t => t.Assembly == typeof(BlobReader).Assembly);

        /// <summary>Reads the saved fields declared by the types chosen, then sets up their other fields and after-load methods.</summary>
        private void readFields(object obj, Type type, Func<Type, bool> declaredBy)
        {
            foreach (FieldInfo field in BlobWriter.SavedFields(type).Where(f => declaredBy(f.DeclaringType)))
                field.SetValue(obj, readAny());
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (!declaredBy(t))
                    continue;
                foreach (FieldInfo field in t.GetFields(ALL | BindingFlags.DeclaredOnly).Where(f => f.GetCustomAttribute<DoNotSaveCreateNewOnLoadAttribute>() != null))
                    field.SetValue(obj, Activator.CreateInstance(field.FieldType, true));
                foreach (MethodInfo method in t.GetMethods(ALL | BindingFlags.DeclaredOnly))
                    if (method.GetCustomAttribute<InitAfterLoadAttribute>() is InitAfterLoadAttribute init)
                        RegisterInitAfterLoad(obj, method.Name, init.Priority);
            }
        }

        private Delegate readDelegate()
        {
            Type delegateType = readType();
            int count = ReadInt();
            Delegate result = null;
            for (int i = 0; i < count; i++)
            {
                object target = readAny();
                Type declaring = readType();
                string name = ReadString(), parameters = ReadString();
                MethodInfo method = declaring.GetMethods(ALL | BindingFlags.Static | BindingFlags.DeclaredOnly)
                    .First(m => m.Name == name && string.Join(",", m.GetParameters().Select(p => p.ParameterType.FullName)) == parameters);
                result = Delegate.Combine(result, method.IsStatic ? Delegate.CreateDelegate(delegateType, method) : Delegate.CreateDelegate(delegateType, target, method));
            }
            return result;
        }

        private Type readType()
        {
            string name = ReadString();
            return Type.GetType(name) ?? throw new InvalidOperationException($"The save names type {name}, which is not loaded.");
        }

        private static MethodInfo findMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
                if (t.GetMethod(name, ALL | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) is MethodInfo method)
                    return method;
            throw new MissingMethodException(type.FullName, name);
        }
    }
}
