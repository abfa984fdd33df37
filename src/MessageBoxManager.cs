using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Host of the modal boxes under "UI Root/MessageBox". A box opened from another box goes on top
/// of it; closing gives the result to the opener's OnResult and makes the box below current again.
/// </summary>
public class MessageBoxManager : SingletonMono_Destroyable<MessageBoxManager>
{
    class Box
    {
        public iMessageBox caller;
        public eMessageBoxType type;
        public GameObject go;
    }

    private List<Box> boxList = new List<Box>();

    /// <summary>
    /// The content is the prefab and class named like the type; its own Show gets the arguments.
    /// </summary>
    public void Show(iMessageBox caller, eMessageBoxType type, params object[] args)
    {
        GameObject go = Util.CreateGameObject(eGamePrefabType.UI, type.ToString());
        go.transform.SetParent(GameObject.Find("UI Root/MessageBox").transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        boxList.Add(new Box { caller = caller, type = type, go = go });
        SetInputLayer();
        SingletonMono_Destroyable<UIManager>.Instance.SetCurrentActivePopupType(eActivePopupType.MessageBox);

        Component content = go.GetComponent(System.Type.GetType(type.ToString()));
        content.GetType().InvokeMember("Show", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.OptionalParamBinding
                                       | BindingFlags.DoNotWrapExceptions, null, content, args);
    }

    /// <summary>
    /// With no argument (back key) the box counts as closed, not confirmed.
    /// </summary>
    public void CloseMessageBox(eMessageBoxResult result = eMessageBoxResult.Close)
    {
        if (boxList.Count == 0)
            return;

        // Taken off first, so the opener's OnResult sees the box below as current and may open
        // another one.
        Box box = boxList[boxList.Count - 1];
        boxList.RemoveAt(boxList.Count - 1);
        SetInputLayer();
        SingletonMono_Destroyable<UIManager>.Instance.SetCurrentActivePopupType(eActivePopupType.None);

        // Boxes pause the game when shown; the last one closing resumes it unless the character
        // inventory keeps it paused.
        if (boxList.Count == 0 && !SingletonMono_Destroyable<CharacterInventoryUI>.Instance.IsShow())
            SingletonMono_Destroyable<GameManager>.Instance.SetPause(false);

        box.caller.OnResult(box.type, result, box.go);
        // Hidden now, destroyed later: boxes Invoke their next step (0.5 s) after closing.
        box.go.SetActive(false);
        Destroy(box.go, 1f);
    }

    /// <summary>
    /// While a box is open only the message box layer receives input.
    /// </summary>
    void SetInputLayer()
    {
        eLayerType layer = IsActiveMessageBox() ? eLayerType.MessageBox : eLayerType.UI;
        SingletonMono_Destroyable<UIManager>.Instance.SetUICameraEventMask(layer);
        Util.SetLayer(GameObject.Find(layer == eLayerType.MessageBox ? "UI Root/MessageBox" : "UI Root").transform, layer);
    }

    public bool IsActiveMessageBox()
    {
        return boxList.Count > 0;
    }

    public eMessageBoxType GetCurrentMessageBoxType()
    {
        if (boxList.Count == 0)
            return eMessageBoxType.None;

        return boxList[boxList.Count - 1].type;
    }

    public void OnClick_Confirm()
    {
        CloseMessageBox(eMessageBoxResult.Confirm);
    }

    public void OnClick_Close()
    {
        CloseMessageBox(eMessageBoxResult.Close);
    }
}
