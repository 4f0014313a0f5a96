// The start: loads the scene, prints the screen, then takes typed taps, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        PrintScreen();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("tap ") && Scene.Tap(line.Substring(4).Trim()))
                PrintScreen();
            else
                Console.WriteLine("Unknown command or name: " + line);
        }
    }

    static void PrintScreen()
    {
        Console.WriteLine("----");
        Scene.Roots.ForEach(root => Print(root.transform, 0));
    }

    //Every active object that shows something, indented by depth
    static void Print(Transform t, int depth)
    {
        GameObject g = t.gameObject;
        if (!g.activeSelf) return;
        Text text = g.GetComponent<Text>();
        TextMeshProUGUI tmp = g.GetComponent<TextMeshProUGUI>();
        Image image = g.GetComponent<Image>();
        string line = (g.GetComponent<Button>() != null ? "[" + g.name + "]" : g.name)
            + (text != null ? " \"" + text.text + "\"" : "")
            + (tmp != null ? " \"" + tmp.text + "\"" : "")
            + (image != null ? " picture:" + (image.sprite?.name ?? "none") : "")
            + (image != null && image.fillAmount < 1 ? " fill:" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "");
        if (text != null || tmp != null || image != null || g.GetComponent<Button>() != null)
            Console.WriteLine(new string(' ', 2 * depth) + line);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1);
    }
}
