// The engine's part: builds the one scene the scripts expect, as the editor would hold it, then
// calls every MonoBehaviour's Awake and Start as the engine does when a scene loads.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public static class Scene
{
    /// <summary>
    /// Holds the parentless objects made through Make, which are the windows, databases and prefab
    /// holder. The next Load destroys them.
    /// </summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();
    /// <summary>
    /// Holds every script added through Add, in creation order. Load calls Awake and then Start on
    /// each of them in this order.
    /// </summary>
    static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    public static void Load()
    {
        // On a reload, the old roots leave the scene so that GameObject.Find stops seeing them.
        // Clearing behaviours keeps old scripts from getting Awake again.
        Roots.ForEach(Object.Destroy);
        Roots.Clear();
        behaviours.Clear();
        // The object's name is the save-key prefix, so a solved Cat is saved as
        // "Cat_Words_Database_Level_0". "Ice/Cream" becomes the eight-slot answer ICECREAM.
        Word_Database words = Database("Words_Database", "Cat", "Tree", "House");
        Word_Database food = Database("Food", "Apple", "Ice/Cream");

        //Prefabs sit under an inactive holder
        GameObject prefabs = Make("Prefabs", null);
        // GameObject.Find skips inactive subtrees. This keeps prefab children named "Image" or
        // "Tile" from matching a tap or a lookup.
        prefabs.SetActive(false);
        // These child names form the paths the tests read, such as "0/Progress/Answered" on a
        // copied item.
        GameObject categoryPrefab = Add<Button>("CategoryItem", prefabs).gameObject;
        Add<Image>("Image", categoryPrefab);
        Add<Text>("Text", categoryPrefab);
        GameObject progress = Make("Progress", categoryPrefab);
        Add<Text>("Answered", progress);
        Add<Text>("TotalQuestions", progress);
        Add<Image>("ProgressBar", progress);
        QuizItem gridPrefab = Add<QuizItem>("GridItem", prefabs);
        gridPrefab.gameObject.AddComponent<Button>();
        Add<Image>("Image", gridPrefab.gameObject);
        Add<Text>("Text", Make("Level", gridPrefab.gameObject));
        // Answered points into the prefab. Instantiate remaps it to the matching child of each
        // copy.
        gridPrefab.Answered = Add<Image>("Answered", gridPrefab.gameObject).gameObject;
        Text tilePrefab = Add<Text>("Tile", prefabs);
        tilePrefab.gameObject.AddComponent<Button>();
        GameObject galleryPrefab = Make("GalleryItem", prefabs);
        Add<Image>("Image", galleryPrefab);

        GameObject canvas = Make("Canvas", null);
        // The order of these Add calls is the order in which their Awake and Start run.
        Categories categories = Add<Categories>("Categories", canvas);
        Game game = Add<Game>("GameWindow", canvas);
        Win win = Add<Win>("WinWindow", canvas);
        Window_Hint hint = Add<Window_Hint>("HintWindow", canvas);
        Window_Solve solve = Add<Window_Solve>("SolveWindow", canvas);
        GameObject noCoin = Make("NoCoinWindow", canvas);
        Window_HintReward reward = Add<Window_HintReward>("HintRewardWindow", canvas);
        Economy economy = Add<Economy>("Economy", canvas);

        GameObject header = Make("Header", canvas);
        // UnityEvent invokes listeners in the order they were added. The selected grid is
        // destroyed first, then the category window is shown, then progress is recomputed.
        categories.CategoryBtn = Button("CategoryBtn", header, categories.DestroySelectedCategory, () => categories.WindowSetter("Category"), categories.SetProgress);
        categories.BackBtn = Button("BackBtn", header, () => categories.WindowSetter("SelectedCategory"));
        categories.SettingsBtn = Button("SettingsBtn", header);
        categories.Cats = new List<Categories.CategoryProperty> { Category(words, "Words"), Category(food, "Food") };
        categories.CategoryWindow = Make("CategoryWindow", categories.gameObject);
        categories.CategoryContainer = Make("CategoryContainer", categories.CategoryWindow);
        categories.CategoryPrefab = categoryPrefab;
        categories.GalleryContainer = Make("GalleryContainer", categories.gameObject);
        categories.GalleryContent = Make("GalleryContent", categories.GalleryContainer);
        categories.GalleryPrefab = gridPrefab.gameObject;
        categories.gameWindow = categories.GameWindow = game.gameObject;
        categories.theGame = game;

        game.categories = categories;
        game.economy = economy;
        game.win = win;
        game.picture = Add<Image>("Picture", game.gameObject);
        game.slotContainer = Make("Slots", game.gameObject);
        game.letterContainer = Make("Letters", game.gameObject);
        // A single tile prefab serves as both answer slot and letter button. Game.Create sets its
        // text.
        game.slotPrefab = game.letterPrefab = tilePrefab.gameObject;
        Button("HintBtn", game.gameObject, () => hint.gameObject.SetActive(true));
        Button("SolveBtn", game.gameObject, () => solve.gameObject.SetActive(true));

        win.GetCat = categories;
        win.game = game;
        win.level = Add<TextMeshProUGUI>("Level", win.gameObject);
        win.questiontitle = Add<TextMeshProUGUI>("Question", win.gameObject);
        win.Category = Add<Text>("Category", win.gameObject);
        win.econObject = Make("Reward", win.gameObject);
        win.bonusCoin = Add<Text>("BonusCoin", win.econObject);
        Button("ContinueBtn", win.gameObject, () => categories.WindowSetter("SelectedCategory"));
        hint.game = solve.game = game;
        hint.noCoinWindow = solve.noCoinWindow = noCoin;
        solve.wordDB = words;
        Button("ShowLetterBtn", hint.gameObject, hint.ShowLetterHint);
        Button("SolveWordBtn", solve.gameObject, solve.SolveQuiz);
        Add<Text>("Message", noCoin).text = "Not enough coins";
        Button("CloseBtn", noCoin, () => noCoin.SetActive(false));
        reward.amount = Add<Text>("Amount", reward.gameObject);
        // Two listeners run in turn: the window opens, then it receives the amount "25", which the
        // test expects as "+25".
        Button("RewardBtn", canvas, () => reward.gameObject.SetActive(true), () => reward.SetRewardAmount("25"));
        // These windows are deactivated only after their contents are built. Until a script
        // activates a window, nothing inside it, such as ContinueBtn, can be found or tapped.
        foreach (GameObject window in new[] { win.gameObject, hint.gameObject, solve.gameObject, noCoin, reward.gameObject })
            window.SetActive(false);

        economy.gameCoin = Add<Text>("Coins", economy.gameObject);
        economy.checkLevel = Add<Text>("Level", economy.gameObject);
        Button("LikeFacebookButton", Make("MENU", canvas));
        Gallery gallery = Add<Gallery>("Gallery", canvas);
        gallery.Wrapper = Make("Wrapper", gallery.gameObject);
        gallery.item = galleryPrefab;

        //As in the engine, an exception is logged and the other scripts go on
        foreach (string message in new[] { "Awake", "Start" })
            foreach (MonoBehaviour behaviour in behaviours)
                try { behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null); }
                catch (TargetInvocationException e) { Debug.Log(behaviour.GetType().Name + "." + message + ": " + e.InnerException.Message); }
    }

    //Presses the Button on the active object of that name
    public static bool Tap(string name)
    {
        // The search is depth-first from the roots in creation order, so a repeated name such as
        // "Level" presses the first active match.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        button?.onClick.Invoke();
        // A Button with no listeners, such as SettingsBtn, still counts as a successful tap.
        return button != null;
    }

    static GameObject Make(string name, GameObject parent)
    {
        var g = new GameObject(name);
        // Parentless objects are recorded so the next Load can remove them.
        if (parent == null) Roots.Add(g);
        else g.transform.SetParent(parent.transform, false);
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        // Only components added here get Awake and Start. Buttons attached with AddComponent are
        // not recorded.
        T behaviour = Make(name, parent).AddComponent<T>();
        behaviours.Add(behaviour);
        return behaviour;
    }

    static GameObject Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Add<Button>(name, parent);
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button.gameObject;
    }

    //Blank placeholder pictures named after the words
    static Word_Database Database(string name, params string[] words)
    {
        Word_Database database = Add<Word_Database>(name, null);
        database.words_List = words;
        // Each word gets an empty Sprite named after it, with the slash kept. The picture of
        // "Ice/Cream" is named "Ice/Cream".
        database.image = System.Array.ConvertAll(words, w => new Sprite { name = w });
        return database;
    }

    /// <summary>
    /// The background sprite is named after the category plus "BG", for example "WordsBG".
    /// </summary>
    static Categories.CategoryProperty Category(Word_Database database, string name) =>
        new Categories.CategoryProperty { Databases = database, CategortyBG = new Sprite { name = name + "BG" }, CategoryName = name };
}
