// Stand-in for the engine (not the engine's code): where a game object is, and its children.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> m_children = new List<Transform>();

        public Transform parent { get; private set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>The descendant at a path of names separated by '/', or null.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string name in path.Split('/'))
            {
                current = current.m_children.FirstOrDefault(c => c.gameObject.name == name);
                if (current == null)
                    return null;
            }
            return current;
        }
    }
}
