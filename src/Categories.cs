using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using UnityEngine.Events;

/// <summary>
/// Drives three views: the category list, one category's numbered puzzle grid and the game window.
/// Solved flags are keyed by each database's GameObject name, so renaming that object loses saved
/// progress.
/// </summary>
public class Categories : SerializedMonoBehaviour {
    #region GameObject declarations

    //Game Object for the Game
  [Header("Game")]
      public Game theGame;
      public GameObject gameWindow;

    //Game Object for Categories
    [Header("Database")]
    public List<CategoryProperty> Cats;
    GameObject[] CategoryItems;
    public GameObject[] GalleryItems;

    //GameObject for the Category List
    [Header("Categories")]
    public GameObject CategoryWindow;
    public GameObject CategoryContainer;
    public GameObject CategoryPrefab;
    public Text totalQuiz;
    public Text solveQuiz;
    public Text Coin;

    //Game Object for the Quiz Selection
    [Header("Category Select")]
    public GameObject GalleryContainer;
    public GameObject GalleryContent;
    public GameObject GalleryPrefab;

    //Game Object for Game Window
    [Header("Game WIndow")]
    public GameObject GameWindow;

    //Object for Header Buttons
    [Header("Header Buttons")]
    public GameObject CategoryBtn;
    public GameObject BackBtn;
    public GameObject SettingsBtn;
    #endregion


    /// <summary>
    /// CategoryItems must be sized before SetCategoriesItem, which fills it by index.
    /// </summary>
    private void Awake(){

         //Create Categories Item based on the number of Category found in the database
         CategoryItems = new GameObject[Cats.Count];

         //Set the Category in the Item
         SetCategoriesItem();
     }

     /// <summary>
     /// A puzzle counts as solved only when its key holds 1; missing keys read as 0. percent is a
     /// 0–1 fraction for fillAmount, e.g. 3 solved of 12 gives 0.25.
     /// </summary>
     public void GetProgress(int db, out float numsolved, out float numquiz, out float percent){
    
         //Get Total number of Quizes
         numquiz = Cats[db].Databases.words_List.Length;
         numsolved = 0;
         percent = 0;
         
         for(int i = 0; i < numquiz; i++){
    
             //Get the Saved number of Solved Quiz in the Category
             int levelSolved = PlayerPrefs.GetInt("Cat_" + Cats[db].Databases.gameObject.name + "_Level_" + i);
    
             //Increment the Numsolve if .. levelSolved is Solve
             if(levelSolved == 1){
                 numsolved += 1;
             }
         }
    
         //Set the Percentage of Solved Quiz in teh Category
         percent = numsolved / numquiz;
     }

     //Loop to get the Number of Category Exist in the Game
     public void SetCategoriesItem(){
         WindowSetter("Category");
    
         for(int i = 0; i < Cats.Count; i++){
    
             //Create a Category Item Based on the Number of Category
             CategoryItems[i] = Instantiate(CategoryPrefab.gameObject, transform.position, transform.rotation);
             // Assigning parent keeps the world transform, so scale and position are reset to
             // local values under the container.
             CategoryItems[i].transform.parent = CategoryContainer.transform;
             CategoryItems[i].transform.localScale = new Vector3(1, 1, 1);
             CategoryItems[i].transform.localPosition = new Vector3(1, 1, 0);
         }
    
         for(int j = 0; j < Cats.Count; j++){
             
             //Set the Name of the GameObject same as the Index
             CategoryItems[j].name = j.ToString();
             // Copy of the loop variable for the listener; capturing j directly would make every
             // button pass Cats.Count.
             int index = j;
    
             //Set the Category Name in the Text
             CategoryItems[j].transform.Find("Image").GetComponent<Image>().enabled = true;
             CategoryItems[j].transform.Find("Image").GetComponent<Image>().sprite = Cats[j].CategortyBG;
    
             CategoryItems[j].transform.Find("Text").GetComponent<Text>().enabled = true;
             CategoryItems[j].transform.Find("Text").GetComponent<Text>().text = Cats[j].CategoryName;
    
             CategoryItems[j].GetComponent<Button>().enabled = true;
             CategoryItems[j].GetComponent<Button>().onClick.AddListener(() => {
                     SelectCategory(index);
            });
        }

        // Runs after all tiles exist, since it looks up their Progress children by index.
        SetProgress();

     }

     /// <summary>
     /// Rereads PlayerPrefs on each call, so it can refresh the counters after a puzzle is solved.
     /// </summary>
     public void SetProgress(){
    
         for(int i = 0; i < Cats.Count; i++){
    
             float numsolved = 0;
             float numquiz = 0; 
             float percent = 0;
    
             GetProgress(i, out numsolved, out numquiz, out percent);
    
             CategoryItems[i].transform.Find("Progress/Answered").GetComponent<Text>().text = numsolved.ToString();
             CategoryItems[i].transform.Find("Progress/TotalQuestions").GetComponent<Text>().text = numquiz.ToString();
             CategoryItems[i].transform.Find("Progress/ProgressBar").GetComponent<Image>().fillAmount = percent;
         }
     }


     //Select Quiz based on the Selected Category from the Category List
     public void SelectCategory(int j){

         //Save the Value of the Selected Category
         PlayerPrefs.SetInt("InCategory", j);

         //Show the Quiz Selection Window
         WindowSetter("SelectedCategory");
    
         //Get the Size of the Quiz Based on the Quiz
         int size = Cats[j].Databases.words_List.Length;
    
         //Initialize Gallery Item Size
         GalleryItems = new GameObject[size];
    
         // Earlier grid items are not removed here; DestroySelectedCategory must run before
         // another category is opened or the grids stack up.
         for(int i = 0; i < size; i++){
             
            //Create Gallery Item based on Size
            GalleryItems[i] = Instantiate(GalleryPrefab.gameObject, transform.position, transform.rotation);
            GalleryItems[i].transform.parent = GalleryContent.transform;
            GalleryItems[i].transform.localScale = new Vector3(1, 1, 1);
            GalleryItems[i].transform.localPosition = new Vector3(1, 1, 0);
        }
    
        for(int x = 0; x < size; x++){
         // Databases.image needs at least as many entries as words_List, paired by index.
         Sprite sprite = Cats[j].Databases.image[x];
         //Set the Gallery Item Index
         GalleryItems[x].name = x.ToString();
         int index = x;
    
         //Set the Icon of the Quiz Selection
         GalleryItems[x].transform.Find("Image").GetComponent<Image>().enabled = true;
         GalleryItems[x].transform.Find("Image").GetComponent<Image>().sprite = sprite;

         // The label is one-based while save keys use the zero-based index.
         GalleryItems[x].transform.Find("Level/Text").GetComponent<Text>().text = (x+1).ToString();
    
          //Set the Button Selection to Start the Quiz Selected
         GalleryItems[x].GetComponent<Button>().onClick.AddListener(() => {
             SetGame(j, index);
            });
    
         // CheckWin reads "InCategory", which is why it is saved at the top of this method.
         CheckWin(index);
        }
    }

    //Loop to check If the level is already Solve
    public void CheckWin(int index){

        //Check the Level based on the Number in Index
        int CatNum = PlayerPrefs.GetInt("InCategory");
        // This key format must match the one in GetProgress.
        int levelSolved = PlayerPrefs.GetInt("Cat_"+ Cats[CatNum].Databases.gameObject.name + "_Level_" + index);

        //Set the Click For Won Level
        if(levelSolved == 1){
                // Each grid prefab needs a QuizItem with Answered assigned.
                GalleryItems[index].GetComponent<QuizItem>().Answered.SetActive(true);
        } else {
                GalleryItems[index].GetComponent<QuizItem>().Answered.SetActive(false);
        }
    }

    //Set the Game
    public void SetGame(int db, int dbLevel){
        WindowSetter("Game");
        theGame.SetQuiz(db, dbLevel);
    }

    /// <summary>
    /// Shows one window and hides the other two; an unrecognised view name changes nothing.
    /// </summary>
    public void WindowSetter(string view){
        if(view == "Category"){
            //Swtich WIndow to Category
            CategoryWindow.SetActive(true);
            GalleryContainer.SetActive(false);
            gameWindow.SetActive(false);

            //Set Button
            SettingsBtn.SetActive(true);
            BackBtn.SetActive(false);
            CategoryBtn.SetActive(false);
        }

        if(view == "SelectedCategory"){
            //Swtich WIndow to Quiz Selection
            GalleryContainer.SetActive(true);
            CategoryWindow.SetActive(false);
            gameWindow.SetActive(false);

            //Set Button
            SettingsBtn.SetActive(false);
            BackBtn.SetActive(false);
            CategoryBtn.SetActive(true);
            // Only this view resets the quiz held by theGame.
            theGame.ResetQuiz();
        }

        if(view == "Game"){
            //Swtich WIndow to Game
            GalleryContainer.SetActive(false);
            CategoryWindow.SetActive(false);
            gameWindow.SetActive(true);

            //Set Button
            SettingsBtn.SetActive(false);
            BackBtn.SetActive(true);
            CategoryBtn.SetActive(false);
        }
    }

    /// <summary>
    /// The array keeps references to the destroyed items until SelectCategory replaces it.
    /// </summary>
    public void DestroySelectedCategory(){
      //Destroy the List of Quiz from a Specific Category
        for (int i = 0; i < GalleryItems.Length; i++){
            Destroy(GalleryItems[i].gameObject);
        }
    }


    /// <summary>
    /// One entry per category; the Databases GameObject name is the save-key prefix.
    /// </summary>
    public class CategoryProperty {
      public Word_Database Databases;
      public Sprite CategortyBG;
      public string CategoryName;

  }


}
