/*
 * Lighter popup base with no backdrop image. Start shows the loading indicator, builds a
 * transparent full-stretch "block" just behind Panel_root, collapses the panel to zero width, adds
 * itself to the DataBox popup stack and wires the close button. Show_Window scales the panel in
 * and hides the loading indicator, and OnClose scales it out before OnDestroyMe.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public abstract class UI_Component_SubPopUp : UI_Component_Base
{
    [SerializeField] public RectTransform Panel_root;

    public Button Close_Button;
    public override void Start()
    {
        Debug.Log("UI_Component_SubPopUp : Start");

        LoadSceneManager.Instance.Loading_On();

        var block = new GameObject("block", typeof(RectTransform)).GetComponent<RectTransform>();
        block.SetParent(Panel_root.parent, false);
        block.localScale = Vector3.one;
        block.anchorMin = Vector2.zero;
        block.anchorMax = Vector2.one;
        block.offsetMin = Vector2.zero;
        block.offsetMax = Vector2.zero;
        // Taking the panel's sibling index moves the panel one place later, so the block is drawn
        // beneath the panel while covering the whole parent; its clear Image still catches pointer
        // input by default.
        block.SetSiblingIndex(Panel_root.GetSiblingIndex());
        block.gameObject.AddComponent<Image>().color = Color.clear;

        Panel_root.localScale = new Vector2(0, 1);
        DataBox.PopUp_Add(false, OnClose);

        if (Close_Button != null)
        {
            Close_Button.onClick.AddListener(OnClick_Close);
        }
        base.Start();
    }

    public void Show_Window()
    {
        Panel_root.DOScaleX(1, Const.Default_Animation_Time);
        LoadSceneManager.Instance.Loading_Off();
    }

    public override void OnClick_Close()
    {
        DataBox.PopUp_Close(false);
    }

    public void OnClose()
    {
        SoundManager.instance.Effect_Play(SoundManager.SE_.Click.GetDescription());
        Panel_root.DOScaleX(0, Const.Default_Animation_Time).OnComplete(() => { OnDestroyMe(); });
    }
}
