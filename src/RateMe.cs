/*
 * Rating dialog. Clicking a star fills that many star images with a staggered animation and
 * enables the Ok button. Rate records that the prompt was answered, and opens the store page for
 * four or five stars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RateMe : MonoBehaviour {

    public bool AmazonBuild;
    public List<Image> Stars;
    public Sprite Empty;
    public Sprite Full;
    private int clickedStars;

	// Use this for initialization
	void Start () {
        transform.FindChild("Ok").GetComponent<Button>().interactable = false;
	}

    public void star_clicked(int n)
    {
        // Stopping any running fill first makes a new click restart the animation from the first
        // star.
        StopAllCoroutines();
        StartCoroutine(manage_stars(n));
        transform.FindChild("Ok").GetComponent<Button>().interactable = true;
    }

    IEnumerator manage_stars(int n)
    {
        clickedStars = n;
        int i = 0;
        while (i < Stars.Count)
        {
            if (i < n)
            {
                Stars[i].sprite = Full;
                Stars[i].GetComponent<Animator>().SetTrigger("pick");
                // Each filled star waits 0.15 s before the next, so three stars take about 0.45 s.
                // Empty stars change at once.
                yield return new WaitForSeconds(.15f);
            }
            else
            {
                Stars[i].sprite = Empty;
            }
            i++;
        }
    }

    public void Rate()
    {
        PlayerPrefs.SetInt("RATE_ME", 1);

        if (clickedStars == 5 || clickedStars == 4)
        {
            // AmazonBuild chooses which store page opens.
            if (!AmazonBuild)
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.mitato.superherofighter3");
            else
                Application.OpenURL("http://www.amazon.com/gp/mas/dl/android?p=com.mitato.superherofighter3");
        }
    }
}
