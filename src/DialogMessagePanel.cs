using UnityEngine;

/// <summary>
/// The panel handles one click, then destroys itself; either click clears both handler lists.
/// </summary>
public class DialogMessagePanel : MessagePanel
{
    public delegate void OKButtonClickAction();
    public delegate void CancelButtonClickAction();

    /// <summary>
    /// Static events, so every panel shares the same subscribers.
    /// </summary>
    public static event OKButtonClickAction OnOKButtonClick;
    public static event CancelButtonClickAction OnCancelButtonClick;
    

    public void OnButtonClick()
    {
        OnCancelButtonClick = null;

        if (OnOKButtonClick != null)
        {
            OKButtonClickAction action = OnOKButtonClick;
            // Clearing before the call makes subscribers fire once; they subscribe again for the
            // next dialog, even from inside the call.
            OnOKButtonClick = null;
            action();
        }

        Destroy(gameObject);
    }

    public void OnCancelButtonClicked() {
        OnOKButtonClick = null;

        if (OnCancelButtonClick != null)
        {
            CancelButtonClickAction action = OnCancelButtonClick;
            OnCancelButtonClick = null;
            action();
        }


        Destroy(gameObject);

    }
}
