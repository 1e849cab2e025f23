/*
 * Supplies a MonoBehaviour for sign-in callbacks. While playing, the first read of Instance builds a
 * new GameObject that survives scene loads and attaches this component to it. Outside play mode it
 * constructs the component directly.
 */
namespace Google.Impl
{
    using UnityEngine;

    /// <summary>Helper object to async process task callback.</summary>
    public class SignInHelperObject : MonoBehaviour
    {
        private static SignInHelperObject instance;

        internal static SignInHelperObject Instance
        {
            get
            {
                if (instance != null)
                {
                    return instance;
                }

                if (Application.isPlaying)
                {
                    GameObject go = new GameObject("GoogleSignInHelperObject");
                    // Keeps the helper alive across scene changes, so callbacks attached to it
                    // outlive the current scene.
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<SignInHelperObject>();
                }
                else
                {
                    instance = new SignInHelperObject();
                }

                return instance;
            }
        }
    }
}
