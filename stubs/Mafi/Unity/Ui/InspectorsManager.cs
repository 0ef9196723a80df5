// Stand-in for the game's UI (not the game's code): holds which inspector type opens for which entity
// type. At construction it takes the inspectors found in the assemblies of the mods it is handed.
using System;
using System.Linq;
using Mafi.Collections;
using Mafi.Core.Entities;
using Mafi.Core.Mods;
using Mafi.Unity.Audio;
using Mafi.Unity.InputControl;
using Mafi.Unity.Ui.Library.Inspectors;
using Mafi.Unity.UiStatic.Cursors;
using Mafi.Unity.UiToolkit.Component;

namespace Mafi.Unity.Ui
{
    public class InspectorsManager
    {
        private readonly Dict<Type, Type> m_inspectorsImplTypes = new Dict<Type, Type>();
        private readonly DependencyResolver m_resolver;

        /// <summary>The mods whose inspectors it took, by name.</summary>
        public readonly string[] ModsScanned;

        public InspectorsManager(AllImplementationsOf<IMod> allMods, AudioDb audioDb, CursorPickingManager cursorPickingManager,
            DependencyResolver resolver, CursorManager cursorManager, IUnityInputMgr inputMgr)
        {
            m_resolver = resolver;
            ModsScanned = allMods.Implementations.Select(m => m.Name).ToArray();
            Log.Info($"InspectorsManager: inspectors taken from {string.Join(", ", ModsScanned)}.");
            foreach (Type type in allMods.Implementations.Select(m => m.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes()))
            {
                Type entityType = type.IsAbstract ? null : inspectedType(type);
                if (entityType != null)
                    m_inspectorsImplTypes[entityType] = type;
            }
        }

        private UiComponent m_open;

        /// <summary>Opens the inspector for the entity, shown as the game's open UI; false if none is held for its type.</summary>
        public bool TryActivateFor(IEntity entity)
        {
            UiComponent inspector = OpenInspectorFor(entity);
            if (inspector != null)
                m_resolver.Resolve<UiRoot>().Show(inspector);
            return inspector != null;
        }

        /// <summary>The inspector held for the entity's type (or its nearest base type), opened on it (the one open
        /// before is closed); null if none.</summary>
        public UiComponent OpenInspectorFor(IEntity entity)
        {
            if (m_open != null)
                m_open.GetType().GetMethod("Deactivate").Invoke(m_open, null);
            m_open = null;
            for (Type type = entity.GetType(); type != null; type = type.BaseType)
            {
                if (!m_inspectorsImplTypes.TryGetValue(type, out Type inspectorType))
                    continue;
                var inspector = (UiComponent)m_resolver.Resolve(inspectorType);
                inspectorType.GetMethod(nameof(BaseInspector<IEntity>.Activate)).Invoke(inspector, new object[] { entity });
                m_open = inspector;
                return inspector;
            }
            return null;
        }

        private static Type inspectedType(Type type)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(BaseInspector<>))
                    return t.GetGenericArguments()[0];
            return null;
        }
    }
}
