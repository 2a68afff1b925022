			/*
			 * Unity component holding three public integers, which Unity serializes and shows in
			 * the Inspector.
			 */
			using UnityEngine;

			public class WorldData : MonoBehaviour
			{
			  public int worldNameTextReference;
			  public int worldIndex;
			  public int descriptionTextReference;
			}
