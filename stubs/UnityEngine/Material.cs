// Stand-in for the engine's material (not the engine's code): its shader, textures and buffers.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        private Dictionary<string, ComputeBuffer> m_buffers = new Dictionary<string, ComputeBuffer>();

        public Shader shader { get; set; }
        public bool enableInstancing { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        /// <summary>
        /// True only for names given a texture through SetTexture, unlike Unity, where the shader's
        /// properties decide.
        /// </summary>
        public bool HasProperty(string name) => m_textures.ContainsKey(name);
        public Texture GetTexture(string name) => m_textures.TryGetValue(name, out Texture texture) ? texture : null;
        public void SetTexture(string name, Texture texture) => m_textures[name] = texture;
        public void SetBuffer(string name, ComputeBuffer buffer) => m_buffers[name] = buffer;
        public ComputeBuffer GetBuffer(string name) => m_buffers.TryGetValue(name, out ComputeBuffer buffer) ? buffer : null;
    }
}
