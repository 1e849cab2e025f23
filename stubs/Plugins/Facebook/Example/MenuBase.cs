/*
 * Stands in for the Facebook SDK's sample helper MenuBase (the base of the sample menus in
 * 005_MiveVel/src/Facebook/Unity/Example): a menu draws its buttons in GetGui and hands each
 * SDK answer to HandleResult. There is no immediate-mode GUI here, so no button is ever pressed.
 */
using UnityEngine;

namespace Facebook.Unity.Example
{
    public abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        protected void OnGUI() => this.GetGui();

        protected bool Button(string label) => false;

        protected void HandleResult(IResult result) => Debug.Log("Facebook result: " + result);
    }
}
