// Stand-in for SpicyPixel.Threading's ConcurrentBehaviour: a plain MonoBehaviour; the subclass's work runs at once on the game loop.
namespace SpicyPixel.Threading
{
    public class ConcurrentBehaviour : UnityEngine.MonoBehaviour { }
}
