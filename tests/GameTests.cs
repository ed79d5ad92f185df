/*
 * Plays the game through a built scene, stepping the engine frame by frame and checking the menu's
 * UI, the saved JSON and the console output. Each test gets its own temp folder as the persistent
 * data path, reset static flags and a captured console, and Dispose restores the console and
 * deletes the folder. Launch optionally seeds a save before building the scene. Wait turns seconds
 * into frames, and Count searches the captured output. StartRound and Die chain taps into whole
 * rounds.
 */
using System;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game through the example's scene, one launch a test, each with a fresh save folder.
/// The engine's state is static, so all tests share one collection.
/// </summary>
[Collection("engine")]
public class GameTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts in an empty folder with no
    /// save file.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Kept so Dispose can put the real console back; otherwise later tests would keep writing into
    /// this test's buffer.
    /// </summary>
    private readonly TextWriter stdout = Console.Out;
    private readonly StringWriter output = new StringWriter();
    private Scene scene;

    public GameTests()
    {
        Application.persistentDataPath = folder;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Static values survive from one test to the next in the shared collection, so they are
        // zeroed here before each launch.
        GB.ads = GB.sound = GB.dead = GB.start = GB.nagal = GB.finger = GB.fingerb = 0;
        Appodeal.bannerShown = Appodeal.rewardedVideoShown = false;
        // From here on, sign-ins, ad shows and leaderboard reports land in this buffer, which
        // Count searches.
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(stdout);
        Directory.Delete(folder, true);
    }

    private menu m
    {
        get { return scene.menu; }
    }

    /// <summary>
    /// A given save is written before Scene.Build, so the file is already there when the scene
    /// starts. The single frame afterwards runs the first update.
    /// </summary>
    private void Launch(string save = null)
    {
        if (save != null)
        {
            File.WriteAllText(folder + "/setting", save);
        }
        scene = Scene.Build();
        Engine.Frame();
    }

    private static void Wait(float seconds)
    {
        // Sixty frames stand for one second, so Wait(1) runs 60 frames and Wait(2) runs 120.
        for (int i = 0; i < seconds * 60; i++)
        {
            Engine.Frame();
        }
    }

    private SaveClass Saved()
    {
        // Reads back the file the game wrote, so assertions see what was actually persisted rather
        // than what is on screen.
        return JsonConvert.DeserializeObject<SaveClass>(File.ReadAllText(folder + "/setting"));
    }

    private bool Playing(AudioClip clip)
    {
        // Passing true also searches inactive children. First throws if no source holds the clip.
        return m.GetComponentsInChildren<AudioSource>(true).First(a => a.clip == clip).isPlaying;
    }

    private int Count(string text)
    {
        // Counts matching lines, so a line that holds the text twice still counts once.
        return output.ToString().Split('\n').Count(l => l.Contains(text));
    }

    /// <summary>
    /// The two-tap start; the tap that starts play is also the round's first hit.
    /// </summary>
    private void StartRound()
    {
        m.tap();
        // The pause matters: TwoTapStart shows that a second tap 0.9 s after the first leaves
        // GB.start at 0, while a tap a second later starts play.
        Wait(1.1f);
        m.tap();
    }

    private void Die(int hits)
    {
        StartRound();
        // The tap that starts play is already hit 1, so only hits − 1 more taps follow; Die(3)
        // ends with a score of 3.
        for (int i = 1; i < hits; i++)
        {
            m.tap();
        }
        // Set only for the last tap, which ends the round, then cleared so later taps in the same
        // test score normally.
        GB.finger = 1;
        m.tap();
        GB.finger = 0;
    }

    [Fact]
    public void LaunchWithoutSaveWritesDefaultAndPlaysMusic()
    {
        Launch();
        SaveClass saved = Saved();
        Assert.Equal(0, saved.sound);
        Assert.Equal(0, saved.money);
        Assert.True(Playing(m.main_sound));
        // The default save's w and f values pick the textures, so "w" + w and "fon" + f must
        // match.
        Assert.Equal("w" + saved.w, m.weapon.sprite.texture.name);
        Assert.Equal("fon" + saved.f, m.fon.sprite.texture.name);
    }

    [Fact]
    public void LaunchRestoresTheSave()
    {
        // The store list [2,5] must come back as both owned and chosen, while unlisted items stay
        // unowned.
        Launch("{\"best\":9,\"money\":700,\"sound\":1,\"w\":2,\"f\":5,\"store\":[2,5]}");
        Assert.Equal("best 9", m.Best.text);
        Assert.Equal("700", m.Money.text);
        Assert.Equal(1, GB.sound);
        Assert.Equal("sound_off", m.SoundIm.sprite.texture.name);
        Assert.False(Playing(m.main_sound));
        Assert.Equal("w2", m.weapon.sprite.texture.name);
        Assert.Equal("fon5", m.fon.sprite.texture.name);
        Assert.True(scene.Owned(2) && scene.Owned(5) && scene.Chosen(2) && scene.Chosen(5));
        Assert.False(scene.Owned(0) || scene.Chosen(0) || scene.Chosen(3));
        Assert.Equal("fon_w", m.rect.GetComponentsInChildren<Image>(true)[2].sprite.texture.name);
    }

    [Fact]
    public void BannerAndSecondSignInTwoSecondsAfterLaunch()
    {
        Launch();
        // Checks before and after two seconds pin the banner and the second sign-in to a delay
        // between 1.9 s and 2.1 s.
        Wait(1.9f);
        Assert.False(Appodeal.bannerShown);
        Assert.Equal(1, Count("signed in"));
        Wait(0.2f);
        Assert.True(Appodeal.bannerShown);
        Assert.Equal(2, Count("signed in"));
    }

    [Fact]
    public void TwoTapStart()
    {
        Launch();
        m.tap();
        Wait(0.9f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("tap").Length);
        m.tap();
        Assert.Equal(0, GB.start);
        Assert.True(m.TapToPlay.activeSelf);
        Wait(1);
        m.tap();
        Assert.Equal(1, GB.start);
        Assert.False(m.TapToPlay.activeSelf);
        Assert.True(m.Ads2xButton.activeSelf);
        // After starting, the mass is 50; RestartResets... expects 10 again after a restart.
        Assert.Equal(50, m.nog.mass);
        Wait(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("tap"));
    }

    [Fact]
    public void HitsScoreHeadBleedsFingerKills()
    {
        Launch();
        StartRound();
        Assert.Equal("1", m.Score.text);
        // With GB.fingerb set, the tap still scores and leaves three Respawn-tagged objects, but
        // the round does not end.
        GB.fingerb = 1;
        m.tap();
        Assert.Equal("2", m.Score.text);
        Assert.Equal(0, GB.dead);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Respawn").Length);
        GB.fingerb = 0;
        GB.finger = 1;
        m.tap();
        Assert.Equal(1, GB.dead);
        Assert.True(m.Dead.activeSelf);
        Assert.Equal("2", m.Score.text);
        // Once dead, further taps no longer change the score.
        m.tap();
        Assert.Equal("2", m.Score.text);
    }

    [Fact]
    public void PointerSweepsAndTurnsAtEachEnd()
    {
        Launch();
        // A speed of 10 moves the pointer 10 degrees a frame. The asserted angles start at 10,
        // peak at 170, fall through 160, bottom at −20 and are back at −10 by frame 38.
        m.speed = 10;
        m.nn_sel = -100000;
        StartRound();
        float[] angles = new float[40];
        for (int i = 0; i < angles.Length; i++)
        {
            Engine.Frame();
            angles[i] = scene.PointerAngle();
        }
        Assert.Equal(10, angles[0], 3);
        Assert.Equal(170, angles.Max(), 3);
        Assert.Equal(160, angles[18], 3);
        Assert.Equal(-20, angles.Min(), 3);
        Assert.Equal(-10, angles[37], 3);
        Assert.Equal(4.7f, m.Rot.GetComponent<HingeJoint2D>().connectedAnchor.x, 3);
    }

    [Fact]
    public void DeathKeepsBestCountsCoinsThenSavesAndReports()
    {
        Launch();
        Die(3);
        Assert.Equal("best 3", m.Best.text);
        // Best updates at once, but the coin label counts up later, so it still reads 0 until the
        // short wait has passed.
        Assert.Equal("0", m.Money.text);
        Wait(0.2f);
        Assert.Equal("3", m.Money.text);
        Assert.Equal(3, Saved().money);
        Assert.Equal(3, Saved().best);
        m.ShowLeaderboard();
        Assert.Equal(1, Count("best 3"));

        m.Restart();
        // A one-hit round leaves best at 3 and adds one coin, so money goes from 3 to 4.
        Die(1);
        Wait(0.2f);
        Assert.Equal("best 3", m.Best.text);
        Assert.Equal(3, Saved().best);
        Assert.Equal(4, Saved().money);
    }

    [Fact]
    public void DoubleCoinsOnlyOnlineOnceForAWatchedVideo()
    {
        Launch();
        Die(3);
        Wait(1);
        // While offline, Ads2x does nothing, and even a rewarded close leaves the coins and the
        // button unchanged.
        Application.internetReachability = NetworkReachability.NotReachable;
        m.Ads2x();
        Appodeal.CloseRewardedVideo(true);
        Wait(0.2f);
        Assert.Equal("3", m.Money.text);
        Assert.True(m.Ads2xButton.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        m.Ads2x();
        Assert.Equal(1, Count("REWARDED_VIDEO"));
        // An unrewarded close gives nothing and keeps the button so the player can try again.
        Appodeal.CloseRewardedVideo(false);
        Wait(0.2f);
        Assert.Equal("3", m.Money.text);
        Assert.True(m.Ads2xButton.activeSelf);
        // Two requests followed by one rewarded close double the coins only once, 3 to 6, and hide
        // the button.
        m.Ads2x();
        m.Ads2x();
        Appodeal.CloseRewardedVideo(true);
        Assert.False(m.Ads2xButton.activeSelf);
        Wait(0.2f);
        Assert.Equal("6", m.Money.text);
        Assert.Equal(6, Saved().money);
    }

    [Fact]
    public void RestartResetsAndTheSecondOfTenShowsAnInterstitial()
    {
        Launch();
        Die(2);
        // Restart brings back the pre-start values: speed 0.7, mass 10, pointer at 0 and no
        // Respawn objects.
        m.Restart();
        Assert.False(m.Dead.activeSelf);
        Assert.True(m.TapToPlay.activeSelf);
        Assert.Equal(0, GB.start);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Respawn"));
        Assert.Equal(10, m.nog.mass);
        Assert.Equal(0.7f, m.speed);
        Assert.Equal(0, scene.PointerAngle(), 3);

        Die(2);
        // The second restart shows an interstitial and leaves the Dead screen up; one more restart
        // clears it.
        m.Restart();
        Assert.Equal(1, Count("INTERSTITIAL"));
        Assert.True(m.Dead.activeSelf);
        m.Restart();
        Assert.False(m.Dead.activeSelf);

        // With GB.ads set, ten more restarts add no interstitial, so the count stays at 1.
        GB.ads = 1;
        for (int i = 3; i <= 12; i++)
        {
            Die(1);
            m.Restart();
            Assert.False(m.Dead.activeSelf);
        }
        Assert.Equal(1, Count("INTERSTITIAL"));
    }

    [Fact]
    public void StoreBuysWithCoinsAndChoosesOwnedForFree()
    {
        // Starting from 1200 coins, buying 1 costs 500 (to 700) and buying 2 costs another 500 (to
        // 200). Item 4 then stays unbought at 200.
        Launch("{\"money\":1200,\"w\":0,\"f\":3,\"store\":[]}");
        m.OpenStore();
        Assert.True(m.StoreMenu.activeSelf);
        m.StoreOpen(1);
        Assert.True(scene.Owned(1) && scene.Chosen(1) && scene.Chosen(3));
        Assert.False(scene.Chosen(0));
        Assert.Equal("w1", m.weapon.sprite.texture.name);
        // The coin label and the save update after a delay, so they are checked only after 1.1 s.
        Wait(1.1f);
        Assert.Equal("700", m.Money.text);
        Assert.Equal(700, Saved().money);
        Assert.Equal(1, Saved().w);
        Assert.Equal(new[] { 1 }, Saved().store);

        m.StoreOpen(2);
        Wait(1.1f);
        Assert.Equal("200", m.Money.text);
        // Choosing an owned item again is free: money stays 200, 1 is selected and 2 no longer is.
        m.StoreOpen(1);
        Assert.Equal("w1", m.weapon.sprite.texture.name);
        Assert.True(scene.Chosen(1));
        Assert.False(scene.Chosen(2));
        Assert.Equal(1, Saved().w);

        m.StoreOpen(4);
        Wait(1.1f);
        Assert.Equal("200", m.Money.text);
        Assert.False(scene.Owned(4));
        Assert.Equal("fon3", m.fon.sprite.texture.name);
        m.CloseStore();
        Assert.False(m.StoreMenu.activeSelf);
    }

    [Fact]
    public void SoundOffAndOnIsSaved()
    {
        Launch();
        m.SoundOffOn();
        Assert.Equal("sound_off", m.SoundIm.sprite.texture.name);
        Assert.False(Playing(m.main_sound));
        Assert.Equal(1, Saved().sound);
        m.SoundOffOn();
        Assert.Equal("sound_on", m.SoundIm.sprite.texture.name);
        Assert.True(Playing(m.main_sound));
        Assert.Equal(0, Saved().sound);
    }

    [Fact]
    public void NoAdsStaysUnpaidUntilPaid()
    {
        Launch();
        Wait(2.1f);
        // Without a paid purchase, the buy fails and is logged, and ads and the banner stay on.
        scene.purchases.BuyNonConsumable(0);
        Assert.Equal(1, Count("no_ads failed"));
        Assert.Equal(0, GB.ads);
        Assert.True(Appodeal.bannerShown);
        Assert.False(PurchaseManager.CheckBuyState("no_ads"));

        // Only the next purchase is paid. It sets GB.ads, hides the banner and marks no_ads as
        // bought.
        UnityPurchasing.PayNextPurchase();
        scene.purchases.BuyNonConsumable(0);
        Assert.Equal(1, GB.ads);
        Assert.False(Appodeal.bannerShown);
        Assert.True(PurchaseManager.CheckBuyState("no_ads"));
    }

    [Fact]
    public void RotationKeepsItsStartOrientation()
    {
        Launch();
        // Rot is turned 40 degrees, yet after one frame upright is back to the identity rotation
        // (z 0, w 1).
        m.Rot.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 40));
        Engine.Frame();
        Assert.Equal(0, scene.upright.transform.rotation.z, 4);
        Assert.Equal(1, scene.upright.transform.rotation.w, 4);
    }

    [Fact]
    public void ReportScoreKeepsTheBestOnTheLeaderboard()
    {
        Launch();
        // A lower score reported later does not replace a higher one, so only "best 7" is shown.
        menu.ReportScore(7, GPGSIds.leaderboard_leaderboard);
        menu.ReportScore(5, GPGSIds.leaderboard_leaderboard);
        m.ShowLeaderboard();
        Assert.Equal(1, Count(GPGSIds.leaderboard_leaderboard + ": best 7"));
    }
}
