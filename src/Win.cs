/*
 * Fills the level-complete panel: shows the one-based level number, the category name and the
 * solved entry with slashes turned to spaces, then shows or hides the coin reward.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class Win : MonoBehaviour
{
    public Categories GetCat;

    public TextMeshProUGUI level;
    public TextMeshProUGUI questiontitle;
    public Text bonusCoin;
    public Text Category;
    public Game game;

    public GameObject econObject;
    int coins;



    public void WinValues(int db, int dbLevel,bool wincoin)
    {

        // dbLevel is zero-based, so index 0 shows LEVEL 1.
        level.text = "LEVEL " + (dbLevel + 1);


        string ques = GetCat.Cats[db].Databases.words_List[dbLevel];
        Category.text = GetCat.Cats[db].Databases.gameObject.name;
        ques = ques.Replace("/", " ");
        questiontitle.text = ques;

        GetCat.CheckWin(dbLevel);




        if (!wincoin)
        {
            econObject.SetActive(false);
        }
        else
        {
            econObject.SetActive(true);
        }

    }
}
