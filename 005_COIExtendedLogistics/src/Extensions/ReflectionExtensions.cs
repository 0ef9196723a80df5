using System;
using System.Reflection;

namespace COIExtended.Logistics.Extensions
{
    /// <summary>
    /// Reads and writes members that the game does not expose: properties without a public setter,
    /// their backing fields and private fields, declared on the object's type or any base type.
    /// </summary>
    public static class ReflectionExtensions
    {
        private const BindingFlags INSTANCE = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T UniversalGetPrivatePropertyDeep<T>(this object obj, string propertyName)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(propertyName, INSTANCE);
                if (property?.GetMethod != null)
                    return (T)property.GetValue(obj);
                FieldInfo field = type.GetField(propertyName, INSTANCE);
                if (field != null)
                    return (T)field.GetValue(obj);
            }
            throw new MissingMemberException(obj.GetType().Name, propertyName);
        }

        /// <summary>
        /// Writes through the property's setter when it has one (of any visibility), else its
        /// backing field, else a field of that name.
        /// </summary>
        public static void UniversalSetPrivateProperty<T>(this object obj, string propertyName, T value)
        {
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(propertyName, INSTANCE);
                if (property?.SetMethod != null)
                {
                    property.SetValue(obj, value);
                    return;
                }
                FieldInfo field = type.GetField($"<{propertyName}>k__BackingField", INSTANCE) ?? type.GetField(propertyName, INSTANCE);
                if (field != null)
                {
                    field.SetValue(obj, value);
                    return;
                }
            }
            throw new MissingMemberException(obj.GetType().Name, propertyName);
        }
    }
}
