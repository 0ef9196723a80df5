// Stand-in for the game's models (not the game's code): the game object made from a proto's prefab.
using Mafi.Core.Entities.Static.Layout;
using UnityEngine;

namespace Mafi.Unity
{
    public class ProtoModelFactory
    {
        public GameObject CreateModelFor(LayoutEntityProto proto) => new GameObject(proto.Graphics?.PrefabPath ?? proto.Id.Value);

        public GameObject CreateModelFor<T>(T proto) where T : LayoutEntityProto => CreateModelFor((LayoutEntityProto)proto);
    }
}
