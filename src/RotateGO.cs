/*
 * Spins the object each frame by its per-axis speeds scaled by mult, in edit mode too. Inspector
 * booleans act as one-shot buttons: they save or load the speeds in PlayerPrefs, or start a
 * speed-up that raises mult and then eases it back to 1.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Este script rota hacia los 3 ejes cualquier GO siempre y cuando tenga su funcionlidad
/// acitvada Script.
/// </summary>
[ExecuteInEditMode]
public class RotateGO : MonoBehaviour
{
    /// <summary>
    /// Each key is the prefix plus the GameObject name, so objects with the same name share saved
    /// speeds.
    /// </summary>
    private const string speedXPP = "key_rotate_speedX+";
    private const string speedYPP = "key_rotate_speedY+";
    private const string speedZPP = "key_rotate_speedZ+";

    public float speedX;

    public float speedY;

    public float speedZ;

    public float mult = 1;

    [Header("Guardar valores(estando en PlayMode)")]
    public bool saveValues;

    [Header("Load values from PlayMode")]
    public bool loadValues;

    [Header("Acelera la rotacion por un momento")]
    public bool acelerar;

    [Range(1.5f, 4)]
    public float multTOP;

    public float timeUP;

    public float timeDOWN;

    void Start()
    {

    }

    void Update()
    {
        // Time.deltaTime makes the speeds degrees per second. For example, speedY 90 at mult 1
        // gives a quarter turn each second.
        transform.Rotate(new Vector3(speedX * Time.deltaTime * mult, speedY * Time.deltaTime * mult, speedZ * Time.deltaTime * mult));
        if (saveValues)
        {
            saveValues = false;
            PlayerPrefs.SetFloat(speedXPP + transform.gameObject.name, speedX);
            PlayerPrefs.SetFloat(speedYPP + transform.gameObject.name, speedY);
            PlayerPrefs.SetFloat(speedZPP + transform.gameObject.name, speedZ);
        }

        if (loadValues)
        {
            loadValues = false;
            // GetFloat returns 0 for a key that was never saved, which stops that axis.
            speedX = PlayerPrefs.GetFloat(speedXPP + transform.gameObject.name);
            speedY = PlayerPrefs.GetFloat(speedYPP + transform.gameObject.name);
            speedZ = PlayerPrefs.GetFloat(speedZPP + transform.gameObject.name);
        }

        if (acelerar)
        {
            acelerar = false;
            start_acelerar();
        }
    }

    public void start_acelerar()
    {
        StartCoroutine(_acelerar());
    }

    IEnumerator _acelerar()
    {
        // The peak is ten times multTOP: with multTOP 2 and timeUP 10, mult climbs from 1 to 20 in
        // about 1.9 seconds.
        while (mult < multTOP * 10)
        {
            yield return new WaitForEndOfFrame();
            mult += timeUP * Time.deltaTime;
        }

        while (mult > 1)
        {
            yield return new WaitForEndOfFrame();
            mult -= timeDOWN * Time.deltaTime;
        }
        mult = 1;
    }
}
