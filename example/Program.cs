// The start: plays one short session as a player would, through the scenes of Scenes.cs and the
// game's own scripts, and prints after each step what the game's objects then hold.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
Application.LoadLevel("Menu");
Engine.RunFrames(2);
MenuControl menu = MenuControl.Instance;
Console.WriteLine("Menu loaded: sound on " + menu.btSoundOn.gameObject.activeSelf + ", music playing " + SoundBgControl.Instance.soundbg.isPlaying);

menu.onClickBtSetting();
Console.WriteLine("Sound off: setting_sound " + PlayerPrefs.GetInt("setting_sound", 1) + ", volume " + menu.valueSound + ", music playing " + SoundBgControl.Instance.soundbg.isPlaying);
menu.onClickBtSetting();
Console.WriteLine("Sound on: setting_sound " + PlayerPrefs.GetInt("setting_sound", 1) + ", volume " + menu.valueSound + ", music playing " + SoundBgControl.Instance.soundbg.isPlaying);

menu.onClickBtPlay();
ButtonLevelControl[] buttons = Object.FindObjectsOfType(typeof(ButtonLevelControl)).Cast<ButtonLevelControl>().ToArray();
Console.WriteLine("Play: level grid shown " + SelectLevelControl.Instance.yourAnimator.enabled + ", " + buttons.Length + " levels, open: "
    + string.Join(" ", buttons.Select(b => b.mLevel + (b.imglock.gameObject.activeSelf ? " locked" : " open"))));

buttons.First(b => b.mLevel == 1).OnClickBt();
Engine.RunFrames(1);
Console.WriteLine("Level loaded: index " + Application.loadedLevel + ", enemies " + Playercontrol.listEnemy.Count + ", match " + Playercontrol.Instance.stateMatch);

Text countText = Object.FindObjectsOfType(typeof(CountPlay)).Cast<CountPlay>().First().text;
string shown = null;
while (Playercontrol.Instance.stateMatch == MatchState.Startng)
{
    if (countText.text != shown) Console.WriteLine("Countdown shows " + (shown = countText.text));
    Engine.RunFrames(1);
}
Playercontrol player = Playercontrol.Instance;
Console.WriteLine("Countdown over: match " + player.stateMatch + ", player blood " + player.myBlood + ", enemy blood " + player.TotalBloodEnemy);

ButtonControl joystick = ButtonControl.Instance;
Input.mousePosition = joystick.transform.position + new Vector3(90, 120, 0);
joystick.onPointEnter();
Engine.RunFrames(60);
Console.WriteLine("Joystick pushed: velocity " + joystick.velocityPlayer + ", angle " + joystick.anglePlayer.ToString("F2")
    + ", head at " + player.head.transform.position + ", clock " + player.clockTimePlay.text);
joystick.onDrop();

EnemyControl enemy = Playercontrol.listEnemy[0];
GameObject hand = player.transform.FindChild("hand_r").FindChild("hand_2").gameObject;
GameObject enemyHead = enemy.transform.FindChild("head").gameObject;
while (player.stateMatch == MatchState.Playing)
{
    Collision2D punch = new Collision2D { gameObject = enemyHead, contacts = new[] { new ContactPoint2D { point = enemyHead.transform.position } } };
    hand.SendMessage("OnCollisionEnter2D", punch);
    Console.WriteLine("Punch to the head: enemy blood " + enemy.myBlood + ", player blood " + player.myBlood + ", timeScale " + Time.timeScale);
    Engine.RunFrames(180);
}
Console.WriteLine("Match over: " + player.stateMatch + ", clock " + player.clockTimePlay.text);

while (!player.PannelWin.activeSelf)
{
    Engine.RunFrames(60);
}
Console.WriteLine("Win panel shown: stars " + ButtonLevelControl.getStart(1) + ", points " + ButtonLevelControl.getPoint(1)
    + ", MapStage2 " + PlayerPrefs.GetInt("MapStage2", -1) + ", Unity Ads shown " + Advertisement.shown);

player.onNextLevel();
Engine.RunFrames(1);
Console.WriteLine("Next level: loaded index " + Application.loadedLevel + " (Level" + Application.loadedLevel + "), enemies " + Playercontrol.listEnemy.Count);
