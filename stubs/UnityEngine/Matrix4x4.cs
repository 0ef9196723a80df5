// Stand-in for the engine's transform matrix (not the engine's code): what it was built from.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public Vector3 Position;
        public Quaternion Rotation;
        public Vector3 Scale;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
            => new Matrix4x4 { Position = position, Rotation = rotation, Scale = scale };
    }
}
