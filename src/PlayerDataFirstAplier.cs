using UnityEngine;

/**
 * Util para aplicar playerData que estaba en cache al volver de otra escena.
 * Revisar este codigo si se agregan campos al PlayerData.
 */
public class PlayerDataFirstAplier : MonoBehaviour
{
    /// <summary>
    /// Applies the cached player data to the new scene's managers, then removes itself.
    /// </summary>
    void Start()
    {
        Singleton<PlayerDataManager>.Instance.UpdateGameWithPlayerData();
        Destroy(gameObject);
    }
}
