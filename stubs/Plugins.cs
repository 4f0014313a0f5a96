// Stand-ins for the UI and plug-in parts of the Unity engine that the scripts call: UnityEngine.UI,
// TextMeshPro, Odin Inspector and Anti-Cheat Toolkit. Nothing is drawn; values are only held.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour { public UnityEvent onClick = new UnityEvent(); }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour { public string text; }
}

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour { }
}

namespace CodeStage.AntiCheat.ObscuredTypes
{
    //Plain values, handed on to PlayerPrefs
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
        public static int GetInt(string key) => PlayerPrefs.GetInt(key);
        public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
    }
}
