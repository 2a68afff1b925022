/*
 * Start waits a very short moment and ends, and Update does nothing each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class NullFightersAtStart : MonoBehaviour
{
    public Image p1;
    public Image p2;
    public Sprite Questionmark;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.001f);

    }
    void Update()
    {
    }
}
