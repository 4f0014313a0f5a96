/*
 * Handles the solve-word button: compares the stored coin count with the solve cost and either
 * asks the game to solve the word or opens the no-coin window.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Window_Solve : MonoBehaviour
{
    [Header("Game Manager")]
    public Game game;

    [Header("Game DB")]
    public Word_Database wordDB;

    [Header("No Coin Window")]
    public GameObject noCoinWindow;

    int coins;


    public void SolveQuiz()
    {
        coins = ObscuredPrefs.GetInt("coinsPlayer");

        // A balance equal to the cost is enough.
        if (coins >= game.economy.coinsToSolveWord)
        {
            game.HelperSolve();
        }
        else
        {
            noCoinWindow.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
