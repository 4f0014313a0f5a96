/*
 * Handles the letter-hint button: reads the stored coin count and either asks the game to reveal a
 * letter or opens the no-coin window.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Window_Hint : MonoBehaviour
{
    [Header("Game Manager")]
    public Game game;

    [Header("No Coin Window")]
    public GameObject noCoinWindow;

    int coins;

    public void ShowLetterHint()
    {
        coins = ObscuredPrefs.GetInt("coinsPlayer");

        if (coins >= game.economy.coinsToShowOneLetter)
        {      
            game.HelperShowLetter();
        }
        else
        {
            noCoinWindow.SetActive(true);
        }
        // Closes this window in both cases.
        gameObject.SetActive(false);
    }
}
