using UnityEngine;
using System.Collections;
using System.IO;
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Class that download a new character portrait using Bundle functions if the character isnt the default one.
/// Once downloaded it assing the portrait to the Character and CharacterInfo in two funcitons.
/// </summary>
public class DownloadImage : Singleton<DownloadImage>
{

    private Texture2D portrait;

    private string imagePath;

    private GameObject loadingPanel = null;

    public delegate void ImageDownloadedAction(int resultCode);

    List<Character> chars;

    string[] urls;

    int[] imageCharDownloadedList = new int[0];

    List<int> unlockedChars = new List<int>();

    List<Texture2D> unlockedCharsPortraits = new List<Texture2D>();


    public void OnDestroy() {
    }

    /// <summary>
    /// On start save the characters list and detects if portrait was already downloaded.
    /// Also gets all the urls from a text file.
    /// </summary>
    void Start()
    {
        UnityEngine.Debug.Log("DownloadImage start");
        // Keeps this singleton, and the coroutines it runs, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        // The URL list is indexed by character index. ReadFromText fills it in Awake, which runs
        // before Start for objects loaded together.
        urls = ReadFromText.splitData;

        UnityEngine.Debug.Log(urls[0]);

        // Every method builds this same folder plus "<index>.png", so the paths must stay in
        // agreement.
        imagePath = Application.persistentDataPath + "/DownloadedPortraits/";

        if (!Directory.Exists(imagePath))
        {
            Directory.CreateDirectory(imagePath);
        }
    }

    public void LoadFirstLoad()
    {
        StartCoroutine(FirstLoad(imageCharDownloadedList));
    }

    IEnumerator LoadFromDisk(int[] charIndex)
    {
        Texture2D[] portraits = new Texture2D[charIndex.Length];

        string url = string.Empty;
        for (int i = 0; i < charIndex.Length; i++)
        {
            url = "file:///" + imagePath + charIndex[i] + ".png";
            // Only this second assignment takes effect.
            url = "file://" + imagePath + charIndex[i] + ".png";

            WWW www = new WWW(url);
            yield return www;
            portraits[i] = www.texture;
        }
        Singleton<AssetBundleAdapter>.Instance.ChangePortraitsFromDisk(charIndex, portraits);
    }

    /// <summary>
    /// Download the character portrait from URL, texture it and then pass the texture to one the three possible actions.
    /// Save the new Texture2D to a Png file in app documents path.
    /// </summary>
    /// <param name="charIndex"></param>
    /// <param name="returnImage">Action to do once downloaded -> 0 replace image in CharacterSelector, 1 replace image in RequestImage, 2 replace image in DailyEvent</param>
    /// <returns></returns>
    public IEnumerator BeginDownload(int charIndex, int returnImage)
    {
        // A file already on disk is used as a cache and no network request is made.
        string _imagePath = Application.persistentDataPath + "/DownloadedPortraits/" + charIndex + ".png";
        print(_imagePath);
        if (File.Exists(_imagePath))
        {
            print("That character illustration already exists.");

            portrait = LoadImage(_imagePath);

            // On the cached branch the daily event card decides the target, and returnImage is not
            // consulted.
            if (!GameObject.Find("CardHero(Clone)"))
            {
                Singleton<AssetBundleAdapter>.Instance.ChangeCharacterPortraitWhenBuy(charIndex, portrait);
            }
            else
            {
                Singleton<AssetBundleAdapter>.Instance.ChangePortraitDailyEvent(charIndex, portrait);
            }

            // StartCoroutine does not read a yielded bool; it only waits one frame.
            yield return false;

        }
        else
        {
            //Release previuos previously loaded portrait
            Destroy(portrait);

            ShowLoadingPanel(true);

            print("Charindex to download: " + charIndex);

            print("Downloading... " + urls[charIndex]);

            WWW www;

            // Each of the three handled returnImage values leaves the loop through yield break.
            while (true)
            {

                www = new WWW(urls[charIndex]);
                yield return www;

                if (www.error != null)
                {
                    print("there was error");
                }
                else {
                    print("no error");
                }

                print("WWW error code: " + www.error);

                print("WWW text: " + www.text);

                // PNG data carries "PNG" in its signature, so this check accepts only PNG
                // responses.
                if (www.text.Contains("PNG"))
                {
                    // LoadImageIntoTexture replaces the placeholder 4x4 size with the image's own
                    // size.
                    portrait = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                    www.LoadImageIntoTexture(portrait);

                    // The file is always written as PNG, so the cache check and the loaders only
                    // ever see .png.
                    byte[] bytes = portrait.EncodeToPNG();

                    File.WriteAllBytes(Application.persistentDataPath + "/DownloadedPortraits/" + charIndex + ".png", bytes);

                    print("Character " + charIndex + " saved in " + Application.persistentDataPath + "/DownloadedPortraits/" + " successfully.");
                }
                else {
                    print("problem downloading portrait");
                }

                ShowLoadingPanel(false);

                #region Specific actions from obtained texture
                //From Before Texture panel
                if (transform.parent.gameObject.name.Contains("Before"))
                {
                    transform.parent.GetComponent<StoryModeTextureScreen>().skippable = true;
                }

                if (returnImage == 0)
                {
                    print("returnImage 0");
                    // Mode 0 drops the downloaded texture and reloads the saved file through
                    // LoadBigPortraitFromDisk.
                    Destroy(portrait);

                    portrait = LoadBigPortraitFromDisk(charIndex);
                    Singleton<AssetBundleAdapter>.Instance.ChangeCharacterPortraitWhenBuy(charIndex, portrait);

                    yield return true;
                    yield break;
                }
                else if (returnImage == 1)
                {
                    print("returnImage 1");

                    UnityEngine.Debug.Log("Giving pic");
                    // Only a downloaded portrait is passed on; after a failed download it was destroyed above.
                    if (portrait)
                        Singleton<RequestImage>.Instance.LoadImage(portrait);

                    yield return true;
                    yield break;
                }
                else if (returnImage ==2)
                {
                    print("returnImage 2");
                    if (portrait)
                        Singleton<AssetBundleAdapter>.Instance.ChangePortraitDailyEvent(charIndex, portrait);

                    yield return true;
                    yield break;
                }
                #endregion
            }
        }
    }


    /// <summary>
    /// Always downloads and overwrites the cached file, and shows no loading panel. The callback
    /// gets 0 on success and 1 on a network or write error.
    /// </summary>
    public IEnumerator DownloadPortrait(int characterIndex, ImageDownloadedAction imageDownloadedCallback)
    {
        print("Charindex to download: " + characterIndex);

        print("Downloading... " + urls[characterIndex]);

        int statusCode = 0;

        WWW www = new WWW(urls[characterIndex]);

        yield return www;

        if (www.error != null)
        {
            print("there was error: " + www.error);

            statusCode = 1;
        }
        else
        {
            print("no error");
        }

        if (statusCode == 0)
        {
            Texture2D downloadedPortraitTexture = new Texture2D(4, 4, TextureFormat.RGBA32, false);

            www.LoadImageIntoTexture(downloadedPortraitTexture);

            byte[] bytes = downloadedPortraitTexture.EncodeToPNG();
            Destroy(downloadedPortraitTexture);

            string filePath = Application.persistentDataPath + "/DownloadedPortraits/" + characterIndex + ".png";

            // A write failure is reported as status 1 and does not escape the coroutine.
            try
            {
                File.WriteAllBytes(filePath, bytes);
            }
            catch (Exception e)
            {
                print(e.ToString());
                statusCode = 1;
            }

            if (statusCode == 0)
            {
                print("Character portrait" + characterIndex + " saved in " + filePath + " successfully.");
            }
            else
            {
                UnityEngine.MonoBehaviour.print("Problems saving Character portrait " + characterIndex + " in " + filePath);
            }
        }

        if (imageDownloadedCallback != null)
        {
            imageDownloadedCallback(statusCode);
        }
    }

    /// <summary>
    /// Return a portrait from disk
    /// </summary>
    /// <param name="filePath">character portrait path in disk</param>
    /// <returns>Texture2D from png file's path</returns>
    private Texture2D LoadImage(string filePath)
    {

        // Returns null when the file is missing, so callers must check.
        Texture2D Tex2D = null;
        if (File.Exists(filePath))
        {
            var FileData = File.ReadAllBytes(filePath);
            Tex2D = new Texture2D(2, 2);
            Tex2D.LoadImage(FileData);
        }
        return Tex2D;
    }

    /// <summary>
    /// Check if a character portrait has been downloaded
    ///  
    /// </summary>
    /// <param name="characterId">Character Id</param>
    /// <returns>returns true if we have the file</returns>
    public bool ExistsPortraitInDisk(int characterId)
    {
        string filePath = Application.persistentDataPath + "/DownloadedPortraits/" + characterId + ".png";

        return File.Exists(filePath);
    }

    /// <summary>
    /// Load a character portrait from disk using the character index
    /// </summary>
    /// <param name="characterIndex">index of the character in the array of characters</param>
    /// <returns></returns>
    public Texture2D LoadBigPortraitFromDisk(int characterIndex)
    {
        string _filePath = Application.persistentDataPath + "/DownloadedPortraits/" + characterIndex + ".png";

        UnityEngine.MonoBehaviour.print("LoadBigPortraitFromDisk path: " + _filePath);

        Texture2D _tex2d = null;

        if (File.Exists(_filePath))
        {

            // LoadImage replaces this 400x600 size and the format with those of the PNG.
            _tex2d = new Texture2D(400, 600, TextureFormat.DXT5, false);
            byte[] _fileData = File.ReadAllBytes(_filePath);
            _tex2d.LoadImage(_fileData);

        }
        return _tex2d;
    }





    /// <summary>
    /// Shows and hides loading panel
    /// </summary>
    /// <param name="show"></param>
    void ShowLoadingPanel(bool show)
    {
        // While DECardGenerator.onceController is set, every call takes the hide path.
        if (DECardGenerator.onceController)
        {
            show = false;
        }
        if (show)
        {
            // Needs a LoadingPanel prefab in Resources and an active object named "Canvas".
            loadingPanel = Instantiate(Resources.Load("LoadingPanel")) as GameObject;
            loadingPanel.transform.SetParent(GameObject.Find("Canvas").transform);
            loadingPanel.transform.localRotation = Quaternion.identity;
            loadingPanel.transform.localPosition = Vector3.zero;
            loadingPanel.transform.localScale = new Vector3(2f, 2f, 2f);

            //Only show first load text while starting app
            if (!PlayerPrefs.HasKey("FirstLoad"))
            {
                loadingPanel.transform.FindChild("FirstLoadText").gameObject.SetActive(true);
            }
            else
            {
                loadingPanel.transform.FindChild("FirstLoadText").gameObject.SetActive(false);
            }
        }
        else
        {
            Destroy(loadingPanel);
        }

    }


    /// <summary>
    /// Download the first part of portraits (16) while the loading message is shown
    /// </summary>
    /// <param name="imageChar">list of characters Ids that should be first downloaded</param>
    /// <returns></returns>
    IEnumerator FirstLoad(int[] imageChar)
    {
        print("BAD - FirstLoad");

        // Storing this key hides the first-load text on later loading panels.
        PlayerPrefs.SetInt("FirstLoad", 1);

        yield return null;
    }
}
