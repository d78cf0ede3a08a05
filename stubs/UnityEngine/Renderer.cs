// Stand-in for UnityEngine's Renderer and MeshRenderer (an enabled flag, nothing drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }
}
