/*
 * Plays the game through Scene.Load and Scene.Tap and checks the visible texts, pictures and saved
 * prefs. Each test starts with no prefs file, so coins and progress begin at their defaults. The
 * helpers find only active objects. At follows a child path below the first object it finds. Open
 * reloads the scene and then taps a category and a puzzle. Spell taps, for each character, the
 * first active letter button that shows it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

//One class, so the tests never share the prefs file or the scene at once
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this delete runs before each one.
    /// </summary>
    public GameTests() => File.Delete("PlayerPrefs.txt");

    static void Tap(params string[] names)
    {
        foreach (string name in names) Assert.True(Scene.Tap(name), name);
    }

    //An active object and the path below it, such as "0/Progress/Answered"
    static GameObject At(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject g = GameObject.Find(parts[0]);
        // A missing first object gives null. A missing child path throws, because Transform.Find
        // returns null.
        return parts.Length == 1 || g == null ? g : g.transform.Find(parts[1]).gameObject;
    }

    static string[] Texts(params string[] paths) =>
        paths.Select(p => At(p).GetComponent<Text>()?.text ?? At(p).GetComponent<TextMeshProUGUI>().text).ToArray();

    static GameObject[] Letters()
    {
        Transform letters = GameObject.Find("Letters").transform;
        // Game.Fill deactivates placed letters, so this count covers only letters still on offer.
        return Enumerable.Range(0, letters.childCount).Select(i => letters.GetChild(i).gameObject).Where(g => g.activeSelf).ToArray();
    }

    static void Spell(string word)
    {
        foreach (char c in word)
            Tap(Letters().First(g => g.GetComponent<Text>().text == c.ToString()).name);
    }

    static void Open(string category, string puzzle)
    {
        Scene.Load();
        Tap(category, puzzle);
    }

    [Fact]
    public void LaunchShowsCategoriesCoinsAndLevel()
    {
        Scene.Load();
        // Both categories start at 0 answered, with totals of 3 and 2 matching their word lists.
        // The expected defaults are 5 coins and level 1.
        Assert.Equal(new[] { "Words", "0", "3", "Food", "0", "2", "5", "1" }, Texts("0/Text", "0/Progress/Answered",
            "0/Progress/TotalQuestions", "1/Text", "1/Progress/Answered", "1/Progress/TotalQuestions", "Economy/Coins", "Economy/Level"));
        Assert.Equal(0, At("0/Progress/ProgressBar").GetComponent<Image>().fillAmount);
        Assert.NotNull(GameObject.Find("LikeFacebookButton"));
        Assert.Equal(0, GameObject.Find("Wrapper").transform.childCount);
    }

    [Fact]
    public void CategoryShowsNumberedGridWithAnsweredMarks()
    {
        PlayerPrefs.SetInt("Cat_Words_Database_Level_1", 1);
        Scene.Load();
        Tap("0");
        // Grid items are named by index, and their pictures follow the word order.
        Assert.Equal(new[] { "Cat", "Tree", "House" }, new[] { "0", "1", "2" }.Select(i => At(i + "/Image").GetComponent<Image>().sprite.name));
        Assert.Equal(new[] { "3" }, Texts("2/Level/Text"));
        Assert.False(At("0/Answered").activeSelf);
        Assert.True(At("1/Answered").activeSelf);
    }

    [Fact]
    public void SpellingTheWordWinsOnceAndAWrongFillNothing()
    {
        Open("1", "1");
        Assert.Equal("Ice/Cream", GameObject.Find("Picture").GetComponent<Image>().sprite.name);
        Assert.Equal(12, Letters().Length);
        // The right letters in the wrong order fill all 8 slots but do not win.
        Spell("MAERCECI");
        Assert.Null(GameObject.Find("WinWindow"));
        Tap("Slot0");
        Assert.Equal(new[] { "" }, Texts("Slot0"));
        // 12 letters minus the 8 placed leaves 4, and freeing Slot0 returns one, giving 5.
        Assert.Equal(5, Letters().Length);
        Tap("Slot1", "Slot2", "Slot3", "Slot4", "Slot5", "Slot6", "Slot7");
        Spell("ICECREAM");
        Assert.Equal(1, PlayerPrefs.GetInt("Cat_Food_Level_1"));
        // The first solve adds one coin (5 to 6) and one level (1 to 2). The slash shows as a
        // space in the question.
        Assert.Equal(new[] { "LEVEL 2", "Ice Cream", "Food", "+1", "6", "2" }, Texts("WinWindow/Level", "WinWindow/Question",
            "WinWindow/Category", "WinWindow/Reward/BonusCoin", "Economy/Coins", "Economy/Level"));

        Tap("ContinueBtn");
        Assert.True(At("1/Answered").activeSelf);
        Tap("1");
        Spell("ICECREAM");
        Assert.NotNull(GameObject.Find("WinWindow"));
        // A second solve of the same puzzle adds no coins and hides the reward.
        Assert.Null(GameObject.Find("Reward"));
        Assert.Equal(new[] { "6" }, Texts("Economy/Coins"));
    }

    [Fact]
    public void BackToTheListRemovesTheGridAndRefreshesProgress()
    {
        Open("1", "0");
        Spell("APPLE");
        Tap("ContinueBtn", "CategoryBtn");
        Assert.Equal(new[] { "1" }, Texts("1/Progress/Answered"));
        // Food has 2 words with 1 answered, so the bar fills to 0.5.
        Assert.Equal(0.5f, At("1/Progress/ProgressBar").GetComponent<Image>().fillAmount);
        Tap("0");
        // The Words grid holds only its own 3 items, so the Food grid was removed.
        Assert.Equal(3, GameObject.Find("GalleryContent").transform.childCount);
    }

    [Fact]
    public void LetterHintChargesRevealsAndLocks()
    {
        Open("0", "0");
        Spell("TA");
        Tap("HintBtn", "ShowLetterBtn", "Slot0");
        // The hint first returns T and A, then locks C into Slot0, which ignores the tap. The cost
        // is 5 - 1 = 4 coins.
        Assert.Equal(new[] { "C", "", "1" }, Texts("Slot0", "Slot1", "Economy/Coins"));
        Assert.Null(GameObject.Find("HintWindow"));

        Tap("HintBtn", "ShowLetterBtn");
        // With 1 coin left, nothing is revealed or charged, and the no-coin window opens.
        Assert.NotNull(GameObject.Find("NoCoinWindow"));
        Assert.Null(GameObject.Find("HintWindow"));
        Assert.Equal(new[] { "", "1" }, Texts("Slot1", "Economy/Coins"));
    }

    [Fact]
    public void SolveNeedsItsCostThenSolves()
    {
        Open("0", "2");
        Tap("SolveBtn", "SolveWordBtn");
        Assert.NotNull(GameObject.Find("NoCoinWindow"));
        Assert.Null(GameObject.Find("WinWindow"));

        // Setting 10 coins lets the solve go through. It leaves 1 coin, so the solve costs 9.
        ObscuredPrefs.SetInt("coinsPlayer", 10);
        Tap("CloseBtn", "SolveBtn", "SolveWordBtn");
        Assert.Equal(new[] { "House", "1" }, Texts("WinWindow/Question", "Economy/Coins"));
    }

    [Fact]
    public void LaterLaunchKeepsProgress()
    {
        Open("0", "0");
        Spell("CAT");
        Scene.Load();
        // A fresh Load reads the solve back from the prefs file.
        Assert.Equal(new[] { "6", "2", "1" }, Texts("Economy/Coins", "Economy/Level", "0/Progress/Answered"));
        Assert.Equal("Cat", GameObject.Find("Wrapper").transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite.name);

        ObscuredPrefs.SetInt("clickedFacebookButton", 1);
        Scene.Load();
        // With "clickedFacebookButton" set, the button is gone after loading.
        Assert.Null(GameObject.Find("LikeFacebookButton"));
    }

    [Fact]
    public void RewardButtonShowsTheAmount()
    {
        Scene.Load();
        Tap("RewardBtn");
        Assert.Equal(new[] { "+25" }, Texts("Amount"));
    }
}
