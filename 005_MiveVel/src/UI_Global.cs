/*
 * Global UI service that turns message commands into on-screen boxes. Each nested command class
 * carries the text and optional callbacks. Handle_Regist keeps this object alive across scene
 * loads and registers one handler per command type. Each handler instantiates its prefab from
 * Resources, stores the instance in the command's MsgBox field and chooses a Setting overload
 * according to which callbacks are null.
 */
using System;
using UnityEngine;
using OwlLibForUnity.EventUtil;

public class UI_Global : UI_Component_Base
{
    public UI_Global()
    {

    }

    /// <summary>
    /// Parses the first six characters as hex pairs in red, green, blue order with alpha fixed at
    /// 255; "FF8000" gives (255, 128, 0, 255). The code must not start with '#': fewer than six
    /// characters makes Substring throw, and non-hex digits make Convert.ToByte throw.
    /// </summary>
    public struct Text_Color
    {
        public Color32 color;
        public string inner;

        public Text_Color(string _inner, string color_code)
        {
            this.color = new Color32(Convert.ToByte(color_code.Substring(0, 2), 16),
            Convert.ToByte(color_code.Substring(2, 2), 16),
            Convert.ToByte(color_code.Substring(4, 2), 16),
            255);
            this.inner = _inner;
        }
    }

    /// <summary>
    /// The constructor used decides which Setting overload the handler calls: no callbacks, yes
    /// only, or yes and no.
    /// </summary>
    public class UI_MessageBox : EventCommandObject<UI_MessageBox>
    {
        public string title;
        public string inner;
        public Action action_y;
        public Action action_n;
        /// <summary>
        /// Filled by the handler with the instantiated box.
        /// </summary>
        public Custom_MessageBox MsgBox;

        public UI_MessageBox(string _title, string _inner)
        {
            this.title = _title;
            this.inner = _inner;
        }

        public UI_MessageBox(string _title, string _inner, Action _action_y)
        {
            this.title = _title;
            this.inner = _inner;
            this.action_y = _action_y;
        }

        public UI_MessageBox(string _title, string _inner, Action _action_y, Action _action_n)
        {
            this.title = _title;
            this.inner = _inner;
            this.action_y = _action_y;
            this.action_n = _action_n;
        }
    }

    public class UI_MessageBox_NoTitle : EventCommandObject<UI_MessageBox_NoTitle>
    {
        /// <summary>
        /// No constructor sets title, and the handler never reads it.
        /// </summary>
        public string title;
        public string inner;
        public Action action_y;
        public Action action_n;
        public Custom_MessageBox MsgBox;

        public UI_MessageBox_NoTitle(string _inner)
        {
            this.inner = _inner;
        }

        public UI_MessageBox_NoTitle(string _inner, Action _action_y)
        {
            this.inner = _inner;
            this.action_y = _action_y;
        }

        public UI_MessageBox_NoTitle(string _inner, Action _action_y, Action _action_n)
        {
            this.inner = _inner;
            this.action_y = _action_y;
            this.action_n = _action_n;
        }
    }

    /// <summary>
    /// Toast text only; there are no callbacks.
    /// </summary>
    public class UI_MessageBox_Toast : EventCommandObject<UI_MessageBox_Toast>
    {
        public string inner;
        public Custom_ToastMessage MsgBox;

        public UI_MessageBox_Toast(string _inner)
        {
            this.inner = _inner;
        }
    }

    /// <summary>
    /// Every field is passed unchanged to Custom_MessageBox_X.Setting.
    /// </summary>
    public class UI_MessageBox_X : EventCommandObject<UI_MessageBox_X>
    {
        public string title;
        public string inner;
        public string yes;
        public string no;
        public bool close;
        public Action action_y;
        public Action action_n;
        public Custom_MessageBox_X MsgBox;

        public UI_MessageBox_X(string _title, string _inner, string _yes, string _no, bool _close, Action _y, Action _n)
        {
            this.title = _title;
            this.inner = _inner;
            this.yes = _yes;
            this.no = _no;
            this.close = _close;
            this.action_y = _y;
            this.action_n = _n;
        }
    }

    public override void Handle_Regist(EventCommunicator communicator)
    {
        // Surviving scene loads keeps these handlers registered for every scene.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

        communicator.Regist<UI_MessageBox>(Handle);
        communicator.Regist<UI_MessageBox_NoTitle>(Handle);
        communicator.Regist<UI_MessageBox_Toast>(Handle);
        communicator.Regist<UI_MessageBox_X>(Handle);
    }

    public override void Handle_Dispose(EventCommunicator communicator)
    {
        communicator.UnRegist<UI_MessageBox>(Handle);
        communicator.UnRegist<UI_MessageBox_NoTitle>(Handle);
        communicator.UnRegist<UI_MessageBox_Toast>(Handle);
        communicator.UnRegist<UI_MessageBox_X>(Handle);
    }

    private void Handle(UI_MessageBox command)
    {
        command.MsgBox = Const.Prefabs.Message.InstantiateFromResources<Custom_MessageBox>();
        
        // Only a null action_y selects the plain overload, so an action_n assigned through the
        // public field without action_y is ignored.
        if (command.action_y == null)
        {
            command.MsgBox.Setting(command.title, command.inner);
        }
        else if (command.action_n == null)
        {
            command.MsgBox.Setting(command.title, command.inner, command.action_y);
        }
        else
        {
            command.MsgBox.Setting(command.title, command.inner, command.action_y, command.action_n);
        }
    }

    private void Handle(UI_MessageBox_NoTitle command)
    {
        command.MsgBox = Const.Prefabs.Message.InstantiateFromResources<Custom_MessageBox>();
        if (command.action_y == null)
        {
            command.MsgBox.Setting(command.inner);
        }
        else if (command.action_n == null)
        {
            command.MsgBox.Setting(command.inner, command.action_y);
        }
        else
        {
            command.MsgBox.Setting(command.inner, command.action_y, command.action_n);
        }
    }
    /// <summary>
    /// Uses the Toast prefab and always calls the single-text Setting.
    /// </summary>
    private void Handle(UI_MessageBox_Toast command)
    {
        command.MsgBox = Const.Prefabs.Toast.InstantiateFromResources<Custom_ToastMessage>();
        command.MsgBox.Setting(command.inner);
    }

    private void Handle(UI_MessageBox_X command)
    {
        // Uses its own Canvas_Message_X prefab, which is distinct from the Message prefab used by
        // the other box commands.
        command.MsgBox = Const.Prefabs.Canvas_Message_X.InstantiateFromResources<Custom_MessageBox_X>();
        command.MsgBox.Setting(command.title, command.inner, command.yes, command.no, command.close, command.action_y, command.action_n);
    }




    /// <summary>
    /// Empty because this service has no window of its own to close.
    /// </summary>
    public override void OnClick_Close()
    {

    }


}
