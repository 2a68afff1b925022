/*
 * Represents one character card, identified by indice in the CharacterManager list. While the card
 * is enabled and has a text field, it shows the souls its next upgrade costs, refreshed every 0.1
 * seconds. Upgrading spends dragon souls, plays effects and raises the character's level.
 * SendInfoToDownloadImage starts the card's image download and opens the detailed view.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Runtime.CompilerServices;


public class Card : MonoBehaviour {

public	int indice;
	public Text t;
	int required_souls;


	
	
	void OnEnable ()
	{
		if(t != null)
			StartCoroutine (keepRequiredSouls ());
		return;
	}
	
	void OnDisable ()
	{
		StopAllCoroutines ();
	}
	
	
	IEnumerator keepRequiredSouls ()
	{
		while (true) 
		{
			update_required_souls();
			t.text = required_souls.ToString ();
			yield return new WaitForSeconds (0.1f);
		}
	}

	void update_required_souls(){

		int level = 0; 
			level = Singleton<CharacterManager>.Instance.characters[this.indice].level;

		// After this clamp, cases 0 to 2 can never match. A level above 8 matches no case and
		// leaves required_souls unchanged.
		if (level <= 3) level = 3; //Niveles 0,1 y 2 se comportan como el 3.
		switch (level ) {
						case 0: required_souls = 2;
								break;
						case 1: required_souls = 4;
								break;
						case 2: required_souls = 6;
								break;
						case 3: required_souls = 12;
								break;							
						case 4: required_souls = 24;
								break;					 
						case 5: required_souls = 30;
								break;
						case 6: required_souls = 42;
								break;
				 
						case 7: required_souls = 56;
								break;
						// Level 8 costs 0, and upgrade refuses to act on it.
						case 8: required_souls = 0;
								break;						
						
		
			}
	
	}
	
	public void upgrade()
	{
		print ("Card Upgrade");
		int potential_souls = Singleton<DragonSouls> .Instance.dragonSouls;
		int level = Singleton<CharacterManager>.Instance.characters[this.indice].level; 
		if (level <= 3) level = 3;

		switch (level ) {
			case 0: required_souls = 2;
				break;
			case 1: required_souls = 4;
				break;
			case 2: required_souls = 6;
				break;
			case 3: required_souls = 12;
				break;							
			case 4: required_souls = 24;
				break;					 
			case 5: required_souls = 30;
				break;
			case 6: required_souls = 42;
				break;
			case 7: required_souls = 56;
				break;
			case 8: required_souls = 0;
				break;						
													
		}
		

		// Example: a level 5 card with 40 souls costs 30, leaving 10 souls and reaching level 6. A
		// level 0 card costs 12, the same as level 3, and goes straight to level 3.
		if ((level != 8) && (required_souls <= potential_souls))
		{
			Singleton<CharacterManager> .Instance.GetComponent<AudioSource>().PlayOneShot(Singleton<CharacterManager>.Instance.Rayo);
			GameObject particle = Instantiate (Resources.Load("EfectoCarta"), Singleton<VistaDetallada>.Instance.ParticleParent.transform.position, Singleton<VistaDetallada>.Instance.ParticleParent.transform.rotation) as GameObject;
			particle.transform.parent = Singleton<VistaDetallada> .Instance.ParticleParent.transform;
			
			Singleton<DragonSouls> .Instance.dragonSouls -= required_souls;
			
			// The level is read again because the local copy was clamped; the stored level decides
			// between setting 3 and incrementing.
			level = Singleton<CharacterManager>.Instance.characters[this.indice].level; 

			
			if (level < 3){
				//No deja llegar a menos de 3
				Singleton<CharacterManager>.Instance.characters[this.indice].level = 3;

			}
			else{
				Singleton<CharacterManager>.Instance.characters[this.indice].level++;				
			} 
				
		}
	
		
	}


	public void SendInfoToDownloadImage ()
	{


		// The download runs as a coroutine on this card, so disabling the card stops it through
		// OnDisable.
		StartCoroutine( Singleton<DownloadImage>.Instance.BeginDownload(this.indice, 0));


	
		//Se erogea la vista detallada
		VistaDetallada.Instance.mostrarVistaDetallada(this.gameObject.GetComponent<Card>());
	}
}
