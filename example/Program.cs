// The example host: does Unity's part for the game. It loads "intro", then reads standard input a line at a time,
// FRAMES;NAME=VALUE;NAME;... holding those inputs for that many frames (a name alone is a held button), and prints
// the game's log, each scene it loads, the texts on the screen, and after each line a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
foreach (var name in Engine.scenes.Keys.ToArray()) {
    var build = Engine.scenes[name];
    Engine.scenes[name] = () => {
        Console.WriteLine("[scene " + name + "]");
        build();
    };
}
var shown = new Dictionary<TextMesh, string>();
Engine.Start("intro");
string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null) {
    var parts = line.Split(';');
    Input.values.Clear();
    foreach (var input in parts.Skip(1).Select(p => p.Split('=')).Where(p => p[0].Trim() != ""))
        Input.values[input[0].Trim()] = input.Length > 1 ? float.Parse(input[1], CultureInfo.InvariantCulture) : 1;
    for (int i = int.Parse(parts[0]); i > 0 && !Application.quitCalled; i--) {
        Engine.Frame();
        foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>()) {
            var renderer = text.GetComponent<Renderer>();
            if (text.text == "" || renderer != null && !renderer.enabled) shown.Remove(text);
            else if (shown.GetValueOrDefault(text) != text.text) Console.WriteLine(shown[text] = text.text);
        }
    }
    var seen = Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0)), out var hit, 1000, ~(1 << 2)) ? hit.collider.gameObject.name : "nothing";
    Console.WriteLine(FormattableString.Invariant($"[{Time.time:0.00} s, level {Global.level}, looking at {seen}]"));
}
if (Application.quitCalled) Console.WriteLine("[quit]");
