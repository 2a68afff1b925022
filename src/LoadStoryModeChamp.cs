using UnityEngine;
using UnityEngine.UI;

public class LoadStoryModeChamp : MonoBehaviour {

    public static int worldDesciptionCode = 163;

	// Use this for initialization
	void Start () {

        // The age field holds the player's real character index, not an age.
        int playerIndex = UFE.GetPlayer1().age;//Estoy usando esta propiedad para guardar el indice real del personaje del jugador
        Texture2D sprite = DownloadImage.Instance.LoadBigPortraitFromDisk(playerIndex);
        GetComponent<Image>().sprite = PriledexUtils.CreateSpriteFromTexture(sprite);

        getTextFromDic gtfd = transform.parent.FindChild("Description").GetComponent<getTextFromDic>();
        gtfd.ID = worldDesciptionCode;
        gtfd.AplyText();
    }

    /// <summary>
    /// The sprite's texture was made at runtime from disk, so it is destroyed here to free its
    /// memory.
    /// </summary>
    void OnDestroy()
    {
        Destroy(GetComponent<Image>().sprite.texture);
    }
}
