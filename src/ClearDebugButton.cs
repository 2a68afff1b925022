/*
 * ClearDebug has an empty body, so clicking it does nothing.
 */
using UnityEngine;

public class ClearDebugButton : MonoBehaviour
{
    public void ClearDebug()
    {
    }

}
