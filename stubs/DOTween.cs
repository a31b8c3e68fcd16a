// Stand-in for the DOTween asset's DOTweenAnimation: nothing moves; it keeps which of its calls
// ran last, for the host's "show".
namespace DG.Tweening
{
    public class DOTweenAnimation : UnityEngine.MonoBehaviour
    {
        public string LastPlayed = "";

        public void DOPlayForward()
        {
            LastPlayed = "forward";
        }

        public void DOPlayBackwards()
        {
            LastPlayed = "backwards";
        }

        public void DORestart()
        {
            LastPlayed = "restart";
        }
    }
}
