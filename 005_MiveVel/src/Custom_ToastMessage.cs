/*
 * Shows a short message: 0.75 s after Start it fires the Animator's "close" trigger, and
 * OnEnd_Close destroys the object when it is called.
 */
using UnityEngine;

public class Custom_ToastMessage : MonoBehaviour
{
    public UnityEngine.UI.Text Text;

    private void Start()
    {
        Invoke("Close", 0.75f);
    }

    void Close()
    {
        GetComponent<Animator>().SetTrigger("close");
    }

    public void Setting(string inner)
    {
        Text.text = inner;
    }

    public void OnEnd_Close()
    {
        Destroy(this.gameObject);
    }
}
