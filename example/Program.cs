// The host's part: sets the statics given as Type.field=VALUE, builds the level (or, with main_menu first,
// the main menu's level list), runs its frames, then presses each button named, as NAME or NAME:VALUE.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

foreach (string[] setting in args.Where(arg => arg.Contains('=')).Select(arg => arg.Split('.', '=')))
{
    FieldInfo field = typeof(InGameGUI).Assembly.GetType(setting[0]).GetField(setting[1]);
    field.SetValue(null, Convert.ChangeType(setting[2], field.FieldType));
}
GameObject root = args.FirstOrDefault() == "main_menu" ? scene.main_menu() : scene.level();
Host.run(1.5f);
foreach (string[] button in args.Where(arg => !arg.Contains('=') && arg != "main_menu").Select(arg => arg.Split(':')))
{
    Console.WriteLine("> " + string.Join(":", button));
    if (button.Length == 1)
    {
        root.SendMessage(button[0]);
    }
    else
    {
        root.SendMessage(button[0], int.TryParse(button[1], out int number) ? number : bool.TryParse(button[1], out bool flag) ? flag : button[1]);
    }
    Host.run(1.5f);
}
