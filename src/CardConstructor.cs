using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CardConstructor : MonoBehaviour {
	
	public Image Lvl_3_Image;
	public GameObject cardLocked; 
	public GameObject cardUnlocked;
	public GameObject attributesMiniPanelPrefab;
	Texture2D bigPortrait;

	AttributesMiniPanel miniPanel;


	void Awake ()
	{
		// Inspector assignments win, and the child names are only a fallback.
		if(cardLocked == null) {
			cardLocked = transform.FindChild("CardLocked").gameObject;
		}
		if(cardUnlocked == null) {
			cardUnlocked = transform.FindChild("Card").gameObject;
		}
	}
	
	// Use this for initialization
	void Start () {
		prepareCard();
		buildCard();

	}
	
	/// <summary>
	/// Rebuilds on every activation. On the first activation, both OnEnable and Start run, so the
	/// card is built twice.
	/// </summary>
	void OnEnable ()
	{
		prepareCard();
		buildCard();

	}
	
	void OnDisable ()
	{
		StopAllCoroutines ();
	}
	
	
	/// <summary>
	/// Rebuilds every 0.1 s until disabled. The wait comes first, so the first rebuild is delayed.
	/// </summary>
	IEnumerator keepCardUpdated ()
	{
		while (true) 
		{
			yield return new WaitForSeconds (0.1f);
			buildCard();
		}
	}


	/* Este metodo se encarga de los preparativos previos a la construccion de la carta
	 * en si, que ocurre en buildCard();
	 
	 * Trae las imagenes que le indica Downloadimage
	 
	 * Por último configura las imgenes visibles de la carta*/
	public void prepareCard () 
	{
		int indice = gameObject.GetComponent<Card>().indice;

		// Picker cards show the small portrait, centred at 25 by 25.
		if(gameObject.tag.Equals ("CharacterPicker")){
			//Establecimiento del porta en la carta
			Lvl_3_Image.sprite = Singleton<CharacterManager>.Instance.characters[gameObject.GetComponent<Card>().indice].Portraits; 
			RectTransform rt = Lvl_3_Image.rectTransform;
			var p = rt.localPosition;
			p.x = 0;
			p.y = 0;
			rt.localPosition = p;
			rt.sizeDelta = new Vector2(25f, 25f); 
		}



				// The big portrait loads only in the showcase: a CreditsScreen clone must exist
				// and this card must not be a picker.
				if((GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)")  ) &&  (!gameObject.tag.Equals ("CharacterPicker") ))   //Estamos en el Showcase
		 {

			// The previous texture is destroyed before reloading, so repeated enables don't pile
			// up textures.
			if(bigPortrait != null) 
			{
				Destroy( bigPortrait ) ;
				// Its sprite goes with it, so a failed load below leaves no sprite of a destroyed texture.
				GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/PanelDetalleCarta/UpgradesPanel/ImagenGrande/Card3/Mascara/Ilustracion").GetComponent<Image>().sprite = null;
			}

			bigPortrait = Singleton<DownloadImage>.Instance.LoadBigPortraitFromDisk (indice);//Retorna NULL en caso de error


		
			// If the load fails, the illustration keeps any sprite not built from the released texture.
			if(bigPortrait != null) {
				Sprite campo2 = Sprite.Create(bigPortrait, new Rect(0,0, bigPortrait.width, bigPortrait.height),  new Vector2(0.5f, 0.5f)); 
				GameObject.Find("CanvasGroup/Canvas/CreditsScreen(Clone)/PanelDetalleCarta/UpgradesPanel/ImagenGrande/Card3/Mascara/Ilustracion").GetComponent<Image>(). sprite = campo2;
			}
  
			else 
			{

				print("Portrait not loaded from disk");

			}
		 }
  
	}

	public void buildCard ()
	{
		int indice = gameObject.GetComponent<Card>().indice;

		// Level 0 means locked, and any other level shows the card unlocked.
		if(Singleton<CharacterManager>.Instance.characters[indice].level == 0) {
			ShowAsLocked();
		} else {
			ShowAsUnlocked();
		}
	}

	void ShowAsLocked ()
	{
		cardUnlocked.SetActive(false);
		cardLocked.SetActive(true);
	}

	void ShowAsUnlocked ()
	{
		cardUnlocked.SetActive(true);
		cardLocked.SetActive(false);

		if(gameObject.tag.Equals ("CharacterPicker")) {
			// The mini panel is created once and reused across rebuilds.
			if(miniPanel == null) {
				miniPanel = Instantiate(attributesMiniPanelPrefab).GetComponent<AttributesMiniPanel>();
				// false keeps the prefab's local layout under the card.
				miniPanel.GetComponent<RectTransform>().SetParent(transform, false);
			}
			UpdateAttributes();
		}
	}

	void UpdateAttributes ()
	{
		int indice = gameObject.GetComponent<Card>().indice;

		miniPanel.AttackLevel = Singleton<CharacterManager> .Instance.characters[gameObject.GetComponent<Card>().indice].attackLevel;
		miniPanel.DefenseLevel = Singleton<CharacterManager> .Instance.characters[gameObject.GetComponent<Card>().indice].defenseLevel;
		miniPanel.VelocityLevel = Singleton<CharacterManager> .Instance.characters[gameObject.GetComponent<Card>().indice].velocityLevel;
	}
}
