using UnityEngine;

/// <summary>
/// The words of one category and their pictures, paired by index. The GameObject's name is the
/// save-key prefix.
/// </summary>
public class Word_Database : MonoBehaviour
{
    //A "/" separates the words of a phrase
    public string[] words_List;
    public Sprite[] image;
}
