using UnityEngine;
using System.IO;
using System;
using SIS;
using UnityEngine.UI;

/// <summary>
/// Handle functions to start downloading and returns image once downloaded
/// </summary>
public class AssetBundleAdapter : Singleton<AssetBundleAdapter>
{

    //reference to a property Portrait into Character class
    private Texture2D portrait = null;
    private Character character = null;
    private Sprite sprite = null;

    public UnityEngine.UI.Image VistaDetalladaImage = null;
    public Sprite testImage = null;

    public string prefabPath = "Assets/PrefabTest/";

    /// <summary>
    /// Sets a bundle prefab to a character
    /// </summary>
    /// <param name="charIndex">Index of the character</param>
    /// <param name="bundle">AssetBundle</param>
    /// <param name="assetName">String with the name of the asset (make upcasing of the first letter)</param>
    public void ChangeCharacterPrefab(int charIndex, AssetBundle bundle, String assetName)
    {
    }
    /// <summary>
    /// Sets a bundle prefab as CharacterInfo of a character
    /// </summary>
    /// <param name="charIndex">Index of the character</param>
    /// <param name="bundle">AssetBundle</param>
    /// <param name="assetName">Name of the asset to use into UFE.config.characters</param>
    public void ChangeCharacterInfo(int charIndex, AssetBundle bundle, string assetName)
    {
        UnityEngine.MonoBehaviour.print(bundle.LoadAsset(assetName).name);
        // If the asset is not a CharacterInfo, the cast gives null and that slot in
        // UFE.config.characters becomes null.
        UFE.config.characters[charIndex] = bundle.LoadAsset(assetName) as CharacterInfo;        
    }

    /// <summary>
    /// Loads portrait from assetbundle to first the PlayerComponent and then the CharacterInfo
    /// </summary>
    /// <param name="charIndex">CharacterInfo</param>
    /// <param name="portrait">Texture2D file to load</param>
    public void ChangeCharacterPortraitWhenBuy(int charIndex, Texture2D portrait)
    {
        UnityEngine.MonoBehaviour.print("AssetBundleAdapter.ChangeCharacterPortraitWhenBuy");
        // The sprite is built from the character's configured small picture.
        Texture2D texture = UFE.config.characters[charIndex].profilePictureSmall;
        // The rect covers the whole texture and the pivot is the centre.
        sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, 0.5f));

        CharacterManager _characterManager = Singleton<CharacterManager>.Instance;
        _characterManager.FindCharacter(charIndex).GetComponent<Character>().Portraits = sprite;

        // GameObject.Find matches only active objects, so the card is rebuilt only while the
        // detail panel is open.
        GameObject _bigPortraitImageGO = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/PanelDetalleCarta/UpgradesPanel/ImagenGrande");

        if (_bigPortraitImageGO != null)
        {
            CardConstructor _cardConstructor = _bigPortraitImageGO.GetComponent<CardConstructor>();
            _cardConstructor.prepareCard();
            _cardConstructor.buildCard();
        }

        // The grid cell is picked by the name "Image (n)". The lookup result is used without a
        // null check, so the collection grid must be active and have a cell with this index.
        GameObject _imagenFlip = GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/CollectionPanel/CharactersPanel/ScrollView/Grid/Image (" + charIndex + ")/Card/Mascara/Ilustracion");

        Image _ilustracion = _imagenFlip.GetComponent<Image>();

        _ilustracion.sprite = sprite;

        // The purchase is recorded only after the portrait and card visuals have been updated.
        FindObjectOfType<ResourcesManager>().BuyCharacter();
    }

    /// <summary>
    /// Assigns the small profile picture of every character as its portrait.
    /// </summary>
    /// <param name="charIndex">array of loaded portraits indexes</param>
    /// <param name="portraits">set of downloaded portraits</param>
    public void ChangePortraitsFromDisk(int[] charIndex, Texture2D[] portraits)
    {
        UnityEngine.MonoBehaviour.print("ChangePortraitsFromDisk");

            // This runs over every configured character. Each one needs a child of
            // CharacterManager named by its characterName.
            for (int i = 0; i < UFE.config.characters.Length; i++)
            {
                Character _character = GameObject.Find("CharacterManager/" + UFE.config.characters[i].characterName).GetComponent<Character>();

                Texture2D _texture = UFE.config.characters[i].profilePictureSmall;

                Sprite _sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(.5f, 0.5f));

                _character.Portraits = _sprite;
            }
    }

    public void LoadGridPortraits()
    {
        // The grid is searched under this object, so it only works when this object holds the
        // characters panel.
        Transform _grid = transform.Find("CharactersPanel/ScrollView/Grid");

        for (int i = 0; i < UFE.config.characters.Length; i++)
        {
            Texture2D _tTexture = UFE.config.characters[i].profilePictureSmall;

            Sprite _sTexture = Sprite.Create(_tTexture, new Rect(0, 0, _tTexture.width, _tTexture.height), new Vector2(.5f, 0.5f));

            // Cell "Image (i)" must line up with index i of both UFE.config.characters and
            // CharacterManager.characters.
            Image _ilustracion = _grid.Find("Image (" + i + ")/Card/Mascara/Ilustracion").GetComponent<Image>();

            _ilustracion.sprite = CharacterManager.Instance.characters[i].PortraitInGame;

            UnityEngine.MonoBehaviour.print("loading for " + i + ". " + _ilustracion.ToString() + " - " + UFE.config.characters[i].profilePictureSmall.ToString());
        }
    }

    /// <summary>
    /// Change the image of the card when a user clicks a card at the character selection grid
    /// </summary>
    /// <param name="c">Card</param>
    public void ChangePortraitFromVistaDetallada(Card c)
    {
        Singleton<VistaDetallada>.Instance.mostrarVistaDetallada(c);
    }

    /// <summary>
    /// Loads portrait from assetbundle to first the PlayerComponent and then the CharacterInfo for Daily Win feature
    /// </summary>
    /// <param name="charIndex">Index of the character</param>
    /// <param name="portrait">Texture2D file to load</param>
    public void ChangePortraitDailyEvent(int charIndex, Texture2D portrait)
    {
        sprite = Sprite.Create(portrait, new Rect(0, 0, portrait.width, portrait.height), new Vector2(.5f, 0.5f));

        //Change character portrait at the scene
        Image _sceneImage = GameObject.Find("Canvas/Daily Event/CardHero(Clone)/FrontCard/Mask/Illustration").GetComponent<Image>();
        _sceneImage.sprite = sprite;
        _sceneImage.enabled = true;

        // The Character is looked up by characterName, so the names in the config and the scene
        // must match.
        GameObject.Find("CharacterManager/"+UFE.config.characters[charIndex].characterName).GetComponent<Character>().Portraits = sprite;

        Text _textName = GameObject.Find("Canvas/Daily Event/CardHero(Clone)/FrontCard/bgName/txtName").GetComponent<Text>();
        _textName.text = UFE.config.characters[charIndex].characterName;
        _textName.enabled = true;
    }

    private void OnDestroy()
    {
    }
}
