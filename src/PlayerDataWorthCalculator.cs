/*
 * Scores a PlayerData as a single float so that two saves can be compared. Plutonium, gold and xp
 * are weighted linearly, each unlocked character adds 20 and each unlocked move adds 3. Each
 * attack, defense or velocity level adds a growing amount. A default record with 60 plutonium, 500
 * gold and nothing unlocked scores 60 + 0.5 = 60.5.
 */
using UnityEngine;
using FenbeTec;

public class PlayerDataWorthCalculator : MonoBehaviour
{
    private const float plutoniumWorth = 1;
    private const float goldWorth = 0.001f;
    private const float xpWorth = 0.033333335f;
    private const float characterWorth = 20;
    private const float moveWorth = 3;

    private PlayerData playerData;

    public PlayerDataWorthCalculator(PlayerData playerData)
    {
        this.playerData = playerData;
    }

    public float CalculateWorth()
    {
        float worth = 0;
        worth += playerData.plutonium * plutoniumWorth;
        worth += playerData.gold * goldWorth;
        worth += playerData.xp * xpWorth;
        worth += CalculateUnlockedCharactersWorth();
        worth += CalculateAttributesWorth(playerData.characterAttackLevels);
        worth += CalculateAttributesWorth(playerData.characterDefenseLevels);
        worth += CalculateAttributesWorth(playerData.characterVelocityLevels);
        worth += CalculateUnlockedMovesWorth();
        return worth;
    }

    private float CalculateUnlockedCharactersWorth()
    {
        float worth = 0;
        for (int i = 0; i < playerData.isCharacterUnlocked.Length; i++)
        {
            if (playerData.isCharacterUnlocked[i])
            {
                worth += characterWorth;
            }
        }
        return worth;
    }

    private float CalculateAttributesWorth(int[] levels)
    {
        float worth = 0;
        for (int i = 0; i < levels.Length; i++)
        {
            worth += CalculateLevelWorth(levels[i]);
        }
        return worth;
    }

    private float CalculateLevelWorth(int level)
    {
        float levelWorth = 0;
        // Sums 3*i for i from 0 up to level, which is 3*level*(level+1)/2, then scales it by
        // xpWorth. Level 2 gives (0+3+6)*0.0333 = 0.3, and level 0 or below gives 0.
        for (int i = 0; i <= level; i++)
        {
            levelWorth += moveWorth * i;
        }
        return levelWorth * xpWorth;
    }

    private float CalculateUnlockedMovesWorth()
    {
        float worth = 0;
        // Counts every true flag in every row, so the row count and row lengths come from the data
        // rather than from a fixed size.
        for (int i = 0; i < playerData.unlockedMoves.Length; i++)
        {
            for (int a = 0; a < playerData.unlockedMoves[i].Length; a++)
            {
                if (playerData.unlockedMoves[i][a])
                {
                    worth += moveWorth;
                }
            }
        }
        return worth;
    }

}
