using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A one-button message box; OK handlers fire once and the panel destroys itself.
/// </summary>
public class MessagePanel : MonoBehaviour
{
    public delegate void OKButtonClickAction();
    public static event OKButtonClickAction OnOKButtonClick;

    [SerializeField]
    private string message;
    public string Message
    {
        // Reads the child text, so it shows what is on screen rather than the serialized field.
        get { return transform.FindChild("Message").GetComponent<Text>().text; }
        set 
        {
            message = value;
            transform.FindChild("Message").GetComponent<Text>().text = message;
        }
    }

    public void OnButtonClick()
    {
        if (OnOKButtonClick != null)
        {
            OKButtonClickAction action = OnOKButtonClick;
            // Handlers are cleared before firing, so each subscription runs for one click only and
            // a handler can subscribe again for the next panel.
            OnOKButtonClick = null;
            action();
        }
        Destroy(gameObject);
    }


    /// <summary>
    /// Keeps the child text in step with the inspector field in the editor.
    /// </summary>
    public void OnValidate()
    {
        Message = message;
    }
}
