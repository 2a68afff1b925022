/*
 * On start it requests a web page. On failure it spawns a NoConnectionPanel and pauses time; on
 * success it hides that panel and resumes. The same component runs on the spawned panel, whose
 * Retry button repeats the check.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class CheckInternet : MonoBehaviour
{
    private GameObject connTextClone;


    void Start()
    {
        StartCoroutine(CheckConnectionToMasterServer());
    }

    /// <summary>
    /// The request is yielded until it finishes. Any non-null error counts as offline.
    /// </summary>
    IEnumerator CheckConnectionToMasterServer(int wait = 0)
    {
        bool isConnected = false;
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            isConnected = false;
        }
        else
        {

            isConnected = true;
        }
        ContinueWithConnection(isConnected);
    }

    void ContinueWithConnection(bool connected)
    {

        if (!connected) //if Connection fails
        {
            // The name check stops the spawned panel, which carries this same component, from
            // spawning another copy of itself.
            if (connTextClone == null && this.name != "NoConnectionPanel(Clone)") // and the error message is not already displayed
            {
                connTextClone = Instantiate(Resources.Load("NoConnectionPanel")) as GameObject;
                connTextClone.GetComponent<RectTransform>().SetParent(this.transform.parent, false);
                connTextClone.GetComponent<RectTransform>().sizeDelta = GetComponentInParent<RectTransform>().sizeDelta;
                connTextClone.transform.localScale = new Vector3(2, 2, 1);
                connTextClone.transform.localPosition = new Vector3(0, 0, 0);

            }
            Time.timeScale = 0;
            UnityEngine.MonoBehaviour.print(Time.timeScale);

        }
        else // if connection is OK
        {
            if (this.name == "NoConnectionPanel(Clone)")
            {
                this.gameObject.SetActive(false);
            }
            Destroy(connTextClone); // remove error message
            Time.timeScale = 1;
        }
    }

    public void Retry()
    {
        // Time resumes while the check runs, and a failed result pauses it again.
        Time.timeScale = 1;
        StartCoroutine(CheckConnectionToMasterServer());
    }
}
