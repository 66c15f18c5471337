// The host's part of the start: it builds the scenes "Menu" and "Level1".."Level6" from the
// project's scripts, with the fields that each scene would set in the editor, as Unity would load
// them. There is no art: sprites and clips are blank.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Registers the scenes in build order: "Menu" (0), then "Level1".."Level6" (1..6). The ad ids
    /// are made up, as the editor would hold them; an empty one leaves that network with no ads.
    /// </summary>
    public static void Register(string adMobId = "ca-app-pub-0000000000000000/0000000000",
        string unityGameId = "1000000", string chartboostAppId = "000000000000000000000000")
    {
        SceneManager.AddScene("Menu", () => BuildMenu(adMobId, unityGameId, chartboostAppId));
        for (int n = 1; n <= 6; n++)
        {
            int level = n;
            SceneManager.AddScene("Level" + n, () => BuildLevel(level));
        }
    }

    static void BuildMenu(string adMobId, string unityGameId, string chartboostAppId)
    {
        GameObject sound = new GameObject("SoundBg");
        sound.AddComponent<SoundBgControl>().soundbg = sound.AddComponent<AudioSource>();

        GameObject menu = new GameObject("Menu");
        MenuControl menuControl = menu.AddComponent<MenuControl>();
        menu.AddComponent<Animator>().enabled = false;
        menuControl.btSoundOn = Child(menu, "btSoundOn", 0, 0).AddComponent<Button>();
        menuControl.btSoundOff = Child(menu, "btSoundOff", 0, 0).AddComponent<Button>();

        GameObject select = new GameObject("SelectLevel");
        SelectLevelControl selectControl = select.AddComponent<SelectLevelControl>();
        select.AddComponent<Animator>().enabled = false;
        GameObject btLevel = new GameObject("btLevel");
        selectControl.btLevel = btLevel.AddComponent<Button>();
        ButtonLevelControl levelControl = btLevel.AddComponent<ButtonLevelControl>();
        levelControl.text = Child(btLevel, "Text", 0, 0).AddComponent<Text>();
        levelControl.imglock = Child(btLevel, "lock", 0, 0).AddComponent<Image>();
        for (int i = 1; i <= 3; i++)
        {
            Child(btLevel, "starte" + i, 0, 0);
            Child(btLevel, "startd" + i, 0, 0);
        }
        Engine.MakePrefab(btLevel);

        HeperManager ads = new GameObject("HeperManager").AddComponent<HeperManager>();
        ads.ADMODE_FULL_ANDROID = adMobId;
        ads.UNITY_ANDROID = unityGameId;
        ads.CB_ANDROID = chartboostAppId;
        ads.CB_SIGN_ANDROID = "0000000000000000000000000000000000000000";
        new GameObject("GameCenterHelper").AddComponent<GameCenterHelper>();
    }

    /// <summary>The player on the left, (n+1)/2 enemies on the right, walls, camera, joystick,
    /// countdown, clock and the hidden end-of-match panels.</summary>
    static void BuildLevel(int n)
    {
        PhysicsMaterial2D deadMaterial = new PhysicsMaterial2D();
        GameObject player = Ragdoll("Player", -4, 0, "player");
        player.AddComponent<AudioSource>();
        Playercontrol pc = player.AddComponent<Playercontrol>();
        pc.level = n - 1;
        pc.stateMatch = MatchState.Startng;
        pc.head = player.transform.FindChild("head").gameObject;
        pc.blood1 = pc.head.GetComponent<SpriteRenderer>();
        pc.blood2 = player.transform.FindChild("body_1").GetComponent<SpriteRenderer>();
        pc.myMaterial = deadMaterial;
        pc.soundCollision = new AudioClip();
        pc.soundFighting = new AudioClip();
        pc.EffectColisson = Engine.MakePrefab(new GameObject("EffectColisson").AddComponent<ParticleSystem>());
        pc.EffectFight = Engine.MakePrefab(new GameObject("EffectFight").AddComponent<ParticleSystem>());

        float[] rows = { 0, 3, -3 };
        for (int i = 1; i <= (n + 1) / 2; i++)
        {
            GameObject enemy = Ragdoll("Enemy" + i, 4, rows[i - 1], "enemy");
            EnemyControl ec = enemy.AddComponent<EnemyControl>();
            ec.blood1 = enemy.transform.FindChild("head").GetComponent<SpriteRenderer>();
            ec.blood2 = enemy.transform.FindChild("body_1").GetComponent<SpriteRenderer>();
            ec.myMaterial = deadMaterial;
        }

        string[] walls = { "wallLeft", "wallRight", "wallTop", "wallBottom" };
        float[] wallX = { -9, 9, 0, 0 };
        float[] wallY = { 0, 0, 5, -5 };
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = new GameObject(walls[i]);
            wall.tag = "wall";
            wall.transform.position = new Vector3(wallX[i], wallY[i], 0);
            wall.AddComponent<Collider2D>();
        }

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        pc.myCamera = camera.AddComponent<Camera>();
        pc.myCamera.orthographicSize = 7;

        GameObject joystick = new GameObject("Joystick");
        joystick.transform.position = new Vector3(150, 150, 0);
        joystick.AddComponent<ButtonControl>().control = Child(joystick, "control", 0, 0);

        GameObject count = new GameObject("CountPlay");
        count.AddComponent<CountPlay>().text = count.AddComponent<Text>();
        count.GetComponent<Text>().text = "3";

        pc.clockTimePlay = Hidden("Clock").AddComponent<Text>();
        pc.PannelWin = Hidden("PannelWin");
        pc.PannelLose = Hidden("PannelLose");
        pc.textEndGame = Hidden("TextEndGame").AddComponent<Text>();
    }

    /// <summary>One ragdoll for the player and the enemies: each part has a rigidbody, a collider,
    /// the joints that die() removes, the part script and the tag; head and body_1 carry the blood
    /// overlays.</summary>
    static GameObject Ragdoll(string name, float x, float y, string tag)
    {
        GameObject root = new GameObject(name);
        root.transform.position = new Vector3(x, y, 0);
        Part(root, "head", 0, 1.2f, tag).AddComponent<SpriteRenderer>();
        Part(root, "body_1", 0, 0.6f, tag).AddComponent<SpriteRenderer>();
        Part(root, "body_2", 0, 0, tag);
        foreach (float side in new[] { 0.4f, -0.4f })
        {
            string suffix = side > 0 ? "_r" : "_l";
            GameObject hand = Child(root, "hand" + suffix, side, 0.6f);
            Part(hand, "hand_1", side, 0, tag);
            Part(hand, "hand_2", 2 * side, 0, tag);
            GameObject leg = Child(root, "leg" + suffix, side / 2, -0.2f);
            Part(leg, "leg_1", 0, -0.4f, tag);
            Part(leg, "leg_2", 0, -0.8f, tag);
        }
        return root;
    }

    static GameObject Part(GameObject parent, string name, float x, float y, string tag)
    {
        GameObject part = Child(parent, name, x, y);
        part.tag = tag;
        part.AddComponent<Rigidbody2D>();
        part.AddComponent<Collider2D>();
        if (name != "body_1") part.AddComponent<HingeJoint2D>();
        if (name.EndsWith("_1")) part.AddComponent<SpringJoint2D>();
        if (tag == "player") part.AddComponent<PlayerPartControl>();
        else part.AddComponent<EnemyPartControl>();
        return part;
    }

    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }
}
