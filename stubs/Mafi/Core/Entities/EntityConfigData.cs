// Stand-in for the game's copied entity settings (not the game's code): values by key.
using System;
using System.Collections.Generic;
using Mafi.Serialization;

namespace Mafi.Core.Entities
{
    public class EntityConfigData
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        /// <summary>The type of the entity the settings were copied from.</summary>
        public Type EntityType { get; }

        public EntityConfigData(Type entityType) { EntityType = entityType; }

        public IEnumerable<string> Keys => m_values.Keys;

        public void SetPercent(string key, Percent? value) => set(key, value);
        public Percent? GetPercent(string key) => m_values.TryGetValue(key, out object v) ? (Percent?)v : null;

        public void Set<T>(string key, T? value, Action<T, BlobWriter> serializer) where T : struct => set(key, value);
        public T? Get<T>(string key, Func<BlobReader, T> deserializer) where T : struct
            => m_values.TryGetValue(key, out object v) ? (T?)v : null;

        public void SetBool(string key, bool? value) => set(key, value);
        public bool? GetBool(string key) => m_values.TryGetValue(key, out object v) ? (bool?)v : null;

        public void SetString(string key, string value) => set(key, value);
        public Option<string> GetString(string key) => m_values.TryGetValue(key, out object v) ? Option.Some((string)v) : Option<string>.None;

        private void set(string key, object value)
        {
            if (value == null)
                m_values.Remove(key);
            else
                m_values[key] = value;
        }
    }
}
