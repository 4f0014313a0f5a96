// The start: loads the scene, prints the screen, then takes typed taps, one a line.
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main()
    {
        // Load builds every object and runs all Awake and Start methods before the first print, so
        // the screen already shows the loaded progress.
        Scene.Load();
        Scene.Roots.ForEach(root => Print(root.transform, 0));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Only a line of the form "tap name" is accepted. Substring(4) drops the prefix, so
            // "tap 0" presses the active object named "0". Scene.Tap returns false when no active
            // object of that name has a Button.
            if (!line.StartsWith("tap ") || !Scene.Tap(line.Substring(4).Trim()))
                Console.WriteLine("Unknown command or name: " + line);
            else
            {
                Console.WriteLine("----");
                Scene.Roots.ForEach(root => Print(root.transform, 0));
            }
        }
    }

    //Every active object that shows something, indented by depth; [name] marks a button
    static void Print(Transform t, int depth)
    {
        GameObject g = t.gameObject;
        // Returning here also skips the children, so an inactive window hides its whole subtree.
        if (!g.activeSelf) return;
        string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.text;
        Image image = g.GetComponent<Image>();
        string line = (text != null ? " \"" + text + "\"" : "") + (image != null ? " picture:" + (image.sprite?.name ?? "none") : "")
            + (image?.fillAmount < 1 ? " fill:" + Math.Round(image.fillAmount, 2) : "");
        if (g.GetComponent<Button>() != null) Console.WriteLine(new string(' ', 2 * depth) + "[" + g.name + "]" + line);
        else if (line != "") Console.WriteLine(new string(' ', 2 * depth) + g.name + line);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1);
    }
}
