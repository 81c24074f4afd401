// Plays Unity's part for the game: editor play mode, the first scene, clicks typed as button names.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PribeZa.UI;
using FruitGarden;

// Set before GameMain is added, because AddComponent runs its Awake at once and the first scene is
// built during that call.
Application.isEditor = true;
new GameObject("GameMain").AddComponent<GameMain>();
PrintShown();
string line;
// Each input line is a command, read until input ends: IAPPage or NewComerPackagePage opens that
// page, and any other text clicks the shown button with that name.
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line == "IAPPage")
    {
        TTUIPage.ShowPage<IAPPage>();
    }
    else if (line == "NewComerPackagePage")
    {
        TTUIPage.ShowPage<NewComerPackagePage>();
    }
    else
    {
        // Only buttons on objects active in the hierarchy are searched, and when two share a name
        // the first one found is clicked.
        Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == line);
        if (button == null)
        {
            Console.WriteLine("No shown button is named " + line);
        }
        // The null-conditional call lets an unknown name print only the notice above.
        button?.onClick.Invoke();
    }
    // Finishes pending tweens, such as a page's shrink on close, so the listing that follows shows
    // the settled screen.
    DOTween.CompleteAll();
    PrintShown();
}

// Lists active buttons in brackets, then each text and slider value, each by its object name.
static void PrintShown()
{
    Console.WriteLine("-- shown --");
    foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
    {
        Console.WriteLine("[" + button.name + "]");
    }
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
    {
        Console.WriteLine(text.name + ": " + text.text);
    }
    foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
    {
        Console.WriteLine(slider.name + ": " + slider.value);
    }
}
