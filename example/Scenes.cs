/*
 * Builds each scene's objects in code when Engine loads that scene by name. Register gives Engine
 * one builder per scene name. Each load resets the name table, makes an orthographic camera, runs
 * the builder and keeps the scene's script in Current, whose public methods Driver presses as
 * buttons. Builders make objects with Make, Art, Item and Box first, then call Script, which wires
 * the script's public fields to objects by name through Get and creates empty objects for names
 * not yet made. Builders hide, shrink or move objects after Script, so the changed object is the
 * one the script's field holds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the game's scene files, which are not in src/. Each builder makes the camera,
/// the scene's script and the objects it uses, and wires the script's fields as the inspector
/// would. Positions follow the Hand positions in the scripts, in world units.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The script of the scene loaded last, whose public methods are its buttons.
    /// </summary>
    public static MonoBehaviour Current { get; private set; }

    /// <summary>
    /// Objects of the scene being built, by name. The first object made with a name keeps the
    /// entry, so Get finds that one when names repeat. A new table is made on every load, so no
    /// object of an earlier scene is found.
    /// </summary>
    static Dictionary<string, GameObject> made;

    public static void Register()
    {
        Add("Main_Menue", MainMenue);
        Add("SelectionScene", Selection);
        Add("Scene3", Scene3);
        Add("Scene4", Scene4);
        Add("Scene5", Scene5);
        // Scene6 to Scene8 share the Oven layout and differ only in the script type added.
        Add("Scene6", () => Oven<Scene6>());
        Add("Scene7", () => Oven<Scene7>());
        Add("Scene8", () => Oven<Scene8>());
        Add("Scene9", Scene9);
    }

    static void Add(string name, Func<MonoBehaviour> build)
    {
        // The closure runs on every load of the name, so each load builds fresh objects.
        Engine.RegisterScene(name, () =>
        {
            made = new Dictionary<string, GameObject>();
            // The camera sits 10 units back along z, looking at the z = 0 plane where Make places
            // objects. An orthographic size of 3.2 gives a view 6.4 world units high.
            Camera camera = Make("Main Camera", 0f, 0f).AddComponent<Camera>();
            camera.transform.localPosition = new Vector3(0f, 0f, -10f);
            camera.orthographicSize = 3.2f;
            // Current is set only after the builder returns.
            Current = build();
        });
    }

    static MonoBehaviour MainMenue()
    {
        GameObject music = Make("MusicSource", 0f, 0f);
        GameObject prefabs = Make("Prefabs", 0f, 0f);
        Art("Stars", 0f, 0f, 1f, 1f, prefabs.transform);
        // Stars hangs under Prefabs, and Prefabs is made inactive, so Stars stays out of play.
        prefabs.SetActive(false);
        SoundManager sound = Script<SoundManager>();
        sound.gameObject.AddComponent<AudioSource>();
        // Music and Prefabs become children of the SoundManager object, so they go wherever that
        // object goes, including when it is destroyed.
        music.transform.parent = sound.transform;
        prefabs.transform.parent = sound.transform;
        // Added after SoundManager, so a copy that destroys itself in Awake takes its music along
        // before it plays.
        AudioSource bg = music.AddComponent<AudioSource>();
        bg.clip = sound.Bg;
        bg.playOnAwake = true;
        Script<EventManager>();
        BricksAdMob ads = Script<BricksAdMob>();
        ads.AppId = "example-app-id";
        ads.BannerAdUnitId = "example-banner-id";
        ads.InterstitialAdUnitId = "example-interstitial-id";
        ads.UnityGameId = "example-game-id";
        return Script<MainMenu>();
    }

    static MonoBehaviour Selection()
    {
        SelectionScene s = Script<SelectionScene>();
        // Script made these four as empty objects, since none existed by these names. They start
        // at scale zero.
        foreach (GameObject g in new[] { s.Window, s.BtnCake_1, s.BtnCake_2, s.BtnCake_3 })
        {
            g.transform.localScale = Vector3.zero;
        }
        s.BtnNext.SetActive(false);
        return s;
    }

    static MonoBehaviour Scene3()
    {
        Make("Hand", 2.85f, 1.06f);
        GameObject bowl = Make("Bowl", 0f, -0.5f);
        // Bowl's 2.4 by 1.6 collider is the only collider in this scene.
        Box(bowl, 2.4f, 1.6f);
        Item("Floor", 3f, 0.9f, 1f, 1.4f);
        Item("Sugar", -2.7f, -0.9f, 1f, 1.4f);
        Item("BakingPowder", 3.3f, -0.7f, 1f, 1.4f);
        Item("Milk", -3.2f, 1f, 1f, 1.4f);
        // The four sprites inside the bowl share its centre and a 2 by 1 size.
        foreach (string name in new[] { "Floor_Sprite", "Sugar_Sprite", "BakingPowder_Sprite", "Milk_Sprite" })
        {
            Art(name, 0f, 0f, 2f, 1f, bowl.transform);
        }
        Scene3 s = Script<Scene3>();
        // Script made the particles and BtnNext through Get, so hiding them here hides the objects
        // that the script's fields hold.
        Hide(s.Floor_Particle, s.Sugar_Particle, s.BakingPowder_Particle, s.Milk_Particle, s.BtnNext);
        return s;
    }

    static MonoBehaviour Scene4()
    {
        Make("Hand", 4.04f, 0.53f);
        GameObject tray = Make("EggTray", 3.7f, -0.5f);
        // Both eggs are children of the tray, so their positions are offsets from it: Egg1 lands
        // at world (3.7 + 0.3, -0.5 + 1) = (4.0, 0.5).
        foreach (GameObject egg in new[] { Item("Egg1", 0.3f, 1f, 0.45f, 0.6f, tray.transform), Item("Egg2", -0.25f, 1f, 0.45f, 0.6f, tray.transform) })
        {
            egg.GetComponent<DefaultInfo>().EggBrokenSprite = new Sprite("EggBroken", new Vector2(0.6f, 0.5f));
            Art("yolk", 0f, 0f, 0.3f, 0.3f, egg.transform).SetActive(false);
        }
        GameObject cheez = Item("Cheez", 2.65f, -1.05f, 1.2f, 0.8f);
        Art("Front", 0f, 0f, 1.2f, 0.8f, cheez.transform);
        // Seven pieces, named Cheez (1) to Cheez (7), sit just above the cheese's centre.
        for (int i = 1; i <= 7; i++)
        {
            Art("Cheez (" + i + ")", 0f, 0.1f, 0.2f, 0.2f, cheez.transform);
        }
        GameObject chocolate = Item("Chocolate", -2.06f, -1.1f, 1.2f, 0.8f);
        Art("chocolate", 0f, 0.1f, 1f, 0.4f, chocolate.transform);
        Item("Machine", -3.46f, 1.24f, 0.8f, 1.4f);
        GameObject bowl = Make("Bowl", 0f, -0.5f);
        Box(bowl, 2.4f, 1.6f);
        // Alpha 0 keeps these two sprites invisible, while the two egg sprites below start at
        // scale zero instead.
        Art("ChocolateInBowl", 0f, 0f, 2f, 1f, bowl.transform, 0f);
        Art("CheezInBowl", 0f, 0f, 2f, 1f, bowl.transform, 0f);
        Art("EggInBowl (1)", 0f, 0f, 1f, 1f, bowl.transform).transform.localScale = Vector3.zero;
        Art("EggInBowl (2)", 0f, 0f, 1f, 1f, bowl.transform).transform.localScale = Vector3.zero;
        Scene4 s = Script<Scene4>();
        Hide(s.Chocolate_Particle, s.Cake1_Particle, s.Cake2_Particle, s.Cake3_Particle, s.BtnNext);
        return s;
    }

    static MonoBehaviour Scene5()
    {
        Make("Hand", -1.11f, 0.98f).SetActive(false);
        GameObject bowl = Item("Bowl", -6f, -0.36f, 1.8f, 1.2f);
        Art("ChocolateInBowl", 0f, 0f, 1.6f, 0.8f, bowl.transform);
        // Only Shape_3 starts touchable. Shape_2 and Shape_1 keep the default of false.
        Mould("Shape_3", 2.05f, -1.92f).GetComponent<DefaultInfo>().IsTouchAble = true;
        Mould("Shape_2", 6.5f, -1.92f);
        Mould("Shape_1", 8f, -1.92f);
        Scene5 s = Script<Scene5>();
        Hide(s.MilkParticle, s.Cake1_Particle, s.Cake2_Particle, s.Cake3_Particle, s.BtnNext);
        return s;
    }

    static GameObject Mould(string name, float x, float y)
    {
        GameObject mould = Make(name, x, y);
        Box(mould, 1.6f, 1.2f);
        mould.AddComponent<DefaultInfo>();
        // All three moulds name their child Cake, so made keeps Shape_3's child, because Shape_3
        // is made first.
        Art("Cake", 0f, 0f, 1.4f, 0.8f, mould.transform).transform.localScale = Vector3.zero;
        return mould;
    }

    /// <summary>
    /// Scene6 to Scene8 share one layout: the oven with its door, the cake to bake off screen to
    /// the left, and the stand on the right.
    /// </summary>
    static MonoBehaviour Oven<T>() where T : MonoBehaviour, new()
    {
        Make("Hand", 1.47f, 1.88f);
        GameObject door = Make("OvenDoor", 0.03f, 1f);
        Box(door, 2.4f, 2.2f);
        door.AddComponent<DefaultInfo>().IsTouchAble = true;
        GameObject oven = Make("Oven", 0.6f, 0.6f);
        Box(oven, 3f, 2.2f);
        Art("OvenButton", 1.2f, 1.2f, 0.3f, 0.3f, oven.transform);
        // The cake to bake is Shape_3 at x = -6. Its Cake child is made before the stand's, so a
        // lookup of the name Cake through made finds this one.
        GameObject shape = Item("Shape_3", -6f, -1.94f, 1.6f, 1f);
        Art("Cake", 0f, 0.3f, 1.4f, 0.8f, shape.transform);
        GameObject stand = Make("DummyShape", 4f, -1.5f);
        Box(stand, 2f, 1.6f);
        Art("Cake", 0f, 0f, 1.4f, 0.8f, stand.transform);
        Art("Cake (1)", 0f, 0.6f, 1.4f, 0.8f, stand.transform);
        T s = Script<T>();
        // BtnNext is hidden by name. Get returns the object Script wired when the script has such
        // a field, and otherwise makes a new one to hide.
        Hide(Get("BtnNext"));
        return s;
    }

    static MonoBehaviour Scene9()
    {
        // Script runs before anything else here, so every GameObject field, such as hand and
        // BtnNext, gets a new empty object at the origin.
        Scene9 s = Script<Scene9>();
        // The lists are assigned directly, since Script wires only GameObject, Sprite, AudioClip
        // and Text fields.
        s.Candle_List = Items("Candle", 3);
        s.Cartoon_List = Items("Cartoon", 3);
        s.Floral_List = Items("Floral", 3);
        s.img_text.transform.localScale = Vector3.zero;
        s.EatNow.transform.localScale = Vector3.zero;
        s.btn_Home.transform.localPosition = new Vector3(600f, 100f, 0f);
        s.btn_Replay.transform.localPosition = new Vector3(600f, -100f, 0f);
        Hide(s.hand, s.BtnNext);
        return s;
    }

    static List<GameObject> Items(string name, int count)
    {
        List<GameObject> items = new List<GameObject>();
        // Numbering runs from 1 to count: Items("Candle", 3) makes Candle (1), Candle (2) and
        // Candle (3), all inactive.
        for (int i = 1; i <= count; i++)
        {
            GameObject g = Make(name + " (" + i + ")", 0f, 0f);
            g.SetActive(false);
            items.Add(g);
        }
        return items;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the position, so the position is relative to the parent when
        // one is given.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0f);
        // TryAdd leaves an earlier object of the same name in the table. The new object is still
        // returned and still exists in the scene, but Get cannot find it.
        made.TryAdd(name, g);
        return g;
    }

    /// <summary>
    /// An object with a sprite of the given size, named after it.
    /// </summary>
    static GameObject Art(string name, float x, float y, float width, float height, Transform parent = null, float alpha = 1f)
    {
        GameObject g = Make(name, x, y, parent);
        SpriteRenderer r = g.AddComponent<SpriteRenderer>();
        // The sprite takes the object's name and the given size in world units.
        r.sprite = new Sprite(name, new Vector2(width, height));
        r.sortingLayerName = "TableItems";
        // A white tint leaves the sprite's own colour, so only alpha varies.
        r.color = new Color(1f, 1f, 1f, alpha);
        return g;
    }

    /// <summary>
    /// A draggable item: a sprite with its DefaultInfo.
    /// </summary>
    static GameObject Item(string name, float x, float y, float width, float height, Transform parent = null)
    {
        GameObject g = Art(name, x, y, width, height, parent);
        g.AddComponent<DefaultInfo>();
        return g;
    }

    static void Box(GameObject g, float width, float height)
    {
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject g in objects)
        {
            g.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the script on an object of its name and wires its public fields: a GameObject to the
    /// object of the field's name (made here when the scene has none), a Sprite or an AudioClip to
    /// a blank placeholder of that name, a Text to a Text on an object of that name.
    /// </summary>
    static T Script<T>() where T : MonoBehaviour, new()
    {
        // The script's object is named after its type: Scene3's script sits on an object named
        // Scene3.
        T script = Make(typeof(T).Name, 0f, 0f).AddComponent<T>();
        // Public fields of any other type keep whatever the script itself gives them.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(GameObject))
            {
                // A name that has not been made yet gives a new empty object at the origin, with
                // no parent.
                f.SetValue(script, Get(f.Name));
            }
            else if (f.FieldType == typeof(Sprite))
            {
                f.SetValue(script, new Sprite(f.Name, new Vector2(1f, 1f)));
            }
            else if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(script, new AudioClip(f.Name));
            }
            else if (f.FieldType == typeof(Text))
            {
                // The Text goes on the existing object of that name when there is one, and
                // otherwise on a new empty object.
                f.SetValue(script, Get(f.Name).AddComponent<Text>());
            }
        }
        return script;
    }

    static GameObject Get(string name)
    {
        return made.TryGetValue(name, out GameObject g) ? g : Make(name, 0f, 0f);
    }
}
