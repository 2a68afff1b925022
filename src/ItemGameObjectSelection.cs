using UnityEngine;

/// <summary>
/// Este script se usa para seleccionar items cuando se van a personalizar los emojis.
/// </summary>
[ExecuteInEditMode]
public class ItemGameObjectSelection : MonoBehaviour
{

    /// <summary>
    /// Mostrar GO por defecto. -10 no mostrara por defecto ninguno GO.
    /// </summary>
    [Header("GO por defecto")]
    public int defaultGO;

    /// <summary>
    /// Al ser true se mostrara este GO y pondra todos los demas GO que tiene los hijos a false.
    /// </summary>
    [Header("Inicializa el script y pone el GO por defecto activado.")]
    public bool init;

    /// <summary>
    /// Ir hacia atras en la seleccion de los GO.
    /// </summary>
    [Header("Selecciona el GO anterior")]
    public bool back;

    /// <summary>
    /// Ir hacia adelante en la seleccion de los GO.
    /// </summary>
    [Header("Selecciona el siguiente GO")]
    public bool next;
    
    /// <summary>
    /// Guardar en Player Prefs el GO activado.
    /// </summary>
    [Header("Guardar seleccion en Player Prefs?")]
    private bool save;
    
    /// <summary>
    /// Cargar el cyborg guardado en Player Prefs.
    /// </summary>
    [Header("Cargar cyborg de Player Prefs")]
    private bool load;

    /// <summary>
    /// Nombre que le pondremos en caso de guardar el GO activado.
    /// </summary>
    [Header("Nombre en Player Prefs")]
    public string playerPrefsName;

    /// <summary>
    /// GameObjects que mostraremos sucesivamente.
    /// </summary>
    [Header("GameObjects a mostrar.")]
    public GameObject[] objects;

    /// <summary>
    /// Indice interno que nos indica el elemento del array que se esta mostrando  
    /// actualmente.
    /// </summary>
    private int index = -10; //usado al seleccionar algun item.

    /// <summary>
    /// Clears inspector triggers left set in the scene so none fire on load.
    /// </summary>
    void Awake()
    {
        back = false;
        next = false;
        init = false;
        load = false;
    }

    void Start()
    {

        // Under Player or CyborgUI the saved choice is used instead of the default, so _init is
        // skipped.
        if (transform.parent.name == "Player" || transform.parent.name == "CyborgUI")
        //Estan en modo de personalizar jugador
        {
            load = true;
        }

        if (transform.parent.name == "CyborgUI")
        {
            save = true;
        }

        if (!load)
        {
            _init(defaultGO);
        }

        // Swords reads its own fixed key regardless of playerPrefsName.
        if (transform.name == "Swords")
        {
            _init(PlayerPrefs.GetInt("swordsswords", 0));
        }
    }

    /// <summary>
    /// Activates only item num; an out-of-range num, such as the -10 "none" value, hides all and
    /// leaves index unchanged.
    /// </summary>
    private void _init(int num)
    {

        for (int i = 0; i < objects.Length; i++)
        {
            if (i == num)
            {
                objects[i].SetActive(true);
                index = i;
                // Save is only set under CyborgUI, so only that selection persists.
                if (save)
                {
                    PlayerPrefs.SetInt(playerPrefsName, index);
                }
            }
            else
            {
                objects[i].SetActive(false);
            }
        }

    }

    void Update()
    {
        if (init)
        {
            UnityEngine.MonoBehaviour.print("initB");
            init = false;
            _init(defaultGO);
        }

        if (back)
        {
            UnityEngine.MonoBehaviour.print("back");
            back = false;
            seleccionar_anterior();
        }

        if (next)
        {
            UnityEngine.MonoBehaviour.print("next");
            next = false;
            seleccionar_siguiente();
        }
    }

    private void seleccionar(bool isNext)
    {
        // -10 means nothing was selected yet; the default is applied before stepping.
        if (index == -10)
        {
            _init(defaultGO);
        }

        // If the default was out of range index stays -10 and stepping does nothing.
        if (index < 0 || index >= objects.Length)
            return;

        objects[index].SetActive(false);

        if (isNext)
        {
            index++;
        }
        else
        {
            index--;
        }

        // Stepping wraps at both ends: past the last goes to 0, below 0 goes to the last.
        if (index >= objects.Length)
        {
            index = 0;
        }

        if (index < 0 && index != -10)
        {
            index = objects.Length - 1;
        }

        objects[index].SetActive(true);

        if (save)
        {
            PlayerPrefs.SetInt(playerPrefsName, index);
        }
    }

    public void seleccionar_anterior()
    {
        seleccionar(false);
    }

    public void seleccionar_siguiente()
    {
        seleccionar(true);
    }

    /// <summary>
    /// Activa los GO que le pasemos por parametro y pone los demas en falso.
    /// </summary>
    /// <param name="num"></param>
    public void activate(int num)
    {
        if (num >= 0 && num < objects.Length)
        {
            _init(num);
        }
    }

    /// <summary>
    /// Devuelve el GO activado
    /// </summary>
    /// <returns></returns>
    public GameObject get_GO_activo()
    {
        // Under IA the default is forced and the child object returned (none for the -10 "none"
        // default); otherwise this component's own object is returned.
        if (transform.parent.name == "IA")
        {
            _init(defaultGO);
            return index >= 0 && objects[index].activeSelf ? objects[index] : null;
        }

        if (!load)
        {
            _init(defaultGO);
        }
        return gameObject;
    }
}
