// Stand-in for the engine's base object (not the engine's code): a name; copies and destroys.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        public bool IsDestroyed { get; private set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            var copy = (T)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                obj.IsDestroyed = true;
        }

        public override string ToString() => name;
    }
}
