using UnityEngine;

/// <summary>
/// Opener of a message box; gets the box type, the button result and the box object on close.
/// </summary>
public interface iMessageBox
{
    void OnResult(eMessageBoxType messageBoxType, eMessageBoxResult result, GameObject go);
}
