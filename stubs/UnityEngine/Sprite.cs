// Stand-in for UnityEngine's Sprite: a named blank asset.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}
