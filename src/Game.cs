using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One puzzle: its picture, an answer slot a letter of the word, and letter buttons to spell it.
/// </summary>
public class Game : MonoBehaviour
{
    [Header("Managers")]
    public Categories categories;
    public Economy economy;
    public Win win;

    [Header("Quiz GUI")]
    public Image picture;
    public GameObject slotContainer;
    public GameObject slotPrefab;
    public GameObject letterContainer;
    public GameObject letterPrefab;

    //Letter buttons hold at least this many letters
    const int lettersCount = 12;

    int db;
    int dbLevel;
    string word;
    GameObject[] slots = new GameObject[0];
    GameObject[] filledBy;
    bool[] revealed;
    List<GameObject> letters = new List<GameObject>();
    System.Random random = new System.Random();

    public void SetQuiz(int db, int dbLevel)
    {
        this.db = db;
        this.dbLevel = dbLevel;
        picture.sprite = categories.Cats[db].Databases.image[dbLevel];

        //"/" gets no slot
        word = categories.Cats[db].Databases.words_List[dbLevel].Replace("/", "").ToUpper();
        slots = new GameObject[word.Length];
        filledBy = new GameObject[word.Length];
        revealed = new bool[word.Length];
        for (int i = 0; i < word.Length; i++)
        {
            int index = i;
            slots[i] = Create(slotPrefab, slotContainer, "Slot" + i, "");
            slots[i].GetComponent<Button>().onClick.AddListener(() => TakeBack(index));
        }

        //The word's letters plus random letters, shuffled
        List<char> pool = word.ToList();
        while (pool.Count < lettersCount)
        {
            pool.Add((char)('A' + random.Next(26)));
        }
        letters = pool.OrderBy(c => random.Next()).Select((c, i) => Create(letterPrefab, letterContainer, "Letter" + i, c.ToString())).ToList();
        foreach (GameObject letter in letters)
        {
            letter.GetComponent<Button>().onClick.AddListener(() => PlaceLetter(letter));
        }
    }

    GameObject Create(GameObject prefab, GameObject container, string name, string text)
    {
        GameObject g = Instantiate(prefab, container.transform.position, container.transform.rotation);
        g.transform.SetParent(container.transform, false);
        g.name = name;
        g.GetComponent<Text>().text = text;
        return g;
    }

    //Put the letter into the first empty slot
    void PlaceLetter(GameObject letter)
    {
        int i = Array.IndexOf(filledBy, null);
        if (i >= 0)
        {
            Fill(i, letter);
            CheckAnswer();
        }
    }

    void Fill(int i, GameObject letter)
    {
        filledBy[i] = letter;
        slots[i].GetComponent<Text>().text = letter.GetComponent<Text>().text;
        letter.SetActive(false);
    }

    //Give the slot's letter back to its button; a revealed letter stays
    void TakeBack(int i)
    {
        if (filledBy[i] != null && !revealed[i])
        {
            filledBy[i].SetActive(true);
            filledBy[i] = null;
            slots[i].GetComponent<Text>().text = "";
        }
    }

    //Solved once the slots spell the word
    void CheckAnswer()
    {
        if (string.Concat(slots.Select(s => s.GetComponent<Text>().text)) != word)
        {
            return;
        }
        // The key format must match the one in Categories.GetProgress.
        string key = "Cat_" + categories.Cats[db].Databases.gameObject.name + "_Level_" + dbLevel;
        bool firstTime = PlayerPrefs.GetInt(key) != 1;
        if (firstTime)
        {
            PlayerPrefs.SetInt(key, 1);
            ObscuredPrefs.SetInt("coinsPlayer", ObscuredPrefs.GetInt("coinsPlayer") + economy.coinsWinedByWord);
            ObscuredPrefs.SetInt("levelWord", ObscuredPrefs.GetInt("levelWord") + 1);
        }
        economy.updateCoin();
        win.bonusCoin.text = "+" + economy.coinsWinedByWord;
        win.gameObject.SetActive(true);
        win.WinValues(db, dbLevel, firstTime);
    }

    //Take the hint's cost and the letters the player placed
    void Pay(int cost)
    {
        ObscuredPrefs.SetInt("coinsPlayer", ObscuredPrefs.GetInt("coinsPlayer") - cost);
        economy.updateCoin();
        for (int i = 0; i < slots.Length; i++)
        {
            TakeBack(i);
        }
    }

    //Put the right letter, from its button, into the slot and lock it there
    void Reveal(int i)
    {
        Fill(i, letters.First(l => l.activeSelf && l.GetComponent<Text>().text == word[i].ToString()));
        revealed[i] = true;
    }

    public void HelperShowLetter()
    {
        Pay(economy.coinsToShowOneLetter);
        int i = Array.IndexOf(revealed, false);
        if (i >= 0)
        {
            Reveal(i);
            CheckAnswer();
        }
    }

    public void HelperSolve()
    {
        Pay(economy.coinsToSolveWord);
        for (int i = Array.IndexOf(revealed, false); i >= 0; i = Array.IndexOf(revealed, false))
        {
            Reveal(i);
        }
        CheckAnswer();
    }

    //Remove the slots and letters and close the Win window
    public void ResetQuiz()
    {
        foreach (GameObject g in slots.Concat(letters))
        {
            Destroy(g);
        }
        slots = new GameObject[0];
        letters.Clear();
        win.gameObject.SetActive(false);
    }
}
