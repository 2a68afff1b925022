/*
 * Stores two player levels and a difficulty value, with no logic.
 */
using UnityEngine;

public class DificultadManager : Singleton<DificultadManager>
{
    public int p1Level;
    public int p2Level;
    private int vidaP1;
    private int vidaP2;
    /// <summary>
    /// Starts at 2 until other code assigns it.
    /// </summary>
    public int dificultad = 2;
}
