using System;
using UnityEngine;

// One round as a player taps it: the next item, touch controls, throws until the ship falls.
Scene.Build();
Engine.Frame(0.1f);
var select = TaldevexSelect.Instance;
select.SwitchRight();
select.ShowSelectControls();
Engine.Frame(0.1f);
GyroChecker.Instance.SelectTouch();
select.Load();
Console.WriteLine("Item " + select.itemIndex + ", touch control: " + GyroChecker.Instance.touchScript.enabled);
while (Scene.Ship) {
  Scene.Hit(Scene.Target());
}
Console.WriteLine("Score: " + select.Score.text);
Console.WriteLine("Currency: " + select.Currency.text);
