using System;
using System.Linq;
using System.Reflection;

namespace COIExtended.StoragePlus.Extensions
{
    /// <summary>
    /// Reads, writes and calls members that the game keeps private, by name. A member is looked up
    /// on the object's type and its base types, as a field, a property or an auto-property's
    /// backing field. A name that is not found throws <see cref="InvalidOperationException"/>.
    /// </summary>
    public static class ReflectionExtensions
    {
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Writes a field, readonly ones and getter-only properties (through their backing field) included.</summary>
        public static void SetField(this object obj, string name, object value)
            => setMember(findMember(obj.GetType(), name, forWrite: true), obj, value);

        public static T UniversalGetPrivateProperty<T>(this object obj, string name)
        {
            MemberInfo member = findMember(obj.GetType(), name, forWrite: false);
            return (T)(member is FieldInfo field ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj));
        }

        public static void UniversalSetPrivateProperty(this object obj, string name, object value)
            => setMember(findMember(obj.GetType(), name, forWrite: true), obj, value);

        /// <summary>Calls the method of that name that takes as many arguments as given.</summary>
        public static object Call(this object obj, string methodName, params object[] args)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(ANY).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                if (method != null)
                    return method.Invoke(obj, args);
            }
            throw new InvalidOperationException($"No method {methodName} with {args.Length} arguments on {obj.GetType().Name}.");
        }

        private static MemberInfo findMember(Type type, string name, bool forWrite)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, ANY);
                if (field != null)
                    return field;
                PropertyInfo property = t.GetProperty(name, ANY);
                if (property != null && (forWrite ? property.SetMethod : property.GetMethod) != null)
                    return property;
                FieldInfo backingField = t.GetField($"<{name}>k__BackingField", ANY);
                if (backingField != null)
                    return backingField;
            }
            throw new InvalidOperationException($"No field or property {name} on {type.Name}.");
        }

        private static void setMember(MemberInfo member, object obj, object value)
        {
            if (member is FieldInfo field)
                field.SetValue(obj, value);
            else
                ((PropertyInfo)member).SetValue(obj, value);
        }
    }
}
