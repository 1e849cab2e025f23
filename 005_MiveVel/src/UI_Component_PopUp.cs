/*
 * Base for popups that open with a horizontal scale-in and a fading black backdrop. Start shows
 * the loading indicator (except in the logo scene), collapses the panel to zero width and clears
 * the backdrop. It then adds the popup to the DataBox stack (except the Login and CreateAccount
 * canvases in Scene_Update) and wires the close button. Show_Window reverses this and hides the
 * loading indicator. Closing goes through DataBox, and OnClose scales the panel back to zero and
 * then calls OnDestroyMe and OnEnd_CloseAnimation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public abstract class UI_Component_PopUp : UI_Component_Base
{
    public Image Block_Black;
    public RectTransform Panel_root;

    public Button Close_Button;

    public override void Start()
    {
        Debug.Log("UI_Component_PopUp : Start");

        Scene currentScene = SceneManager.GetActiveScene();
        if(!currentScene.name.Equals(LoadSceneManager.Scene.Scene_Logo.GetDescription()))
        {
            LoadSceneManager.Instance.Loading_On();
        }

        if(Block_Black != null)
        {
            Block_Black.color = new Color(0, 0, 0, 0);
        }
        if (Panel_root != null)
        {
            // X scale 0 hides the panel until Show_Window tweens it to 1.
            Panel_root.transform.localScale = new Vector2(0, 1);
        }

        Scene nowScene = SceneManager.GetActiveScene();

        switch (nowScene.name)
        {
            case "Scene_Update":
                // These two canvases are never put on the popup stack, so DataBox.PopUp_Close does
                // not reach their OnClose.
                if (!gameObject.name.Equals("Canvas_Login")
                    && !gameObject.name.Equals("Canvas_CreateAccount"))
                {
                    DataBox.PopUp_Add(false, OnClose);
                }
                break;

            default:
                DataBox.PopUp_Add(false, OnClose);
                break;

        }

        if(Close_Button != null)
        {
            Close_Button.onClick.AddListener(OnClick_Close);
        }
        base.Start();
    }

    public void Show_Window()
    {
        if (Panel_root != null)
        {
            Panel_root.DOScaleX(1, Const.Default_Animation_Time);
        }
        if (Block_Black != null)
        {
            Block_Black.DOBlendableColor(new Color(0, 0, 0, Const.Default_Animation_Time), Const.Default_Animation_Time);
        }

        LoadSceneManager.Instance.Loading_Off();
    }

    public override void OnClick_Close()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click);
        Debug.Log("OnClick_Close " + gameObject.name);
        // Closing is skipped when the popup stack is empty.
        if (DataBox.PopUp_Count() != 0)
        {
            DataBox.PopUp_Close(false);
        }   
    }

    public void OnClose()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        if (Block_Black != null) { Block_Black.DOBlendableColor(new Color(0, 0, 0, 0), Const.Default_Animation_Time); }
        // Panel_root is used here without the null check applied in Start and Show_Window.
        Panel_root.DOScaleX(0, Const.Default_Animation_Time)
        .OnComplete(() =>        {
            OnDestroyMe();
            OnEnd_CloseAnimation();
        });
    }

    /// <summary>
    /// Subclasses override this to act after the closing tween has ended and OnDestroyMe has been
    /// called.
    /// </summary>
    public virtual void OnEnd_CloseAnimation() { }
}
