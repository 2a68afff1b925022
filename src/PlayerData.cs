/*
 * Serializable snapshot of a player's progress, currencies, and per-character upgrades and moves.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public struct PlayerData
{
    public long saveTimeStamp;
    public int lastDailyEventDaySinceEpoch;
    public long lastEnergyIncreaseTimeStamp;
    public int lastVideoRestorationSinceEpoch;
    public int historyCharactersDefeated;
    public int maxEnergyLevel;
    public int energy;
    public int plutonium;
    public int gold;
    public int xp;
    public bool isAdvertisingRemoved;
    /// <summary>
    /// In a default-initialized struct, array fields stay null until they are assigned.
    /// </summary>
    public bool[] isCharacterUnlocked;
    public int[] characterAttackLevels;
    public int[] characterDefenseLevels;
    public int[] characterVelocityLevels;
    public int[] equippedPunchMoves;
    public int[] equippedKickMoves;
    /// <summary>
    /// Jagged array: each inner array can have its own length.
    /// </summary>
    public bool[][] unlockedMoves;
}
