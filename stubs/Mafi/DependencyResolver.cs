// Stand-in for the game's dependency resolver (not the game's code): one instance per type,
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mafi
{
    public class DependencyResolver
    {
        private readonly Dictionary<Type, object> m_instances = new Dictionary<Type, object>();
        private readonly List<object> m_all = new List<object>();

        public DependencyResolver()
        {
            m_instances[typeof(DependencyResolver)] = this;
        }

        public IEnumerable<object> AllInstances => m_all;

        public void RegisterInstance(object instance, params Type[] asTypes)
        {
            m_all.Add(instance);
            m_instances[instance.GetType()] = instance;
            foreach (Type type in asTypes)
                m_instances[type] = instance;
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (m_instances.TryGetValue(type, out object found))
                return found;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(NewInstanceOf<>))
                return Activator.CreateInstance(type, Instantiate(type.GetGenericArguments()[0]));
            if (type.IsArray)
                return allOf(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(AllImplementationsOf<>))
                return Activator.CreateInstance(type, allOf(type.GetGenericArguments()[0]));
            object assignable = m_all.FirstOrDefault(type.IsInstanceOfType);
            if (assignable != null)
                return assignable;
            if (type.IsAbstract || type.IsInterface)
            {
                // The game's own implementation, when the stand-in holds exactly one.
                Type[] implementations = typeof(DependencyResolver).Assembly.GetTypes()
                    .Where(t => !t.IsAbstract && !t.ContainsGenericParameters && type.IsAssignableFrom(t)).ToArray();
                if (implementations.Length != 1)
                    throw new InvalidOperationException($"Nothing registered for {type.Name}.");
                return Resolve(implementations[0]);
            }
            object instance = Instantiate(type);
            RegisterInstance(instance);
            return instance;
        }

        public bool TryResolve<T>(out T instance)
        {
            try
            {
                instance = Resolve<T>();
                return true;
            }
            catch (InvalidOperationException)
            {
                instance = default;
                return false;
            }
        }

        /// <summary>Builds a new instance, resolving each constructor parameter that no given argument fills.</summary>
        public object Instantiate(Type type, params object[] given)
        {
            ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new InvalidOperationException($"{type.Name} has no constructor.");
            object[] args = ctor.GetParameters().Select(p =>
                given.FirstOrDefault(p.ParameterType.IsInstanceOfType) is object arg ? arg
                : p.GetCustomAttribute<Mafi.Core.ProtoDepAttribute>() is Mafi.Core.ProtoDepAttribute dep
                    ? Resolve<Mafi.Core.Prototypes.ProtosDb>().Get(new Mafi.Core.Prototypes.Proto.ID(dep.ProtoId)).Value
                : p.HasDefaultValue && !m_instances.ContainsKey(p.ParameterType) ? p.DefaultValue
                : p.ParameterType.IsValueType || p.ParameterType == typeof(string) ? defaultOf(p.ParameterType)
                : Resolve(p.ParameterType)).ToArray();
            try
            {
                return ctor.Invoke(args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
        }

        private Array allOf(Type elementType)
        {
            object[] items = m_all.Where(elementType.IsInstanceOfType).Distinct().ToArray();
            Array array = Array.CreateInstance(elementType, items.Length);
            Array.Copy(items, array, items.Length);
            return array;
        }

        private static object defaultOf(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;
    }
}
