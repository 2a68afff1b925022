using UnityEngine;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

public class CardConstructorManager : Singleton<CardConstructorManager> {

	public Sprite Dorso; 
	public Sprite Good; 
	public Sprite Evil;
	public Sprite Mask;
	public List<Sprite> CharactersShadows;

	public List<int> Indexes;


	/* Dado n retorna la imagen de silueta asociada al personaje de index n al que se le pide 
	 * la silueta.*/
	public Sprite getSilueta (int n)
	{
		// n indexes Indexes, which indexes the shadows, so both lists must be long enough.
		return CharactersShadows[Indexes[n]];
	}



	public void mostrarVistaDetallada(Card c)
	{

	}
	
}
