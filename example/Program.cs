using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Plays the host's part: loads the title scene, then runs frames and hands on input and clicks as typed.
GameScenes.Register();
Engine.Load("TitleScene");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words.FirstOrDefault())
    {
        case null: break;
        case "quit": return;
        case "wait": Engine.Run(Number(1)); break;
        case "move": GameScenes.Move(new Vector2(Number(1), Number(2))); break;
        case "inflate": GameScenes.Inflate(); break;
        case "click" when words.Length > 1:
            if (!GameScenes.Click(words[1])) Console.WriteLine($"nothing to click: {words[1]}");
            break;
        case "show": Show(); break;
        default: Console.WriteLine("commands: wait S | move X Y | inflate | click NAME | click N | show | quit"); break;
    }
}

static void Show()
{
    Console.WriteLine($"scene: {Engine.ActiveScene}");
    var bubble = Object.FindFirstObjectByType<PlayerBubble>();
    if (bubble != null)
    {
        Console.WriteLine($"score: {Object.FindFirstObjectByType<BubbleGameManager>().scoreText.text}");
        Console.WriteLine($"bubble: position {bubble.transform.position} scale {bubble.transform.localScale.x:F2}");
        Console.WriteLine($"face: {Object.FindFirstObjectByType<SizeFace>().GetComponent<Image>().sprite}");
        Console.WriteLine($"shop time bar: {Object.FindFirstObjectByType<ShopingTimeBar>().GetComponentInChildren<Image>().fillAmount:F2}");
        GameObject panel = GameObject.Find("ShopPanel");
        Console.WriteLine(panel == null ? "shop: closed" : "shop: open, ExitButton " + (GameObject.Find("ExitButton") != null ? "shown" : "hidden"));
        for (int i = 0; panel != null && i < panel.transform.childCount; i++)
        {
            GameObject card = panel.transform.GetChild(i).gameObject;
            Console.WriteLine($"  {card.name}: [{card.GetComponentInChildren<Image>().sprite}] {card.GetComponentInChildren<TMP_Text>().text}");
        }
        int n = 0;
        foreach (GameObject enemy in GameScenes.Enemies())
        {
            Transform t = enemy.transform;
            string text = $"enemy {++n}: {enemy.name} at {t.position} scale {t.localScale.x:F2} angle {t.eulerAngles.z:F0}";
            var sprite = enemy.GetComponentInChildren<SpriteRenderer>();
            if (sprite != null) text += $" colour {sprite.color} flipX {sprite.flipX}";
            Transform glow = t.Find("BackGlow");
            if (glow != null) text += " BackGlow " + (glow.gameObject.activeSelf ? "on" : "off");
            var trail = enemy.GetComponent<LineRenderer>();
            if (trail != null) text += $" line {(trail.enabled ? "shown" : "hidden")} {trail.startColor} {trail.GetPosition(0)} to {trail.GetPosition(1)}";
            Console.WriteLine(text);
        }
        var group = GameObject.Find("GameOverPanel").GetComponent<CanvasGroup>();
        Console.WriteLine($"game over: alpha {group.alpha} result {GameObject.Find("ResultText").GetComponent<TMP_Text>().text}");
    }
    var fliper = Object.FindFirstObjectByType<PageFliper>();
    if (fliper != null) Console.WriteLine($"tutorial page: {fliper.pages.FirstOrDefault(p => p.activeSelf)?.name}");
    GameObject logo = GameObject.Find("Logo");
    if (logo != null) Console.WriteLine($"logo: {logo.transform.position}");
    foreach (var (source, what) in Engine.Recorded) Console.WriteLine($"{what}: {source.name} of {source.transform.parent?.name ?? source.name}");
    Engine.Recorded.Clear();
}
