/*
 * Runs a one-screen tapping game. Start creates the audio sources, loads the saved settings and
 * store, activates Play Games, and schedules ad setup in TimeSkip two seconds later. Taps go
 * through tap: the first plays an intro, the next starts a round once start_anim sets taptostart,
 * and later taps score unless GB.finger signals a hit, which calls DEADF. Update swings the sensor
 * while a round is live. Coins exist only as the integer in Money.text, changed one at a time by
 * scheduled Invoke calls, and Save writes SaveJSON to disk after each burst. The static GB fields
 * hold the sound, ads, start and dead state shared across these methods.
 */
using System;
using System.Collections;
using System.IO;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


public class menu : MonoBehaviour, IRewardedVideoAdListener
{
    private bool isAuthenticatedToGameCenter;
    public Animation anim_udar;
    public Animator anim_canvas;
    /// <summary>
    /// Points this round; tap mirrors it into Score.text, and Restart resets it to 0.
    /// </summary>
    private int ball;
    public GameObject sensor;
    public GameObject Dead;
    public GameObject TapToPlay;
    /// <summary>
    /// DEADF and tap pick indices 0-2 with Random.Range(0, 3), so at least three prefabs are
    /// needed.
    /// </summary>
    public GameObject[] Blood;
    /// <summary>
    /// tap also picks indices 0-2, so three prefabs are needed.
    /// </summary>
    public GameObject[] tohk;
    public GameObject Rot;
    public GameObject TapAdd;
    public GameObject StoreMenu;
    public Text Score;
    public Text Best;
    public Text Money;
    public Rigidbody2D nog;
    public Image SoundIm;
    /// <summary>
    /// Parent whose child Buttons, inactive ones included, become StoreObjects; their order gives
    /// the item indices used by StoreOpen and the saved store list.
    /// </summary>
    public GameObject rect;

    public SpriteRenderer weapon;
    public SpriteRenderer fon;
    public GameObject Ads2xButton;

    /// <summary>
    /// Sensor z angle in degrees, swung by Update between about -15 and 180.
    /// </summary>
    private float rot_sensor;
    private SaveClass SaveJSON = new SaveClass();

    /// <summary>
    /// Added to the hinge anchor's base x of 4.5 in Update.
    /// </summary>
    private float rot_sdvig;
    private int napr_sdvig;
    /// <summary>
    /// 0 while the sensor angle rises, 1 while it falls.
    /// </summary>
    private int napr;
    /// <summary>
    /// start_anim sets this to 1 only after the intro animation ends, and tap needs it before
    /// GB.start can be set.
    /// </summary>
    private int taptostart;
    private int nagal;
    /// <summary>
    /// Counts Restart calls: the second call shows an interstitial in place of a reset, and the
    /// counter wraps to 0 at 10.
    /// </summary>
    private int ads_ind;

    public string leaderboardID = "BestScore4F";

    private AudioSource audio_tuk;
    private AudioSource audio_popal;
    private AudioSource audio_main;
    private AudioSource audio_sel;
    private AudioSource audio_krik_m;
    private AudioSource audio_money;

    private HingeJoint2D RotH;
    private Button[] StoreObjects;

    public AudioMixerGroup mix;

    [Header("Sounds")]
    public AudioClip tuk_sound;
    public AudioClip popal_sound;
    public AudioClip main_sound;
    public AudioClip sel_sound;
    public AudioClip money_sound;

    /// <summary>
    /// Clips are picked with Random.Range(0, 6), so six are needed; Start loads index 0 only as a
    /// first clip.
    /// </summary>
    public AudioClip[] krik_m_sound;
    /// <summary>
    /// Degrees added to or taken from rot_sensor each frame; Restart puts it back to 0.7.
    /// </summary>
    public float speed = 0.7f;
    private bool ok_find;
    /// <summary>
    /// The angle at which Update draws a new one. Update compares it with the floored sensor angle,
    /// which stays far below 999, so nothing matches before the first change_speed.
    /// </summary>
    private float rand_speed = 999;
    public int nn_sel;
    /// <summary>
    /// A draw of 0-6: 0-2 speed up, 3 slows, 4 cuts speed, 5 and 6 change nothing.
    /// </summary>
    public int nn_rand;

    /// <summary>
    /// Starts sign-in on the active Social platform and ignores the result.
    /// </summary>
    public static void AuthenticateToGameCenter()
    {
        Social.localUser.Authenticate((bool success) =>
        {

        });
    }


    /// <summary>
    /// Reports a score and ignores the result; DEADF calls Social.ReportScore directly.
    /// </summary>
    public static void ReportScore(long score, string leaderboardID)
    {
        Social.ReportScore(score, leaderboardID, success => {
        });
    }

    private IEnumerator start_anim()
    {
        anim_canvas.Play("StartGameBack");
        // Waits out the canvas animation so a tap during it cannot start the round early. The
        // animator enters the state a frame after Play.
        yield return null;
        yield return new WaitForSeconds(anim_canvas.GetCurrentAnimatorStateInfo(0).length);
        // From here, the next tap sets GB.start and begins the round.
        taptostart = 1;
    }

    /// <summary>
    /// Each call adds a separate AudioSource to this object, so different sounds can overlap;
    /// callers keep the returned source.
    /// </summary>
    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }

    void onGameEvent(int result_code, string eventName, string data)
    {
        Debug.Log(eventName + "----- leaderboard ------" + data);
    }

    /// <summary>
    /// Invoked once, two seconds after Start. Sets up Appodeal, then shows the bottom banner unless
    /// ads are off, either from GB.ads already being set or from a recorded no_ads purchase.
    /// </summary>
    void TimeSkip()
    {

        string key = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        Appodeal.setSmartBanners(true);
        Appodeal.confirm(Appodeal.SKIPPABLE_VIDEO);
        // Routes rewarded-video events to this object, so onRewardedVideoFinished can pay the
        // bonus.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(key, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.BANNER);
        if (PurchaseManager.CheckBuyState("no_ads"))
        {
            GB.ads = 1;
            print("ads off load");
        }
        if (GB.ads == 0)
        {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }
        AuthenticateToGameCenter();
    }

    void Awake()
    {
        // Update changes speed and rot_sdvig per frame rather than per second, so this cap also
        // sets how fast the sensor swings.
        Application.targetFrameRate = 60;
        // Keeps the screen awake, since play is tap-only and can run long without other input.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
        // Passing true includes inactive children, so the store buttons are found even while
        // StoreMenu is hidden.
        StoreObjects = rect.GetComponentsInChildren<Button>(true);

        RotH = Rot.GetComponent<HingeJoint2D>();

        audio_tuk = AddAudio(tuk_sound, false, false, 0.8f);
        audio_popal = AddAudio(popal_sound, false, false, 0.8f);
        audio_main = AddAudio(main_sound, true, false, 0.8f);
        audio_sel = AddAudio(sel_sound, false, false, 0.6f);
        // tap and DEADF swap in a random scream before each play.
        audio_krik_m = AddAudio(krik_m_sound[0], false, false, 0.8f);
        audio_money = AddAudio(money_sound, false, false, 0.8f);
        anim_canvas.Play("StartGame");

        // Must follow the AddAudio calls and precede StoreLoad, which reads the loaded store, w
        // and f.
        Load();
        // In GB.sound, 0 means sound on and 1 means off.
        if (GB.sound == 0)
        {
            audio_main.Play();
        }

        StoreLoad();

        PlayGamesPlatform.DebugLogEnabled = true;
        // Makes Play Games the Social.Active platform; ShowLeaderboard casts Social.Active to it.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {

        });


        // Stays hidden until the first tap shows it with a score of 0.
        Score.gameObject.SetActive(false);

        // Any non-consumable purchase turns ads off, whatever the product.
        PurchaseManager.OnPurchaseNonConsumable += PurchaseManagerEvent;

        Invoke("TimeSkip", 2);
    }

    /// <summary>
    /// Sets GB.ads so Restart skips interstitials and TimeSkip skips the banner, then hides ads
    /// through Appodeal.
    /// </summary>
    void PurchaseManagerEvent(PurchaseEventArgs args)
    {
        GB.ads = 1;
        Appodeal.hide(-1);
        print("buy ads off" + args.purchasedProduct.definition.id);
        if (GB.sound == 0)
        {
            audio_sel.Play();
        }
    }

    private static System.Action<bool> of;
    private static System.Action<bool> og;

    /// <summary>
    /// The cast throws InvalidCastException unless Play Games is the active platform, which Start
    /// arranges.
    /// </summary>
    public void ShowLeaderboard()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(GPGSIds.leaderboard_leaderboard);

        if (GB.sound == 0)
        {
            audio_sel.Play();
        }
    }

    /// <summary>
    /// SaveJSON.store holds indices into StoreObjects. Each owned button gets the owned background,
    /// and imgs[1], the first descendant after the button's own Transform, is shown. The saved
    /// weapon w and background f are then applied and highlighted.
    /// </summary>
    void StoreLoad()
    {
        foreach (int x in SaveJSON.store)
        {
            print("load " + x);
            StoreObjects[x].GetComponent<Image>().sprite = Resources.Load("4F/fon_w", typeof(Sprite)) as Sprite;
            Transform[] imgs = StoreObjects[x].GetComponentsInChildren<Transform>(true);
            imgs[1].gameObject.SetActive(true);
        }
        // The path is built from the index: w = 3 loads 4F/store/w3.
        weapon.sprite = Resources.Load("4F/store/w" + SaveJSON.w, typeof(Sprite)) as Sprite;
        StoreSelect(SaveJSON.w);
        fon.sprite = Resources.Load("4F/store/fon" + SaveJSON.f, typeof(Sprite)) as Sprite;
        // Called for w and again for f; each call resets only its own group, so both highlights
        // remain.
        StoreSelect(SaveJSON.f);
    }

    /// <summary>
    /// A name containing "w" marks a weapon: all weapon buttons are reset to white. Any other name
    /// resets every button whose name contains "f". Then the chosen button is tinted.
    /// </summary>
    public void StoreSelect(int obj)
    {
        if (StoreObjects[obj].name.Contains("w") == true)
        {
            foreach (Button o in StoreObjects)
            {
                if (o.name.Contains("w") == true)
                {
                    o.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }
            }
        }
        else
        {
            foreach (Button o in StoreObjects)
            {
                if (o.name.Contains("f") == true)
                {
                    o.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }
            }
        }

        StoreObjects[obj].GetComponent<Image>().color = new Color(248, 0, 0, 1);
    }

    /// <summary>
    /// Buys item obj for 500 coins. It records the item, shows the owned look and equips it. It
    /// schedules 500 minusMoney calls 0.002 s apart, the last at 499 × 0.002 = 0.998 s. Save runs
    /// at 1 s, so the saved balance includes the full deduction.
    /// </summary>
    void StoreOpenF(int obj)
    {
        SaveJSON.store.Add(obj);
        StoreObjects[obj].GetComponent<Image>().sprite = Resources.Load("4F/fon_w", typeof(Sprite)) as Sprite;
        Transform[] imgs = StoreObjects[obj].GetComponentsInChildren<Transform>(true);
        imgs[1].gameObject.SetActive(true);
        for (int i = 0; i < 500; i++)
        {
            Invoke("minusMoney", i * 0.002f);
        }
        if (StoreObjects[obj].name.Contains("w") == true)
        {
            weapon.sprite = Resources.Load("4F/store/w" + obj, typeof(Sprite)) as Sprite;
            SaveJSON.w = obj;
            StoreSelect(obj);
        }
        else
        {
            fon.sprite = Resources.Load("4F/store/fon" + obj, typeof(Sprite)) as Sprite;
            SaveJSON.f = obj;
            StoreSelect(obj);
        }

        Invoke("Save", 1);

        if (GB.sound == 0)
        {
            audio_sel.Play();
        }
    }

    /// <summary>
    /// Button handler. A sprite texture named fon_w marks an owned item, which is only equipped and
    /// saved. Any other item is bought through StoreOpenF when the balance is at least 500 and obj
    /// is not already in SaveJSON.store.
    /// </summary>
    public void StoreOpen(int obj)
    {
        print(StoreObjects[obj].GetComponent<Image>().sprite.texture.name);
        if (StoreObjects[obj].GetComponent<Image>().sprite.texture.name == "fon_w")
        {
            if (StoreObjects[obj].name.Contains("w") == true)
            {
                weapon.sprite = Resources.Load("4F/store/w" + obj, typeof(Sprite)) as Sprite;
                SaveJSON.w = obj;
                StoreSelect(obj);
            }
            else
            {
                fon.sprite = Resources.Load("4F/store/fon" + obj, typeof(Sprite)) as Sprite;
                SaveJSON.f = obj;
                StoreSelect(obj);
            }
            Save();
        }
        else
            if (int.Parse(Money.text) > 499)
        {
            if (SaveJSON.store.Count > 0)
            {
                foreach (int x in SaveJSON.store)
                {
                    if (x == obj)
                    {
                        ok_find = true;
                    }
                }
                if (ok_find == false)
                {
                    StoreOpenF(obj);
                    print("add " + obj);
                }
            }
            else
            {
                StoreOpenF(obj);
                print("add start " + obj);
            }

            print(obj);
        }
    }

    /// <summary>
    /// Cycles GB.sound: from 0, the increment gives 1, which mutes; from 1, it gives 2, which the
    /// second check wraps to 0 and unmutes.
    /// </summary>
    public void SoundOffOn()
    {
        GB.sound++;
        if (GB.sound == 1)
        {
            SoundIm.sprite = Resources.Load("4F/sound_off", typeof(Sprite)) as Sprite;
            audio_main.Stop();
        }
        if (GB.sound > 1)
        {
            GB.sound = 0;
            SoundIm.sprite = Resources.Load("4F/sound_on", typeof(Sprite)) as Sprite;
            audio_main.Play();
        }

        Save();

        // Plays even when sound is now off, unlike the other effects, which check GB.sound.
        audio_sel.Play();
    }

    /// <summary>
    /// The coin total is read back from the Money text, so it must hold an integer or int.Parse
    /// throws FormatException. best, store, w and f are already kept in SaveJSON. The whole object
    /// overwrites the setting file in persistentDataPath.
    /// </summary>
    public void Save()
    {
        SaveJSON.sound = GB.sound;
        SaveJSON.money = int.Parse(Money.text);


        string json = JsonUtility.ToJson(SaveJSON);
        File.WriteAllText(Application.persistentDataPath + "/setting", json);

        print("save");
    }

    /// <summary>
    /// FromJsonOverwrite fills the existing SaveJSON, so fields missing from the file keep their
    /// defaults. With no file, sound starts on and a first save is written from the current Money
    /// text.
    /// </summary>
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/setting"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/setting");
            JsonUtility.FromJsonOverwrite(json, SaveJSON);
            Best.text = "best " + SaveJSON.best;
            Money.text = "" + SaveJSON.money;
            GB.sound = SaveJSON.sound;
            if (GB.sound == 1)
            {
                SoundIm.sprite = Resources.Load("4F/sound_off", typeof(Sprite)) as Sprite;
            }
            if (GB.sound == 0)
            {
                SoundIm.sprite = Resources.Load("4F/sound_on", typeof(Sprite)) as Sprite;
            }
        }
        else
        {
            GB.sound = 0;
            Save();
        }
    }

    public void OpenStore()
    {
        StoreMenu.SetActive(true);
    }

    public void CloseStore()
    {
        StoreMenu.SetActive(false);
    }

    /// <summary>
    /// Adds one coin to the shown balance. The coin sound starts only if it is not already playing,
    /// so a burst of calls does not restart it each time.
    /// </summary>
    void addMoney()
    {
        if (audio_money.isPlaying == false && GB.sound == 0)
        {
            audio_money.Play();
        }
        Money.text = "" + (int.Parse(Money.text) + 1);
    }

    void minusMoney()
    {
        if (audio_money.isPlaying == false && GB.sound == 0)
        {
            audio_money.Play();
        }
        Money.text = "" + (int.Parse(Money.text) - 1);
    }

    /// <summary>
    /// DEADF calls this 11 times, 0.1 s apart; from 0.8, the volume reaches 0, where AudioSource
    /// clamps it.
    /// </summary>
    void fade_out_sound()
    {
        audio_main.volume -= 0.1f;
    }

    /// <summary>
    /// Restart's 11 steps raise the volume past 0.8 to the 1.0 clamp.
    /// </summary>
    void fade_in_sound()
    {
        audio_main.volume += 0.1f;
    }

    /// <summary>
    /// Ends the round. Setting GB.dead stops tap scoring and Update's swing. It also plays the hit
    /// effects, raises the best score, pays coins, reports the score and fades the music.
    /// </summary>
    public void DEADF()
    {
        Dead.SetActive(true);
        anim_canvas.Play("Dead");

        GB.dead = 1;

        anim_udar.Stop();
        anim_udar.Play("udar");

        Instantiate(Blood[UnityEngine.Random.Range(0, 3)], new Vector3(Rot.transform.position.x, Rot.transform.position.y, Rot.transform.position.z), Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-180, 180))));
        if (GB.sound == 0)
        {
            audio_popal.Play();
            audio_krik_m.clip = krik_m_sound[UnityEngine.Random.Range(0, 6)];
            audio_krik_m.Play();
        }

        // The new best stays in SaveJSON until the delayed Save writes it.
        if (int.Parse(Score.text) > SaveJSON.best)
        {
            SaveJSON.best = int.Parse(Score.text);
            Best.text = "best " + Score.text;
        }

        // One coin per point: a score of 20 schedules addMoney at 0, 0.05, … 0.95 s, and Save at
        // 20 × 0.05 = 1.0 s, after the last coin.
        for (int i = 0; i < int.Parse(Score.text); i ++)
        {
            Invoke("addMoney", i * 0.05f);
        }

        Invoke("Save", int.Parse(Score.text) * 0.05f);

        Social.ReportScore(int.Parse(Score.text), GPGSIds.leaderboard_leaderboard, success => {
        });

        for (int i = 0; i < 11; i++)
        {
            Invoke("fade_out_sound", i * 0.1f);
        }

    }

    void Ads2xOff()
    {
        Ads2xButton.SetActive(false);
    }

    /// <summary>
    /// Shows a rewarded video; the coins come only when it has been watched to the end.
    /// </summary>
    public void Ads2x()
    {
        // With no network, nothing is shown and no coins are granted.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            print("2X");
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    /// <summary>
    /// Grants the score again as coins, which doubles the round's payout. The button hides at once,
    /// so one round's coins are doubled once.
    /// </summary>
    public void onRewardedVideoFinished(double amount, string name)
    {
        Ads2xOff();
        for (int i = 0; i < int.Parse(Score.text); i++)
        {
            Invoke("addMoney", i * 0.05f);
        }
        Invoke("Save", int.Parse(Score.text) * 0.05f);
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects and throws if the tag is not defined.
    /// </summary>
    void DestroyAll(string tag)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
        for (int i = 0; i < objs.Length; i++)
            Destroy(objs[i]);
    }

    /// <summary>
    /// The counter steps 1, 2, … 10, then wraps to 0. On the call that makes it 2, with ads on,
    /// only an interstitial shows and the round is not reset, so the player must press Restart
    /// again. That gives one interstitial per ten calls.
    /// </summary>
    public void Restart()
    {
        ads_ind += 1;
        if (ads_ind == 2 && GB.ads == 0)
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
            print("ads");
        }

        if (ads_ind != 2 || GB.ads == 1)
        {
            print("restart");
            Dead.SetActive(false);
            anim_canvas.Play("DeadBack");
            GB.start = 0;
            taptostart = 0;
            rot_sensor = 0;
            napr = 0;
            speed = 0.7f;
            ball = 0;
            rot_sdvig = 0;
            // The base anchor, without the rot_sdvig offset that Update adds.
            RotH.connectedAnchor = new Vector2(4.5f, 0.0f);
            // tap raises the mass to 50 when a round starts.
            nog.mass = 10;
            DestroyAll("Respawn");
            TapToPlay.SetActive(true);
            sensor.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rot_sensor));

            if (GB.sound == 0)
            {
                // Drops the mixer group that tap assigned for play, but only while sound is on.
                audio_main.outputAudioMixerGroup = null;
            }

            if (GB.sound == 0)
            {
                audio_sel.Play();
            }

            for (int i = 0; i < 11; i++)
            {
                Invoke("fade_in_sound", i * 0.1f);
            }
        }

        if (ads_ind == 10)
        {
            ads_ind = 0;
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so a prompt lands at x and y in -5..4. It is
    /// re-parented under the canvas and set to unit scale.
    /// </summary>
    public void addTap()
    {
        GameObject temp_obj = Instantiate(TapAdd, new Vector3(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-5, 5), 0), Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-180, 180))));
        temp_obj.transform.parent = anim_canvas.gameObject.transform;
        temp_obj.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// With no round and taptostart still 0, a tap starts the intro and schedules 20 prompts, 0.8 s
    /// apart. Once start_anim sets taptostart, a tap begins the round. After that, each tap
    /// strikes. The stages are separate checks, so the tap that begins the round also strikes in
    /// the same call.
    /// </summary>
    public void tap()
    {
        if (GB.start == 0 && taptostart == 0)
        {
            StartCoroutine(start_anim());

            for (int i = 0; i < 20; i++)
            {
                Invoke("addTap", i * 0.8f);
            }

            GB.dead = 0;

            audio_main.outputAudioMixerGroup = mix;
            Score.text = "0";
            Score.gameObject.SetActive(true);
        }

        if (GB.dead == 0)
        {
            if (taptostart == 1 && GB.start == 0)
            {
                GB.start = 1;
                TapToPlay.SetActive(false);
                DestroyAll("tap");
                // Cancels prompts still scheduled from the 20 Invoke calls.
                CancelInvoke("addTap");
                nog.mass = 50;
                Ads2xButton.SetActive(true);
            }

            if (GB.start == 1 && taptostart == 1)
            {
                anim_udar.Stop();
                anim_udar.Play("udar");

                if (GB.nagal == 0)
                {
                    GB.nagal = 1;
                }

                if (GB.fingerb == 1) //если задел лбом
                {
                    Instantiate(Blood[UnityEngine.Random.Range(0, 3)], new Vector3(Rot.transform.position.x, Rot.transform.position.y, Rot.transform.position.z), Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-180, 180))));
                    if (GB.sound == 0)
                    {
                        audio_popal.Play();
                        audio_krik_m.clip = krik_m_sound[UnityEngine.Random.Range(0, 6)];
                        audio_krik_m.Play();
                    }
                }

                // A hit here calls DEADF, which sets GB.dead, so later taps skip this whole block.
                if (GB.finger == 1) //если смерть
                {
                    DEADF();
                }
                else //если не смерть
                {
                    Instantiate(tohk[UnityEngine.Random.Range(0, 3)], new Vector3(Rot.transform.position.x, Rot.transform.position.y, Rot.transform.position.z), Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(-180, 180))));
                    ball += 1; //добаляем очко

                    Score.text = "" + ball;

                    if (GB.sound == 0)
                    {
                        audio_tuk.Play();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Random.Range with ints excludes the max, so the new target is a whole angle from -15 to 179.
    /// </summary>
    void change_speed()
    {
        rand_speed = UnityEngine.Random.Range(-15, 180);
    }

    /// <summary>
    /// Runs only during a live round. Every 30 frames, nn_rand is drawn: a 3 in 7 chance adds
    /// 0.1-0.4 to speed while it is below 1.2, 1 in 7 subtracts 0.1-0.2 while it is above 0.5, and
    /// 1 in 7 multiplies it by 0.4 while it is above 1.
    /// </summary>
    void Update()
    {
        if (GB.dead == 0 && GB.start == 1)
        {
            nn_sel += 1;
            if (nn_sel == 30)
            {
                nn_rand = UnityEngine.Random.Range(0, 7);
                nn_sel = 0;
                if (nn_rand == 0 || nn_rand == 1 || nn_rand == 2)
                {
                    if (speed < 1.2f)
                    {
                        speed += UnityEngine.Random.Range(0.1f, 0.4f);
                    }
                }

                if (nn_rand == 3)
                {
                    if (speed > 0.5f)
                    {
                        speed -= UnityEngine.Random.Range(0.1f, 0.2f);
                    }
                }

                if (nn_rand == 4)
                {
                    if (speed > 1)
                    {
                        speed = speed * 0.4f;
                    }
                }
            }

            // At speed 0.7, the angle climbs 0.7° per frame and passes 179 after about 257 frames,
            // roughly 4.3 s at 60 fps. Then napr flips and the angle falls.
            if (rot_sensor < 180 && napr == 0)
            {
                rot_sensor += 1 * speed;
            }
            if (rot_sensor > 179 && napr == 0)
            {
                napr = 1;
                change_speed();
            }
            // 345 - 360 is -15, the lower end of the swing.
            if (rot_sensor > 345 - 360 && napr == 1)
            {
                rot_sensor -= 1 * speed;
            }
            if (rot_sensor < -15 && napr == 1)
            {
                napr = 0;
                change_speed();
            }

            // Flooring gives a whole angle to compare with rand_speed; a match draws only a new
            // target and leaves speed as is.
            if (Mathf.Floor(rot_sensor) == rand_speed)
            {
                print("speed rand");
                change_speed();
            }

            // rot_sdvig moves by 0.005 per frame. It turns after passing 0.4 and after dropping
            // below -0.1, so it stays between about -0.1 and 0.4, and each leg takes about 100
            // frames.
            if (rot_sdvig > 0.4f && napr_sdvig == 0)
            {
                napr_sdvig = 1;
            }
            if (rot_sdvig < -0.1f && napr_sdvig == 1)
            {
                napr_sdvig = 0;
            }
            if (rot_sdvig < 0.5f && napr_sdvig == 0)
            {
                rot_sdvig += 0.005f;
            }
            if (rot_sdvig > -0.2f && napr_sdvig == 1)
            {
                rot_sdvig -= 0.005f;
            }

            // Slides the hinge's connected anchor x between about 4.4 and 4.9, which moves the
            // swinging part side to side.
            RotH.connectedAnchor = new Vector2(4.5f + rot_sdvig, 0.0f);

            sensor.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rot_sensor));
        }
    }
}
