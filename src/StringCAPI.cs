using UnityEngine;
using System.Collections.Generic;

public static class StringCAPI
{
    /// <summary>
    /// value is compared with single characters, so only a one-character value can match. Returns
    /// -1 when value is absent.
    /// </summary>
    public static int getRandomIndexWithValue(string cadena, string value)
    {
        if (cadena.Contains(value))
        {
            List<int> listaTemporal = new List<int>();
            //Buscar los indices de la cadena que tengan el valor indicado;
            for (int j = 0; j < cadena.Length; j++)
            {
                if (cadena[j].ToString() == value)
                {
                    listaTemporal.Add(j);
                }
            }

            //Elegir un indice random del valor indicado;
            int chosenIndex = UnityEngine.Random.Range(0, listaTemporal.Count);
            

            return listaTemporal[chosenIndex];
        }
        else
        {
            UnityEngine.Debug.Log("No existe el valor " + value + " en la cadena " + cadena);
            return -1;
        }
    }
}
