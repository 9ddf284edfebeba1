// A short scripted play: the clicks, touches and button presses a player makes, and the frames Unity would run.
using System;
using UnityEngine;

Scenes.Boot();
var player = GameObject.Find("Player").GetComponent<PlayerCamp>();
var stand = GameObject.Find("GeneralUpgrade").GetComponent<GeneralUpgrade>();
var obelisk = GameObject.Find("Obelisk").GetComponent<ObeliskWarp>();
Console.WriteLine($"Camp, progress in {Application.persistentDataPath}/gameData.json");

WalkTo(stand.transform.position + new Vector3(1f, -1f, 0f));
Scenes.Touch(player, stand);
ShowStand("Upgrade stand");
// activeSelf is read just before each press, so a button hidden by an earlier press is skipped.
foreach (var (button, press) in new (GameObject, Action)[] { (stand.damageUpgrade, stand.UpgradeDamage),
    (stand.attackSpeedUpgrade, stand.UpgradeAttackSpeed), (stand.lifeUpgrade, stand.UpgradeLife), (stand.sorcererUpgrade, stand.SorcererAdd) })
    if (button.activeSelf)
    {
        press();
        ShowStand("Pressed " + button.name);
    }
stand.Close();

WalkTo(obelisk.transform.position + new Vector3(-1f, -1f, 0f));
Scenes.Touch(player, obelisk);
Console.WriteLine($"Obelisk: {obelisk.textWave.text}; GoField");
GameObject.Find("GameManagerCamp").GetComponent<GameManagerCamp>().GoField();
// This frame carries out the queued load, replacing the camp objects with FieldScene's, so the
// camp references held above now compare equal to null.
Engine.Frame(0.05f);

var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
string wave = manager.textWave.text, shown = "";
// At most 4000 frames of 0.05 s, 200 seconds of play, or until the wave label changes.
for (int frame = 0; frame < 4000 && manager.textWave.text == wave; frame++)
{
    Engine.Frame(0.05f);
    string screen = $"Field: life {manager.textLife.text}, wave {manager.textWave.text}, gold {manager.textGold.text}";
    if (screen != shown)
        Console.WriteLine(shown = screen);
}

var ui = GameObject.Find("UIManager").GetComponent<UIManager>();
ui.OpenUIClose();
Console.WriteLine($"Quit panel shown: {ui.UIClose.activeSelf}");
ui.CloseUIClose();
Console.WriteLine($"Quit panel shown: {ui.UIClose.activeSelf}; GoToCamp");
ui.GoToCamp();
Engine.Frame(0.05f);
// The camp was rebuilt, so the obelisk and player are looked up again.
obelisk = GameObject.Find("Obelisk").GetComponent<ObeliskWarp>();
Scenes.Touch(GameObject.Find("Player").GetComponent<PlayerCamp>(), obelisk);
Console.WriteLine($"Back at camp, obelisk: {obelisk.textWave.text}");

// A click at the point's place on screen, then the frames the sorcerer takes to walk there.
void WalkTo(Vector3 point)
{
    var camera = Camera.main;
    // With the stub's screen height of 1080 and orthographic size of 5, this is 108 pixels per
    // world unit.
    float pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
    Input.Press(new Vector3(Screen.width / 2f + (point.x - camera.transform.position.x) * pixelsPerUnit,
        Screen.height / 2f + (point.y - camera.transform.position.y) * pixelsPerUnit, 0f));
    do Engine.Frame(0.05f); while (Vector3.Distance(player.transform.position, point) > 0.001f);
    Console.WriteLine($"Click: the sorcerer walks to ({point.x}, {point.y}), the camera follows to ({camera.transform.position.x}, {camera.transform.position.y})");
}

void ShowStand(string title) => Console.WriteLine($"{title}: gold {stand.textGold.text}; damage {stand.textDamageLv.text} costs {stand.textDamageCost.text}, " +
    $"attack speed {stand.textAttackSpeedLv.text} costs {stand.textAttackSpeedCost.text}, life {stand.textLifeBaseLv.text} costs {stand.textLifeBaseCost.text}, " +
    $"sorcerers {stand.textSorcererAddLv.text} cost {stand.textSorcererAddCost.text}");
