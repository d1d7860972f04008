/*
 * Creates the game's scene in code. Root objects are placed where scripts look them up by name, UI
 * children are parented under Canvas through Child, and Build assigns the script fields of the
 * audio and shape objects directly. Child keeps each offset local to its parent. Objects parked at
 * x 8000 lie outside the 1000-unit window that Commands.OnScreen keeps, so they count as off
 * screen. Build runs after Engine.Reset and before the first Engine.Step, which is the frame where
 * the added behaviours get their Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the main scene as the engine would load it: the objects the scripts find by name or hold
/// in their fields, with the real components, wired as the scene wires them. Clips and meshes are
/// blank placeholders.
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        var canvas = new GameObject("Canvas");
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("GameScene");
        new GameObject("androidReceiverObj").AddComponent<AndroidUtil>();
        new GameObject("Decor").AddComponent<maware>();

        var camera = new GameObject("Camera");
        var startpos = Child(camera, "startpos", new Vector3(5, 0, 0));

        // At (300, 900) the coin counter stays inside the on-screen window; moneyView is handed
        // the Text on the same object.
        var coins = Child(canvas, "Money", new Vector3(300, 900, 0));
        coins.AddComponent<moneyView>().money = coins.AddComponent<Text>();

        // The panel sits 8000 units right of Canvas, so the tip stays hidden until moved; tests
        // expect local x 0 while it shows and 8000 after Close.
        var tip = Child(canvas, "titepanel", new Vector3(8000, 0, 0));
        var tite = tip.AddComponent<tite_s>();
        tite.th = tip;
        Child(tip, "Tip", Vector3.zero).AddComponent<Text>().text = "Not enough coins";
        Button(tip, "Close").onClick.AddListener(tite.clsoe_);

        var rating = Child(canvas, "Rating", Vector3.zero);
        var prompt = Child(rating, "Comment", Vector3.zero);
        Button(prompt, "Yes");
        Button(prompt, "No");
        // Deactivated only after both buttons exist under it; gamer reaches it through the comment
        // field.
        rating.SetActive(false);

        var sound = new GameObject("sound");
        var effects = sound.AddComponent<sound_c>();
        effects.source = sound.AddComponent<AudioSource>();
        effects.win = Clip("win");
        effects.po = Clip("po");
        effects.die = Clip("die");
        effects.gameover = Clip("gameover");
        effects.stop = Clip("stop");
        var music = sound.AddComponent<bgm_c>();
        music.aus = Child(sound, "bgm", Vector3.zero).AddComponent<AudioSource>();
        music.aus.clip = music.clip = Clip("bgm");

        var wa = new GameObject("wa");
        wa.transform.localScale = new Vector3(3.4f, 3.4f, 3.4f);
        wa.AddComponent<Renderer>();
        var mesh = wa.AddComponent<MeshFilter>();
        var shape = wa.AddComponent<gamer>();
        shape.wa = wa;
        shape.hi = Child(wa, "hi", Vector3.zero);
        shape.hi.AddComponent<ParticleSystem>();
        shape.hi.SetActive(false);
        shape.startpos = startpos.transform;
        shape.bos = new Mesh { name = "bos" };
        mesh.mesh = shape.normal = new Mesh { name = "normal" };
        shape.comment = rating.transform;

        // Added after gamer, so gamer.Start registers the events that To.Start's first Load_Level fires.
        canvas.AddComponent<To>().Canvas = canvas.AddComponent<Canvas>();
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        // Passing false keeps local values, so the localPosition set next is an offset from the
        // parent, not a world position.
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = localPosition;
        return child;
    }

    static Button Button(GameObject parent, string name)
    {
        var button = Child(parent, name, Vector3.zero);
        button.AddComponent<Image>();
        return button.AddComponent<Button>();
    }

    /// <summary>
    /// An empty clip carrying only a name, which AudioSource writes to standard error, so tests can
    /// count lines such as "PlayOneShot: win".
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
