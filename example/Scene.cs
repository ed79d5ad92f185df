using System;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the engine would load it, with menu and the other scripts
/// wired to its objects.
/// </summary>
public class Scene
{
    public menu menu;
    public PurchaseManager purchases;

    /// <summary>
    /// The child of Rot that rotation keeps upright.
    /// </summary>
    public GameObject upright;

    /// <summary>
    /// Unloads any earlier scene and builds this one; its scripts start on the next frame.
    /// </summary>
    public static Scene Build()
    {
        Engine.Clear();
        Scene scene = new Scene();
        menu m = scene.menu = Add<menu>("menu");
        m.anim_canvas = Add<Animator>("Canvas");
        m.anim_canvas.stateLengths["StartGameBack"] = 1;
        m.anim_udar = Add<Animation>("udar");
        m.sensor = new GameObject("sensor");
        m.Dead = Hidden("Dead");
        m.TapToPlay = new GameObject("TapToPlay");
        m.StoreMenu = Hidden("StoreMenu");
        m.Ads2xButton = Hidden("Ads2xButton");
        m.Rot = Add<HingeJoint2D>("Rot").gameObject;
        scene.upright = Add<rotation>("shadow").gameObject;
        scene.upright.transform.parent = m.Rot.transform;
        m.nog = Add<Rigidbody2D>("nog");
        m.SoundIm = Add<Image>("SoundIm");
        m.SoundIm.sprite = Art("4F/sound_on");
        m.weapon = Add<SpriteRenderer>("weapon");
        m.fon = Add<SpriteRenderer>("fon");
        m.mix = new AudioMixerGroup();
        m.Score = Add<Text>("Score");
        m.Score.text = "0";
        m.Best = Add<Text>("Best");
        m.Best.text = "best 0";
        m.Money = Add<Text>("Money");
        m.Money.text = "0";
        m.tuk_sound = new AudioClip();
        m.popal_sound = new AudioClip();
        m.main_sound = new AudioClip();
        m.sel_sound = new AudioClip();
        m.money_sound = new AudioClip();
        m.krik_m_sound = Enumerable.Range(0, 6).Select(i => new AudioClip()).ToArray();
        m.Blood = Enumerable.Range(0, 3).Select(i => Prefab("Blood" + i, "Respawn")).ToArray();
        m.tohk = Enumerable.Range(0, 3).Select(i => Prefab("tohk" + i, "Respawn")).ToArray();
        m.TapAdd = Prefab("TapAdd", "tap");

        // The store's buttons, weapons first, each with its owned mark as its only child.
        m.rect = new GameObject("rect");
        m.rect.transform.parent = m.StoreMenu.transform;
        foreach (string name in new[] { "w0", "w1", "w2", "fon3", "fon4", "fon5" })
        {
            Button button = Add<Button>(name);
            button.transform.parent = m.rect.transform;
            button.gameObject.AddComponent<Image>().sprite = Art("4F/store/price");
            Hidden("owned").transform.parent = button.transform;
        }

        scene.purchases = Add<PurchaseManager>("PurchaseManager");
        scene.purchases.nonConsumables = new[] { "no_ads" };
        return scene;
    }

    /// <summary>
    /// Prints what the screen shows.
    /// </summary>
    public void Print()
    {
        menu m = menu;
        GameObject[] panels = { m.TapToPlay, m.Dead, m.StoreMenu, m.Ads2xButton };
        Console.WriteLine("Score " + m.Score.text + " | " + m.Best.text + " | Money " + m.Money.text);
        Console.WriteLine("showing: " + string.Join(" ", panels.Where(o => o.activeSelf).Select(o => o.name))
            + " | banner " + (Appodeal.bannerShown ? "up" : "down")
            + (Appodeal.rewardedVideoShown ? " | rewarded video up" : "") + " | sound icon " + m.SoundIm.sprite.texture.name);
        Console.WriteLine("weapon " + m.weapon.sprite.texture.name + " | background " + m.fon.sprite.texture.name);
        Button[] items = m.rect.GetComponentsInChildren<Button>(true);
        Console.WriteLine("store:" + string.Concat(Enumerable.Range(0, items.Length).Select(i => " " + items[i].name
            + "=" + items[i].GetComponent<Image>().sprite.texture.name + (Owned(i) ? ",owned" : "") + (Chosen(i) ? ",chosen" : ""))));
        Console.WriteLine("pointer " + PointerAngle().ToString("0.0"));
    }

    /// <summary>
    /// Whether store button N shows its owned mark.
    /// </summary>
    public bool Owned(int index)
    {
        return Item(index).GetComponentsInChildren<Transform>(true)[1].gameObject.activeSelf;
    }

    /// <summary>
    /// Whether store button N is highlighted as the chosen one.
    /// </summary>
    public bool Chosen(int index)
    {
        return Item(index).GetComponent<Image>().color.g == 0;
    }

    /// <summary>
    /// The pointer's angle in degrees.
    /// </summary>
    public float PointerAngle()
    {
        Quaternion q = menu.sensor.transform.localRotation;
        return (float)(2 * Math.Atan2(q.z, q.w) * 180 / Math.PI);
    }

    private Button Item(int index)
    {
        return menu.rect.GetComponentsInChildren<Button>(true)[index];
    }

    private static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static GameObject Hidden(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    private static Sprite Art(string path)
    {
        return Resources.Load(path, typeof(Sprite)) as Sprite;
    }

    private static GameObject Prefab(string name, string tag)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        return Engine.Prefab(obj);
    }
}
