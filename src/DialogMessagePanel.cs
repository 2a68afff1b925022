using UnityEngine;

/// <summary>
/// The panel handles one click, then destroys itself; each handler list is cleared after it runs.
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
        

        if (OnOKButtonClick != null)
        {
            OnOKButtonClick();
            // Clearing after the call makes subscribers fire once, and they must subscribe again
            // for the next dialog.
            OnOKButtonClick = null;
        }

        Destroy(gameObject);
    }

    public void OnCancelButtonClicked() {
        

        if (OnCancelButtonClick != null)
        {
            OnCancelButtonClick();
            OnCancelButtonClick = null;
        }


        Destroy(gameObject);

    }
}
