using UnityEngine;

/// <summary>
/// Este script esta en el panel que se ve en la resolucion de 
/// main menu que simula el banner que aparecera en telefono
/// y tablets.
/// </summary>
public class HideBanner : MonoBehaviour
{
	
}
