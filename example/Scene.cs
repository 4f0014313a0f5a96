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
    public static readonly List<GameObject> Roots = new List<GameObject>();
    static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    public static void Load()
    {
        Roots.ForEach(Object.Destroy);
        Roots.Clear();
        behaviours.Clear();

        Word_Database words = Database("Words_Database", "Cat", "Tree", "House");
        Word_Database food = Database("Food", "Apple", "Ice/Cream");

        //Prefabs sit under an inactive holder
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        GameObject categoryPrefab = Make("CategoryItem", prefabs);
        Add<Button>(categoryPrefab);
        Add<Image>(Make("Image", categoryPrefab));
        Label("Text", categoryPrefab);
        GameObject progress = Make("Progress", categoryPrefab);
        Label("Answered", progress);
        Label("TotalQuestions", progress);
        Add<Image>(Make("ProgressBar", progress));
        GameObject gridPrefab = Make("GridItem", prefabs);
        Add<Button>(gridPrefab);
        Add<Image>(Make("Image", gridPrefab));
        Label("Text", Make("Level", gridPrefab));
        QuizItem quizItem = Add<QuizItem>(gridPrefab);
        quizItem.Answered = Make("Answered", gridPrefab);
        Add<Image>(quizItem.Answered);
        //Answer slots and letter buttons
        GameObject tilePrefab = Make("Tile", prefabs);
        Add<Button>(tilePrefab);
        Add<Text>(tilePrefab);
        GameObject galleryPrefab = Make("GalleryItem", prefabs);
        Add<Image>(Make("Image", galleryPrefab));

        GameObject canvas = Make("Canvas", null);
        Categories categories = Add<Categories>(Make("Categories", canvas));
        Game game = Add<Game>(Make("GameWindow", canvas));
        Win win = Add<Win>(Window("WinWindow", canvas));
        Window_Hint hint = Add<Window_Hint>(Window("HintWindow", canvas));
        Window_Solve solve = Add<Window_Solve>(Window("SolveWindow", canvas));
        GameObject noCoin = Window("NoCoinWindow", canvas);
        Window_HintReward reward = Add<Window_HintReward>(Window("HintRewardWindow", canvas));
        Economy economy = Add<Economy>(Make("Economy", canvas));

        //Header buttons
        GameObject header = Make("Header", canvas);
        categories.CategoryBtn = Button("CategoryBtn", header, categories.DestroySelectedCategory, () => categories.WindowSetter("Category"), categories.SetProgress);
        categories.BackBtn = Button("BackBtn", header, () => categories.WindowSetter("SelectedCategory"));
        categories.SettingsBtn = Button("SettingsBtn", header);

        //Categories and their views
        categories.Cats = new List<Categories.CategoryProperty> {
            new Categories.CategoryProperty { Databases = words, CategortyBG = new Sprite { name = "WordsBG" }, CategoryName = "Words" },
            new Categories.CategoryProperty { Databases = food, CategortyBG = new Sprite { name = "FoodBG" }, CategoryName = "Food" },
        };
        categories.CategoryWindow = Make("CategoryWindow", categories.gameObject);
        categories.CategoryContainer = Make("CategoryContainer", categories.CategoryWindow);
        categories.CategoryPrefab = categoryPrefab;
        categories.GalleryContainer = Make("GalleryContainer", categories.gameObject);
        categories.GalleryContent = Make("GalleryContent", categories.GalleryContainer);
        categories.GalleryPrefab = gridPrefab;
        categories.gameWindow = categories.GameWindow = game.gameObject;
        categories.theGame = game;

        //The game window
        game.categories = categories;
        game.economy = economy;
        game.win = win;
        game.picture = Add<Image>(Make("Picture", game.gameObject));
        game.slotContainer = Make("Slots", game.gameObject);
        game.slotPrefab = tilePrefab;
        game.letterContainer = Make("Letters", game.gameObject);
        game.letterPrefab = tilePrefab;
        Button("HintBtn", game.gameObject, () => hint.gameObject.SetActive(true));
        Button("SolveBtn", game.gameObject, () => solve.gameObject.SetActive(true));

        //Windows
        win.GetCat = categories;
        win.game = game;
        win.level = Add<TextMeshProUGUI>(Make("Level", win.gameObject));
        win.questiontitle = Add<TextMeshProUGUI>(Make("Question", win.gameObject));
        win.Category = Label("Category", win.gameObject);
        win.econObject = Make("Reward", win.gameObject);
        win.bonusCoin = Label("BonusCoin", win.econObject);
        Button("ContinueBtn", win.gameObject, () => categories.WindowSetter("SelectedCategory"));
        hint.game = solve.game = game;
        hint.noCoinWindow = solve.noCoinWindow = noCoin;
        solve.wordDB = words;
        Button("ShowLetterBtn", hint.gameObject, hint.ShowLetterHint);
        Button("SolveWordBtn", solve.gameObject, solve.SolveQuiz);
        Label("Message", noCoin).text = "Not enough coins";
        Button("CloseBtn", noCoin, () => noCoin.SetActive(false));
        reward.amount = Label("Amount", reward.gameObject);
        Button("RewardBtn", canvas, () => reward.gameObject.SetActive(true), () => reward.SetRewardAmount("25"));

        //Economy, menu and gallery
        economy.gameCoin = Label("Coins", economy.gameObject);
        economy.checkLevel = Label("Level", economy.gameObject);
        Button("LikeFacebookButton", Make("MENU", canvas));
        Gallery gallery = Add<Gallery>(Make("Gallery", canvas));
        gallery.Wrapper = Make("Wrapper", gallery.gameObject);
        gallery.item = galleryPrefab;

        foreach (string message in new[] { "Awake", "Start" })
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }

    //Presses the Button on the active object of that name
    public static bool Tap(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        button?.onClick.Invoke();
        return button != null;
    }

    static GameObject Make(string name, GameObject parent)
    {
        var g = new GameObject(name);
        if (parent == null) Roots.Add(g);
        else g.transform.SetParent(parent.transform, false);
        return g;
    }

    static T Add<T>(GameObject g) where T : MonoBehaviour, new()
    {
        T behaviour = g.AddComponent<T>();
        behaviours.Add(behaviour);
        return behaviour;
    }

    static Text Label(string name, GameObject parent) => Add<Text>(Make(name, parent));

    static GameObject Window(string name, GameObject parent)
    {
        GameObject window = Make(name, parent);
        window.SetActive(false);
        return window;
    }

    static GameObject Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        Button button = Add<Button>(Make(name, parent));
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button.gameObject;
    }

    //Blank placeholder pictures named after the words
    static Word_Database Database(string name, params string[] words)
    {
        Word_Database database = Add<Word_Database>(Make(name, null));
        database.words_List = words;
        database.image = System.Array.ConvertAll(words, w => new Sprite { name = w });
        return database;
    }
}
