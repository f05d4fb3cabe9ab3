// The example start's scenes, built in code from the project's real components and wired as Unity's
// inspector would (scenes are engine data and are not written). Build index 0 is the main menu;
// every other index is one level, the same layout for each.
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// Build is given to Engine as sceneBuilder and is called with the build index after the old
/// scene's objects are gone, so each build starts from an empty scene except for objects kept
/// across loads.
/// </summary>
public static class Scenes
{
    public static void Build(int index)
    {
        // Only 0 gives the menu; every other index, however large, gives the same level layout.
        if (index == 0) Menu();
        else Level(index);
    }

    /// <summary>
    /// x and y default to the origin; active is applied last, after the parent and the position.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.SetParent(parent.transform);
        o.transform.position = new Vector3(x, y);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// A trigger circle with the given radius; the tag is "Untagged" unless one is given.
    /// </summary>
    static GameObject Trigger(string name, float x, float y, float radius = 1, string tag = "Untagged")
    {
        var o = Obj(name, x, y);
        o.tag = tag;
        var collider = o.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = true;
        return o;
    }

    /// <summary>Each public GameObject field still unset gets an object of the field's name: shown when its name ends in "_Hiding", hidden otherwise.</summary>
    static void Wire(Component component)
    {
        // Only public fields of exact type GameObject that are still null are filled, so Wire must
        // come after the fields set by hand; arrays and other types are left alone.
        foreach (FieldInfo field in component.GetType().GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(component) == null)
                field.SetValue(component, Obj(field.Name, active: field.Name.EndsWith("_Hiding")));
    }

    /// <summary>In every scene: the language, and the achievements with their popup.</summary>
    static AchivmentsManager Common()
    {
        var lang = Obj("Localization");
        lang.tag = "localize";
        lang.AddComponent<LcalizationId>();
        var achive = Obj("Achievements").AddComponent<AchivmentsManager>();
        // Lcz is set before Wire so that Wire does not replace it with a new hidden object.
        achive.Lcz = lang;
        Wire(achive);
        return achive;
    }

    /// <summary>
    /// Most fields are set by hand before Wire, and any object Wire creates hidden that must be
    /// seen is shown after it.
    /// </summary>
    static void Menu()
    {
        AchivmentsManager achive = Common();
        var settings = Obj("Settings").AddComponent<Settings>();
        settings.toggle = Obj("FullscreenToggle").AddComponent<Toggle>();
        // isOn is set before the handler is added, so the Widget's change call does not run
        // fullScreen during the build.
        settings.toggle.isOn = true;
        settings.toggle.onValueChanged += on => settings.fullScreen();
        settings.ResolutionDropdown = Obj("ResolutionDropdown").AddComponent<Dropdown>();
        // The dropdown's new value is dropped; SetResolution is called with no argument.
        settings.ResolutionDropdown.onValueChanged += value => settings.SetResolution();
        settings.lcz = achive.Lcz;
        settings.achive = achive.gameObject;
        Wire(settings);
        var audio = Obj("Audio").AddComponent<AudioChange>();
        audio.Mixer = new AudioMixerGroup();
        audio.volumeSlider = Obj("VolumeSlider").AddComponent<Slider>();
        // The slider's value goes straight to ChangeVolume.
        audio.volumeSlider.onValueChanged += audio.ChangeVolume;

        var menu = Obj("Menu").AddComponent<ButtonsMenu>();
        menu.Level = Obj("Level");
        // SaveLevel keeps 20 only while nothing is stored under "Level"; a stored value replaces
        // it in Start.
        menu.Level.AddComponent<SaveLevel>().level = 20;
        menu.AchiveManag = achive.gameObject;
        menu.SettingsManager = settings.gameObject;
        menu.testSound = Obj("TestSound").AddComponent<AudioSource>();
        menu.URL_VK = "https://vk.com";
        Wire(menu);
        // MenuPref does not end in "_Hiding", so Wire made it hidden; it is shown here for the
        // menu to start visible.
        menu.MenuPref.SetActive(true);
        menu.Fading.AddComponent<Animator>();

        var cells = Obj("AchiveCells").AddComponent<CheckCompleteAchives>();
        cells.achiveManager = achive.gameObject;
        // The achievements menu and the cells share the one object that Wire made for the menu.
        cells.AchiveMenu = menu.AchiveMenuPref;
        Wire(cells);

        var title = Obj("Title").AddComponent<TextLocalization>();
        title.text = title.gameObject.AddComponent<Text>();
        title.rus = "Новая игра";
        title.eng = "New game";

        var music = Obj("Music");
        // The music is already playing when the scene starts.
        music.AddComponent<AudioSource>().Play();
        var keep = music.AddComponent<AudioDestroy>();
        keep.defVolume = 0.5f;
        keep.SceneEnd = 25;
    }

    /// <summary>
    /// A trigger of radius 1 at (x, 0), with two lines per language, each starting with the NPC's
    /// name; type defaults to 1.
    /// </summary>
    static NPC Npc(string name, string tag, float x, int id, float type = 1)
    {
        var npc = Trigger(name, x, 0, 1, tag).AddComponent<NPC>();
        npc.id = id;
        npc.id_TypeOfNPC_Default = type;
        npc.sentences_rus = new[] { name + ": строка 1", name + ": строка 2" };
        npc.sentences_eng = new[] { name + ": line 1", name + ": line 2" };
        return npc;
    }

    /// <summary>
    /// Saves hides the object in Start when 0 is stored for its id, so a removed one stays gone
    /// after a reload.
    /// </summary>
    static GameObject Saved(string name, float x, float y, int id)
    {
        var o = Obj(name, x, y);
        o.AddComponent<Saves>().id = id;
        return o;
    }

    static void CutScene(string name, float x, int id, bool auto, int next)
    {
        var cut = Trigger(name, x, 0).AddComponent<CutSceneActivate>();
        // director is not public, so reflection sets it to a PlayableDirector on the same object.
        typeof(CutSceneActivate).GetField("director", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cut, cut.gameObject.AddComponent<PlayableDirector>());
        cut.id = id;
        cut.AutoPlaying = auto;
        // A cutscene that plays on its own needs no key, and one that does not play on its own
        // needs the key.
        cut.needKey = !auto;
        cut.GoNextScene = true;
        cut.timeScene = 2;
        cut.nextScene = next;
    }

    /// <summary>Patrols from (20, y) to (30, y); its six sight points lie four units behind it until it turns the way it walks.</summary>
    static Enemy_1 Enemy(string name, float y, int id, bool withFlashlight)
    {
        var o = Obj(name, 20, y);
        o.AddComponent<Collider2D>();
        o.AddComponent<Animator>();
        o.AddComponent<NavMeshAgent>();
        var enemy = o.AddComponent<Enemy_1>();
        enemy.id = id;
        enemy.default_x = 20;
        enemy.default_y = y;
        enemy.speed = enemy.defSpeed = 2;
        enemy.stoppingDistance = 1;
        enemy.viewDistance = 4;
        // The enemy with a flashlight is not Danger and walks at random; the one without a
        // flashlight is the reverse.
        enemy.Danger = !withFlashlight;
        enemy.randomWay = withFlashlight;
        enemy.cry = o.AddComponent<AudioSource>();
        // The two waypoints are half a unit below the patrol line, at x = 20 and x = 30.
        enemy.waypoints = new[] { Obj(name + "Way1", 20, y - 0.5f), Obj(name + "Way2", 30, y - 0.5f) };
        enemy.movePoint = Obj(name + "Target").transform;
        // The hit zone and the effect start hidden, as children of the enemy.
        enemy.hitZone = Obj(name + "Hit", 20, y, o, false);
        enemy.effect = Obj(name + "Effect", 20, y, o, false);
        if (withFlashlight) enemy.Flashlight = Obj(name + "Flashlight", 20, y, o);
        enemy.mainPoint = Obj(name + "Sight", 20, y, o);
        string[] points = { "firstPoint", "secondPoint", "thirdPoint", "fourthPoint", "fivethPoint", "sixthPoint" };
        // The six eyes are public fields named in order; eye i is at x = 16 and y − 1.5 + 0.6·i,
        // so for y = 20 they run 18.5, 19.1 … 21.5.
        for (int i = 0; i < points.Length; i++)
            typeof(Enemy_1).GetField(points[i]).SetValue(enemy, Obj(name + "Eye" + i, 16, y - 1.5f + 0.6f * i, enemy.mainPoint));
        return enemy;
    }

    /// <summary>
    /// Each level's saved ids are n·100 plus a small offset, so levels do not share keys: level 3
    /// uses 301–308, 310, 311, 350 and 351.
    /// </summary>
    static void Level(int n)
    {
        AchivmentsManager achive = Common();
        var player = Obj("Player");
        player.tag = "Player";
        player.layer = 10;
        player.AddComponent<Collider2D>();
        player.AddComponent<Player>();
        player.AddComponent<Keys>();
        var flashlight = Obj("Flashlight", parent: player).AddComponent<Flashlight1>();
        flashlight.On_Off = flashlight.gameObject.AddComponent<AudioSource>();
        flashlight.Lighter = Obj("Lighter", parent: flashlight.gameObject);
        flashlight.Lighter.AddComponent<Light>();
        Wire(flashlight);

        var dialogue = Obj("Dialogue").AddComponent<DialogueSystem>();
        dialogue.dialogueText = Obj("DialogueText").AddComponent<Text>();
        Wire(dialogue);
        Npc("KeyNPC", "Untagged", 5, n * 100 + 1).gameObject.AddComponent<KeyPickManager>();
        Npc("DiaNPC", "Dia", 10, n * 100 + 2);
        var task = Npc("TaskNPC", "TaskDia", 15, n * 100 + 3);
        // With SpawnObjects set, this NPC has its own task lines, and its SpawnObj shows the
        // hidden Reward at (15, 2).
        task.SpawnObjects = true;
        task.sentences_rusTask = new[] { "TaskNPC: спасибо" };
        task.sentences_engTask = new[] { "TaskNPC: thank you" };
        task.gameObject.AddComponent<SpawnObj>().spawnObject = Obj("Reward", 15, 2, active: false);
        var note = Npc("Note", "Note", 20, n * 100 + 4);
        note.note = note.gameObject.AddComponent<AudioSource>();
        // The door NPC is type 2, and its Doors uses the same id as the NPC.
        var door = Npc("Door", "Untagged", 25, n * 100 + 5, 2);
        door.gameObject.AddComponent<Doors>().id = n * 100 + 5;

        // Both cutscenes load the next build index, n + 1.
        CutScene("CutScene", 30, n * 100 + 10, true, n + 1);
        CutScene("KeyCutScene", 35, n * 100 + 11, false, n + 1);
        Trigger("Item1", 40, 0).AddComponent<CollectionItemsScript>();
        Trigger("Item2", 45, 0).AddComponent<CollectionItemsScript>();
        // SpawnObj finds this object by the name "ManagerCollection" in Start, so the name must
        // stay as it is.
        var collection = Obj("ManagerCollection").AddComponent<CollectionItemsManager>();
        // all_Item is 2, matching the two Item triggers, so collecting both makes the task NPC's
        // CheckTask true.
        collection.all_Item = 2;
        collection.Spawn_1 = collection.Spawn_2 = true;
        Wire(collection);
        // spawningObj_3 was made hidden by Wire and is shown here.
        collection.spawningObj_3.SetActive(true);

        Trigger("Switch", 50, 0).AddComponent<ElectricalObj>();
        var electrical = Obj("Electrical").AddComponent<ElectricalManager>();
        electrical.id = n * 100 + 6;
        Wire(electrical);
        electrical.OpenElectricalDoor.SetActive(true);
        // The crate and the planks are Saved objects with ids n·100 + 7 and n·100 + 8, so their
        // removal is stored.
        Trigger("DeleteZone", 55, 0).AddComponent<Delete>().Obj = new[] { Saved("Crate", 55, 2, n * 100 + 7) };
        Trigger("Barrier", 60, 0).AddComponent<DestroyObject>().destroyObj = Saved("Planks", 60, 2, n * 100 + 8);
        Trigger("Blob1", 70, 0, 0.2f).AddComponent<Blob>();
        Trigger("Blob2", 75, 0, 0.2f).AddComponent<Blob>();
        // The dry place has the same x as Blob2 and overlaps it.
        Trigger("DryPlace", 75, 0, 1, "DryPlace");
        var sound = Trigger("SoundTrigger", 80, 0).AddComponent<ActivateSound>();
        sound.sound = sound.gameObject.AddComponent<AudioSource>();
        var radio = Obj("Radio", 85, 0);
        radio.AddComponent<AudioSource>().Play();
        radio.AddComponent<AudioDistance>().maxDistance = 10;

        Wire(Obj("Pause").AddComponent<PauseManager>());
        Obj("Msg").AddComponent<Messages>();
        // All four digits and the safe point to this one RandomCode, so they show and check the
        // same stored code; num 0–3 is each digit's place.
        var code = Obj("CodeManager");
        code.AddComponent<RandomCode>();
        for (int i = 0; i < 4; i++)
        {
            var digit = Obj("Code" + i);
            digit.AddComponent<TextMesh>();
            var text = digit.AddComponent<TextCode>();
            text.CodeManager = code;
            text.num = i;
        }
        Obj("Safe").AddComponent<SafeCode>().CodeManager = code;

        var lamp = Trigger("Lamp", 28, 23).AddComponent<Lamps>();
        lamp.On_Off = lamp.gameObject.AddComponent<AudioSource>();
        // The light is a trigger tagged "Light" with radius 2, a hidden child of the lamp; the
        // wardrobe trigger is near it.
        lamp.OnLight = Trigger("LampLight", 28, 20, 2, "Light");
        lamp.OnLight.transform.SetParent(lamp.transform);
        lamp.OnLight.SetActive(false);
        Trigger("Shkaf", 26, 21, 1, "Shkaf");
        // Both enemies patrol x = 20 to 30; the first at y = 20, the second at y = 30 with a
        // flashlight.
        Enemy("Enemy", 20, n * 100 + 50, false);
        Enemy("Enemy2", 30, n * 100 + 51, true);
    }
}
