// Stand-in for the Standard Assets image effect UnityStandardAssets.ImageEffects.SepiaTone: a
// camera component the client only switches on and off (enabled); nothing is rendered.
namespace UnityStandardAssets.ImageEffects
{
    public class SepiaTone : UnityEngine.MonoBehaviour
    {
    }
}
