// Stand-in for the engine's immediate drawing (not the engine's code): nothing is drawn; it keeps
// the draw calls it was asked for, so the host can print them.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class Graphics
    {
        public sealed class DrawCall
        {
            public Mesh Mesh;
            public Material Material;
            public int Count;
            public Matrix4x4[] Matrices;
        }

        /// <summary>The draw calls asked for since the host last cleared them.</summary>
        public static readonly List<DrawCall> DrawCalls = new List<DrawCall>();

        public static void DrawMeshInstanced(Mesh mesh, int submeshIndex, Material material, Matrix4x4[] matrices, int count,
            MaterialPropertyBlock properties, ShadowCastingMode castShadows, bool receiveShadows)
            => DrawCalls.Add(new DrawCall { Mesh = mesh, Material = material, Count = count, Matrices = (Matrix4x4[])matrices.Clone() });

        public static void DrawMeshInstancedProcedural(Mesh mesh, int submeshIndex, Material material, Bounds bounds, int count,
            MaterialPropertyBlock properties, ShadowCastingMode castShadows, bool receiveShadows)
            => DrawCalls.Add(new DrawCall { Mesh = mesh, Material = material, Count = count });
    }
}
