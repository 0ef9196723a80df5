using System;
using System.Linq;
using System.Reflection;

namespace COIExtended.Core
{
    /// <summary>
    /// Reads and writes members that the game does not expose: properties without a public setter,
    /// their backing fields and private fields, declared on the object's type or any base type.
    /// The "Universal" forms also convert a value that does not fit the member's type as it is
    /// (through the member type's implicit conversions, or by unwrapping an option).
    /// </summary>
    public static class ReflectionExtensions
    {
        private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T GetPrivateField<T>(this object obj, string fieldName)
            => (T)findField(obj.GetType(), fieldName, INSTANCE).GetValue(obj);

        public static void SetPrivateField<T>(this object obj, string fieldName, T value)
            => findField(obj.GetType(), fieldName, INSTANCE).SetValue(obj, value);

        public static void SetField<T>(this object obj, string fieldName, T value)
            => obj.SetPrivateField(fieldName, value);

        public static void SetPrivateStaticField<T>(Type type, string fieldName, T value)
            => findField(type, fieldName, STATIC).SetValue(null, value);

        public static T GetPrivateProperty<T>(this object obj, string propertyName)
            => (T)getMember(obj, propertyName);

        public static void SetPrivateProperty<T>(this object obj, string propertyName, T value)
            => setMember(obj, propertyName, value, convertValue: false);

        public static T UniversalGetPrivateProperty<T>(this object obj, string propertyName)
            => (T)getMember(obj, propertyName);

        public static T UniversalGetPrivatePropertyDeep<T>(this object obj, string propertyName)
            => (T)getMember(obj, propertyName);

        public static void UniversalSetPrivateProperty<T>(this object obj, string propertyName, T value)
            => setMember(obj, propertyName, value, convertValue: true);

        /// <summary>
        /// Calls a method of any visibility declared on the object's type or a base type, picked by
        /// name and number of arguments.
        /// </summary>
        public static object Call(this object obj, string methodName, params object[] args)
            => findMethod(obj.GetType(), methodName, args.Length, INSTANCE).Invoke(obj, args);

        public static T CallAs<T>(this object obj, string methodName, params object[] args)
            => (T)obj.Call(methodName, args);

        /// <summary>Calls a static method of the object's type (or a base type).</summary>
        public static T CallStaticAs<T>(this object obj, string methodName, params object[] args)
            => (T)findMethod(obj.GetType(), methodName, args.Length, STATIC).Invoke(null, args);

        private static MethodInfo findMethod(Type start, string name, int argCount, BindingFlags flags)
        {
            for (Type type = start; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (method != null)
                    return method;
            }
            throw new MissingMethodException(start.Name, name);
        }

        private static object getMember(object obj, string name)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, INSTANCE);
                if (property?.GetMethod != null)
                    return property.GetValue(obj);
                FieldInfo field = type.GetField(name, INSTANCE);
                if (field != null)
                    return field.GetValue(obj);
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        /// <summary>
        /// Writes through the property's setter when it has one (of any visibility), else its
        /// backing field, else a field of that name.
        /// </summary>
        private static void setMember(object obj, string name, object value, bool convertValue)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, INSTANCE);
                FieldInfo field = property?.SetMethod == null
                    ? type.GetField($"<{name}>k__BackingField", INSTANCE) ?? type.GetField(name, INSTANCE)
                    : null;
                if (property?.SetMethod != null)
                {
                    property.SetValue(obj, convertValue ? convert(value, property.PropertyType) : value);
                    return;
                }
                if (field != null)
                {
                    field.SetValue(obj, convertValue ? convert(value, field.FieldType) : value);
                    return;
                }
            }
            throw new MissingMemberException(obj.GetType().Name, name);
        }

        private static FieldInfo findField(Type start, string name, BindingFlags flags)
        {
            for (Type type = start; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, flags) ?? type.GetField($"<{name}>k__BackingField", flags);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(start.Name, name);
        }

        private static object convert(object value, Type target)
        {
            if (value == null || target.IsInstanceOfType(value))
                return value;
            Type source = value.GetType();
            MethodInfo implicitOp = target.GetMethods(BindingFlags.Static | BindingFlags.Public)
                .Concat(source.GetMethods(BindingFlags.Static | BindingFlags.Public))
                .FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == target
                                     && m.GetParameters()[0].ParameterType.IsAssignableFrom(source));
            if (implicitOp != null)
                return implicitOp.Invoke(null, new[] { value });
            // A wrapper such as Option<Derived> going into an Option<Base>: convert what it holds.
            PropertyInfo inner = source.GetProperty("ValueOrNull");
            if (inner != null)
            {
                object innerValue = inner.GetValue(value);
                return innerValue == null ? Activator.CreateInstance(target) : convert(innerValue, target);
            }
            return value;
        }
    }
}
