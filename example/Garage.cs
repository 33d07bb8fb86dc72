// The start: does the engine's part for the garage scene. It builds the scene as its scene file
// would, wakes and starts it, then clicks the WheelChanger button named on each line of input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Garage
{
    /// <summary>
    /// Set only by Build, so Show reads the coins of the menu from the latest build.
    /// </summary>
    static SelectionMenu menu;

    public static WheelChanger Build()
    {
        // Loading clears the scene list, so objects from an earlier Build are gone before the new
        // ones are added.
        SceneManager.LoadScene("Garage");
        // AddComponent runs Awake at once, so the coins are read from PlayerPrefs here, and prefs
        // must be written before Build.
        menu = new GameObject { tag = "GameController" }.AddComponent<SelectionMenu>();
        // The single sound has a clip named Button, so Play("Button") finds it.
        new GameObject().AddComponent<AudioManager>().sounds = new[] { new AudioSource { clip = new AudioClip { name = "Button" } } };
        GameObject garage = new GameObject();
        WheelChanger changer = garage.AddComponent<WheelChanger>();
        // Gives sprites Wheel0 to Wheel4, whose names Show prints.
        changer.wheelSprites = Sprites("Wheel", 5);
        changer.colors = Sprites("Paint", 3);
        // One price per paint, matched by index with colors: Paint1 costs 15 and Paint2 costs 40.
        changer.paintPrice = new[] { 0, 15, 40 };
        changer.frontWheel = new SpriteRenderer();
        changer.backWheel = new SpriteRenderer();
        changer.carBody = new SpriteRenderer();
        changer.wheelButtonText = new Text();
        changer.paintButtonText = new Text();
        // SendMessage calls Start at once, private or not, so every field above must already be
        // set.
        garage.SendMessage("Start");
        return changer;
    }

    static Sprite[] Sprites(string name, int count) =>
        Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    /// <summary>
    /// A text that is still null prints as nothing between its quotes, as in wheel button ''.
    /// </summary>
    public static string Show(WheelChanger c) =>
        $"wheels {c.frontWheel.sprite.name} {c.backWheel.sprite.name}, body {c.carBody.sprite.name}, " +
        $"wheel button '{c.wheelButtonText.text}', paint button '{c.paintButtonText.text}', coins {menu.totalCoins}";

    static void Main()
    {
        WheelChanger changer = Build();
        Console.WriteLine(Show(changer));
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // GetMethod finds only public methods with that exact name, and the Button suffix
            // check keeps lines such as Start from being run.
            MethodInfo button = typeof(WheelChanger).GetMethod(line);
            if (line.EndsWith("Button") && button != null)
            {
                button.Invoke(changer, null);
                Console.WriteLine(Show(changer));
            }
            else
            {
                Console.WriteLine("No button named '" + line + "'");
            }
        }
    }
}
