using UnityEngine;
using System;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Economy : MonoBehaviour
{

    //float variable to hold the Coins of the Player
    float coins;

    //Game Object
    [Header("GUI Text")]
    public Text gameCoin;
    public Text checkLevel;

    //Int variables to save Coins
    [Header("Coin Settings")]
    public int startWithCoins = 5;
    public int coinsWinedByWord = 1;
    public int coinsToShowOneLetter = 4;
    public int coinsToSolveWord = 10;

    /// <summary>
    /// The starting balance is written only when no key exists, so later launches keep the saved
    /// coins.
    /// </summary>
    void Awake()
    {

        //create coins for the first time
        if(!ObscuredPrefs.HasKey("coinsPlayer"))
        {
            ObscuredPrefs.SetInt("coinsPlayer",startWithCoins);
        }

        //remove like button if player already clicked on it
        if(ObscuredPrefs.HasKey("clickedFacebookButton"))
        {
            Destroy(GameObject.Find("MENU").transform.Find("LikeFacebookButton").gameObject);
        }


    }

    //start method
    void Start()
    {
        updateCoin();

    }
    //update coin method will update the coin
    public void updateCoin()
    {
        coins = ObscuredPrefs.GetInt("coinsPlayer");

        // The stored level is zero-based; a stored 0 is shown as 1.
        int lvl = ObscuredPrefs.GetInt("levelWord") + 1;
        checkLevel.text = lvl.ToString();
        gameCoin.text = coins.ToString();
    }
}
