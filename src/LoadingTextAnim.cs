/*
 * Shows each string in messages on this object's Text in turn, one every delay seconds, looping
 * forever. With an empty list the coroutine stops and the text is left unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class LoadingTextAnim : MonoBehaviour {
    public float delay;
    public List<string> messages;
    Text t;

    void Start()
    {
        t = GetComponent<Text>();
        StartCoroutine(loopText());
    }

    IEnumerator loopText()
    {
        if (messages.Count < 1)
            yield break;

        int i = 0;
        while (true)
        {
            // Wrapping back to the start takes a wait of its own, so the last message stays shown
            // for two delays.
            if(i >= messages.Count)
            {
                i = 0;
            }
            else
            {
                t.text = messages[i];
                i += 1;
            }
            yield return new WaitForSeconds(delay);
        }
    }
}
