using UnityEngine;

/// <summary>
/// Este ordena en el eje X y Z las GO que tiene de hijos, colocando como localPosition en Y el valor 0.
/// 
/// Se puede usar para ordenar el la visualizacion los personajes, elementos de la UI, etc.
/// </summary>
[ExecuteInEditMode]
public class Grid3D : MonoBehaviour
{
    /// <summary>
    /// Ancho de un GO.
    /// </summary>
    public int width;

    /// <summary>
    /// Alto de un GO.
    /// </summary>
    public int height;

    /// <summary>
    /// Numero maximo de itemsque tendran por fila/columna estos GO.
    /// </summary>
    [Header("Numero maximo de filas/columnas")]
    public int maxRow;

    /// <summary>
    /// Si es true ordenara los GOs.
    /// </summary>
    [Header("Ordenar GOs")]
    public bool Sort;

    void Awake()
    {
        // Clears the inspector trigger so sorting never runs on load by itself.
        Sort = false;
    }

    void Update()
    {
        if (Sort)
        {
            Sort = false;
            ordenar();
        }
    }

    /// <summary>
    /// Este metodo es el que realiza la funcion de ordenamiento.
    /// </summary>
    private void ordenar()
    {
        int _width = 0;
        int _height = 0;

        foreach (Transform child in transform)
        {
            child.transform.localPosition = new Vector3(_width, 0, _height);
            _width += width;

            // width 0 divides by zero; with width 2 and maxRow 3 children go to x 0,2,4 then wrap
            // to the next z row.
            if (_width / width == maxRow)
            {
                _height += height;
                _width = 0;
            }
        }
    }
}
