/*
 * Starts loading the TrainingRoom scene asynchronously, and each frame shows its progress in a
 * slider and as a percentage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class LoadTrainingRoom : MonoBehaviour {

    public Slider progress;
    public Text t;

    AsyncOperation async;

    IEnumerator Start()
    {

        async = SceneManager.LoadSceneAsync("TrainingRoom");
        yield return async;
        print("Loading complete");
    }

    // Update is called once per frame
    void Update()
    {
        progress.value = async.progress;
        // For example, a progress of 0.45 is shown as 45.00.
        t.text = (async.progress * 100).ToString("F2");
    }
}
