/*
 * Runs the start-up steps in order: initialize ads, log into identity services, load the saved
 * game, then open the scene named by SplashController. Each handler unsubscribes itself when its
 * step answers, so a retry can subscribe again without stacking handlers. A failed step shows a
 * panel whose button restarts that step. Failed ads retry initialization, a failed login offers
 * guest play or another login, and a failed load retries the load or the login.
 */
using UnityEngine;
using UnityEngine.UI;

using FenbeTec;
using UnityEngine.SceneManagement;

public class PlayerGamesConnection : MonoBehaviour
{
    public MessagePanel messagePanelPrefab;
    public DialogMessagePanel dialogMessagePanelPrefab;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Subscribed before Initialize so that an answer raised during the call still reaches the
        // handler.
        AdsManager.Instance.OnInitialize += OnAdsInitialized;
        AdsManager.Instance.Initialize();
    }

    void OnAdsInitialized(bool initialized)
    {
        // Removed first, so the retry path that subscribes again does not stack handlers.
        AdsManager.Instance.OnInitialize -= OnAdsInitialized;
        if (initialized)
        {
            IdentityServicesManager.Instance.OnLogIn += OnLoggedIn;
            IdentityServicesManager.Instance.LogIn();
        }
        else
        {
            ShowMessagePanel("Unable to download ads data.", OnMessagePanelAdsOk);
        }
    }

    void OnLoggedIn(RequestResult result)
    {
        Debug.Log("OnLoggedIn");
        IdentityServicesManager.Instance.OnLogIn -= OnLoggedIn;
        if (result == RequestResult.Success)
        {
            Debug.Log("PlayerGamesConnection: OnLoggedIn Success");
            PlayerDataManager.Instance.LoadPlayerData(OnGameLoaded);
        }
        else
        {
            Debug.Log("OnLoggedIn fail");
            ShowFailConnectionDialogPanel("Unable to connect to Game Services.");
        }
    }

    void LoadWithDelay()
    {
        PlayerDataManager.Instance.LoadPlayerData(OnGameLoaded);
    }

    void OnGameLoaded(int resultCode)
    {
        Debug.Log("PlayeGamesConnection OnGameLoaded");
        if (resultCode == PlayerDataManager.ResultCodeOk)
        {
            Debug.Log("PlayerGamesConnection OnGameLoaded success");
            // A found save sets both first-run keys, while the empty branch deletes them.
            PlayerPrefs.SetInt("FirstLoad", 1);
			PlayerPrefs.SetString("FIRST_RUN", "no");
            LoadNextScene();
        }
        else if (resultCode == PlayerDataManager.ResultCodeEmpty)
        {
            Debug.Log("PlayerGamesConnection OnGameLoaded empty");
            PlayerPrefs.DeleteKey("FirstLoad");
			PlayerPrefs.DeleteKey("FIRST_RUN");
            LoadNextScene();
        }
        else if (resultCode == PlayerDataManager.ResultCodeError)
        {
            Debug.Log("PlayerGamesConnection OnGameLoaded fail");
            // A failed load shows a panel whose OK button leads to OnMessagePanelConnectionOk to
            // try again.
            ShowMessagePanel("Unable to load saved game.", OnMessagePanelConnectionOk);
        }
    }

    void LoadNextScene()
    {
        Debug.Log("LoadNextScene");
        // The scene name comes from a SplashController that must be present in the current scene.
        string scene = FindObjectOfType<SplashController>().scene;
        SceneManager.LoadScene(scene);
    }

    private void ShowMessagePanel(string message, MessagePanel.OKButtonClickAction action)
    {
        Debug.Log("ShowMessagePanel");
        // Requires a GameObject named Canvas. SetParent with false keeps the panel's local layout,
        // and the scale is reset to 1.
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        MessagePanel messagePanel = Instantiate(messagePanelPrefab);
        messagePanel.transform.SetParent(canvas.transform, false);
        messagePanel.transform.localScale = new Vector3(1, 1, 1);
        messagePanel.Message = message;
        // MessagePanel clears its static event before calling it, so this handler runs for only
        // one OK click.
        MessagePanel.OnOKButtonClick += action;
    }

    void ShowFailConnectionDialogPanel(string message)
    {
        Debug.Log("ShowFailConnectionDialogPanel");
        Canvas canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        DialogMessagePanel messagePanel = Instantiate(dialogMessagePanelPrefab);
        messagePanel.transform.SetParent(canvas.transform, false);
        messagePanel.transform.localScale = new Vector3(1, 1, 1);
        messagePanel.Message = message;
        // The connect button is relabelled Play Local and the cancel button Retry, matching
        // SwitchToLocalAction and RetryConnectionAction below.
        messagePanel.transform.Find("ConnectButton/Text").GetComponent<Text>().text = "Play Local";
        messagePanel.transform.Find("CancelButton/Text").GetComponent<Text>().text = "Retry";
        //Eliminates handler duplicity
        DialogMessagePanel.OnOKButtonClick -= SwitchToLocalAction;
        DialogMessagePanel.OnCancelButtonClick -= RetryConnectionAction;
        DialogMessagePanel.OnOKButtonClick += SwitchToLocalAction;
        DialogMessagePanel.OnCancelButtonClick += RetryConnectionAction;
    }

    void SwitchToLocalAction()
    {
        Debug.Log("SwitchToLocalAction");
        // Both dialog handlers are removed whichever button fired, so neither stays attached for a
        // later dialog.
        DialogMessagePanel.OnOKButtonClick -= SwitchToLocalAction;
        DialogMessagePanel.OnCancelButtonClick -= RetryConnectionAction;
        // The login handler is removed before PickGuestServices and added back afterwards, so it
        // is attached to whatever Instance returns after the switch.
        IdentityServicesManager.Instance.OnLogIn -= OnLoggedIn;
        IdentityServicesManagerSwitcher.Instance.PickGuestServices();
        IdentityServicesManager.Instance.OnLogIn += OnLoggedIn;
        IdentityServicesManager.Instance.LogIn();
    }

    void RetryConnectionAction()
    {
        Debug.Log("RetryConnectionAction");
        DialogMessagePanel.OnOKButtonClick -= SwitchToLocalAction;
        DialogMessagePanel.OnCancelButtonClick -= RetryConnectionAction;
        IdentityServicesManager.Instance.OnLogIn += OnLoggedIn;
        IdentityServicesManager.Instance.LogIn();
    }

    void OnMessagePanelConnectionOk()
    {
        Debug.Log("OnMessagePanelConnectionOk");
        MessagePanel.OnOKButtonClick -= OnMessagePanelConnectionOk;
        MessagePanel.OnOKButtonClick -= OnMessagePanelAdsOk;
        // If the login still holds, only the load is retried; otherwise the whole login runs
        // again.
        if (IdentityServicesManager.Instance.IsLoggedIn)
        {
            PlayerDataManager.Instance.LoadPlayerData(OnGameLoaded);
        }
        else
        {
            IdentityServicesManager.Instance.OnLogIn += OnLoggedIn;
            IdentityServicesManager.Instance.LogIn();
        }
    }

    void OnMessagePanelAdsOk()
    {
        Debug.Log("OnMessagePanelAdsOk");
        MessagePanel.OnOKButtonClick -= OnMessagePanelConnectionOk;
        MessagePanel.OnOKButtonClick -= OnMessagePanelAdsOk;
        // Retries ads initialization with the same handler, which removes itself again when it
        // answers.
        AdsManager.Instance.OnInitialize += OnAdsInitialized;
        AdsManager.Instance.Initialize();
    }
}
