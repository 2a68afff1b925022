/*
 * Shows a character's big portrait on this object's Image. LoadImage stores the texture as
 * profilePictureBig in the UFE config, wraps it in a centred sprite and enables the Image. Start
 * reads the saved portrait from disk unless a CardHero(Clone) object exists. DownloadOnDemand
 * loads a saved PNG through a file URL, or starts a download if none is saved.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;

public class RequestImage : Singleton<RequestImage>
{
    public int charIndex;

    Sprite sprite = null;

    void Start()
    {
        if (!GameObject.Find("CardHero(Clone)"))
        {
            Texture2D _portrait = Singleton<DownloadImage>.Instance.LoadBigPortraitFromDisk(charIndex);
            _portrait.name = charIndex.ToString();
            LoadImage(_portrait);
        }
    }

    public void LoadImage(Texture2D portrait)
    {
        UFE.config.characters[charIndex].profilePictureBig = portrait;

        sprite = Sprite.Create(portrait, new Rect(0f, 0f, portrait.width, portrait.height), new Vector2(.5f, 0.5f));

        gameObject.GetComponent<Image>().sprite = sprite;
        gameObject.GetComponent<Image>().enabled = true;

        //From Before Texture panel
        if (transform.parent.gameObject.name.Contains("Before"))
        {
            // When the parent's name contains "Before", an arriving image makes that story screen
            // skippable.
            transform.parent.GetComponent<StoryModeTextureScreen>().skippable = true;
        }
    }

    public IEnumerator DownloadOnDemand(int characterToDownload)
    {
        Singleton<DownloadImage>.Instance.LoadFirstLoad();
        string url = Application.persistentDataPath + "/DownloadedPortraits/" + characterToDownload + ".png";
        WWW www = null;
        if (!File.Exists(url))
        {

            UnityEngine.Debug.Log("Requesting pic");
            // This coroutine does not wait for the download, and mode 2 sends the result to the
            // daily-event card rather than back here.
            StartCoroutine(Singleton<DownloadImage>.Instance.BeginDownload(characterToDownload, 2));
        }
        else
        {
            UnityEngine.Debug.Log("Loading from disk");
            www = new WWW("file://" + url);
            yield return www;
            Texture2D portrait = new Texture2D(4, 4, TextureFormat.DXT5, false);
            portrait.name = characterToDownload.ToString();
            www.LoadImageIntoTexture(portrait);
            www.Dispose();
            LoadImage(portrait);
        }
    }
}
