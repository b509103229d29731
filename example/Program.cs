// The start: it does Unity's part and no more. It loads the scene and runs its frames; a typed line that names a
// public method of UIManagement presses that button, any other line is typed into the code field. After each line
// it prints what the screen shows. Its first argument, if given, is the signed-in user id.
using System;
using System.Reflection;
using UnityEngine;

if (args.Length > 0)
    com.Fensabex.CardPlay.CardPlayUtil.userId = int.Parse(args[0]);
UIManagement ui = Scene.Build();
Engine.Run(1);
Console.WriteLine(Scene.Describe(ui));
string line;
while ((line = Console.ReadLine()) != null)
{
    if (typeof(UIManagement).GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
        Engine.Call(ui, line);
    else
        ui.pwImputField.text = line;
    Engine.Run(1);
    Console.WriteLine(Scene.Describe(ui));
}
