using UnityEngine;

/// <summary>
/// Read a text file from resources path and split it
/// </summary>
class ReadFromText : MonoBehaviour
{
    public static string[] splitData;
    public string nameTxtFile = "urls";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Read(nameTxtFile);
    }

    private void Read(string nameFile)
    {
        //read from txt file in Resources
        TextAsset sr = Resources.Load<TextAsset>(nameFile);

        string _localReadData = sr.ToString();

        // Line n becomes the URL for character index n.
        splitData = _localReadData.Split('\n');
    }
}
