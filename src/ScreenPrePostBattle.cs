using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the opponent's portrait and quote, plus the name before a fight; the after-fight screen
/// blanks the name.
/// </summary>
public class ScreenPrePostBattle : MonoBehaviour
{
    public enum TypeScreen
    {
        Before,
        After
    }

    public TypeScreen _typeScreen;

    public GameObject charText;
    public GameObject portrait;
    public Text nameBig;
    public Text nameSmall;

    private int opponentIndex;


    // Use this for initialization
    void Start()
    {
        // Returns 0 when no opponent index has been saved.
        opponentIndex = PlayerPrefs.GetInt("OpponentCharIndex");

        switch (_typeScreen)
        {
            case TypeScreen.Before:
                ConfigureBefore();
                break;
            case TypeScreen.After:
                ConfigureAfter();
                break;
        }
    }

    private void ConfigureBefore()
    {
        portrait.GetComponent<RequestImage>().charIndex = opponentIndex;
        charText.GetComponent<Text>().text = Multilenguaje.Instance.getTraduccion(FindBeforeCombatQuoteId());
        string charName = CharacterManager.Instance.FindCharacter(opponentIndex).name;
        nameBig.text = charName;
        nameSmall.text = charName;
    }

    private void ConfigureAfter()
    {
        portrait.GetComponent<RequestImage>().charIndex = opponentIndex;
        charText.GetComponent<Text>().text = Multilenguaje.Instance.getTraduccion(FindAfterCombatQuoteId());
       
        if (nameBig != null)
            nameBig.text = string.Empty;

        if (nameSmall != null)
            nameSmall.text = string.Empty;
    }

    /// <summary>
    /// Each character has two consecutive quote ids, before then after; indexes 0 to 35 start at
    /// 46, and from 36 on they start at 186.
    /// </summary>
    int FindBeforeCombatQuoteId()
    {
        int result = -1;

        if (opponentIndex <= 35)//esto es si  estoy buscando texto de chars no personalizados
        {
            // For example, index 3 gives 3*2+46 = 52 before the fight, and 53 after it.
            result = opponentIndex * 2 + 46;
        }
        else
        {//este es el numero al que hay que sumarle el indice curado para volver a tener indice 0 base
         //La constante es el numero de quote del personaje 36. Recuerden que los personales deben estar en la lista bottom up
            result = (opponentIndex - 36) * 2 + 186;
        }

        print("before text " + result);
        return result;
    }

    int FindAfterCombatQuoteId()
    {
        int result = -1;

        if (opponentIndex <= 35)//esto es si  estoy buscando texto de chars no personalizados
        {
            // Always one more than the matching before-fight id.
            result = opponentIndex * 2 + 47;
        }
        else
        {//este es el numero al que hay que sumarle el indice curado para volver a tener indice 0 base
         //La constante es el numero de quote del personaje 36. Recuerden que los personales deben estar en la lista bottom up
            result = (opponentIndex - 36) * 2 + 187;
        }

        print("after text " + result);
        return result;
    }
}
