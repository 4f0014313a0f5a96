using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Gallery : MonoBehaviour
{
    // Variable to get Level, Start Value and Sets
    private int lvl ;
    private int setgallery;
    private int startval;

    //Declare Gamebjects
    public GameObject Wrapper;
    public GameObject item;
    //Declare Database Objects
    private Word_Database wordDB;

    // Start is called before the first frame update
    void Start()
    {
        wordDB = GameObject.Find ("Words_Database").GetComponent<Word_Database>();

        lvl = ObscuredPrefs.GetInt("levelWord");
        ShowGallery();
        Debug.Log(startval);
    }

    //Loop to show the images of the last solved levels, up to twenty
    void ShowGallery()
    {
        // Shows at most the twenty images just below lvl: a stored 25 shows indices 5 to 24; below
        // 20, the start stays 0.
        if(lvl > 19)
        {
            startval = lvl - 20;
        }
        for(int i = startval; i < lvl; i++)
        {
            GameObject g = Instantiate(item, transform.position, transform.rotation);
            // false keeps the prefab's local layout under the UI parent instead of its world
            // transform.
            g.transform.SetParent(Wrapper.transform, false);
            g.transform.GetChild(0).GetComponent<Image>().sprite = wordDB.image[i];
        }
    }
}
