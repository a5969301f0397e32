/*
 * Checks parts that the menu flows do not reach directly: the GUI scale matrices, the XML settings
 * file used off Android, and components built by hand inside a running battle. The tests create
 * GameObjects themselves and call component methods directly. They read results from the
 * components, from the file system, and from the recorded audio and Android calls.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests
{
    [Fact]
    public void ScreenScaleFitsFillsOrLeavesTheScreenAndScalesTheGuiOnce()
    {
        // The expected values work out for a 1280 by 720 screen. Fit takes the smaller of 1280/800
        // = 1.6 and 720/480 = 1.5, then centres the 1200-wide result with (1280 - 1200) / 2 = 40
        // on x.
        Matrix4x4 fit = ScreenScaleUtil.GetScreenScaleMatrix(new Vector2(800, 480), ScreenScaleType.Fit);
        Assert.Equal(1.5f, fit.m00, 3);
        Assert.Equal(40f, fit.m03, 3);
        Assert.Equal(0f, fit.m13, 3);
        // Full scales y by the larger ratio, 1.6, making the height 768, so the offset is (720 -
        // 768) / 2 = -24 on y.
        Matrix4x4 full = ScreenScaleUtil.GetScreenScaleMatrix(new Vector2(800, 480), ScreenScaleType.Full);
        Assert.Equal(1.6f, full.m11, 3);
        Assert.Equal(-24f, full.m13, 3);
        Assert.Equal(Matrix4x4.identity, ScreenScaleUtil.GetScreenScaleMatrix(new Vector2(800, 480), ScreenScaleType.None));
        // For 1000 by 500, the smaller ratio is 1280/1000 = 1.28. That leaves 640 of height,
        // centred with an offset of 40 on y.
        Matrix4x4 tall = ScreenScaleUtil.GetScreenScaleMatrix(new Vector2(1000, 500), ScreenScaleType.Fit);
        Assert.Equal(1.28f, tall.m00, 3);
        Assert.Equal(40f, tall.m13, 3);

        GUI.matrix = Matrix4x4.identity;
        // The second Begin, which asks for Full, leaves the rate at Fit's 1.5. A single End then
        // restores the identity matrix set before the first Begin.
        ScreenScaleUtil.BeginScreenScale();
        ScreenScaleUtil.BeginScreenScale(ScreenScaleType.Full);
        Assert.Equal(ScreenScaleUtil.ScaleMatrix, GUI.matrix);
        Assert.Equal(1.5f, ScreenScaleUtil.ScaleRate, 3);
        ScreenScaleUtil.EndScreenScale();
        Assert.Equal(Matrix4x4.identity, GUI.matrix);
    }

    [Fact]
    public void SettingsFileIsWrittenAndReadBackWhenNotOnAndroid()
    {
        Main main = Play.BattleAfterTutorial(1, "RANK=4");
        // The XML file is written to the current directory, so the test moves into an empty
        // temporary directory. The finally block moves back even if an assertion fails.
        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        try
        {
            main.gameData.isAndroid = false;
            // The file takes RANK 4 from the saved settings and GuideStep 6 from
            // BattleAfterTutorial.
            main.gameData.CreateSetXmlFile();
            string file = Directory.GetFiles(dir).Single();
            Assert.EndsWith("castleWar.xml", file);
            string xml = File.ReadAllText(file);
            Assert.Contains("encoding=\"GB2312\"", xml);
            Assert.Contains("<RANK>4</RANK>", xml);
            Assert.Contains("<GuideStep>6</GuideStep>", xml);

            main.sysConfig.isBgOn = 1;
            // Saving a single named key and saving with no key both write the changed field to the
            // file.
            main.gameData.SaveSetToXml("isBgOn");
            Assert.Contains("<isBgOn>1</isBgOn>", File.ReadAllText(file));
            main.sysConfig.highestScore = 77;
            main.gameData.SaveSetToXml();
            Assert.Contains("<highestScore>77</highestScore>", File.ReadAllText(file));

            // Editing the file by hand and loading it updates the live config, and also writes
            // RANK back into the settings file that Play.Saved reads.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<RANK>4</RANK>", "<RANK>1</RANK>"));
            main.gameData.LoadSetFrmXml();
            Assert.Equal(1, main.sysConfig.RANK);
            Assert.Equal(1, Play.Saved("RANK"));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void UnattachedPartsWorkWhenCalled()
    {
        Main main = Play.BattleAfterTutorial();

        // Both parts are attached through Engine.Attach. One second of game time lets them update,
        // after which the map's texture has been set and the mover sits at x = 1.
        GameObject map = new GameObject("map");
        smallMap mini = Engine.Attach<smallMap>(map);
        map.AddComponent<UITexture>();
        GameObject mover = new GameObject("mover");
        Engine.Attach<MoveTest>(mover);
        Play.Do("wait 1");
        Assert.Same(mini.t, map.GetComponent<UITexture>().material.mainTexture);
        Assert.Equal(1f, mover.transform.localPosition.x, 3);

        GameObject holder = new GameObject("bg");
        holder.transform.parent = main.bgContainer.transform;
        Background bg = holder.AddComponent<Background>();
        // init parents the sprite under the container, and setting id 3 then picks background_03
        // and places it at (-50, 50, 0).
        bg.init(main.bgContainer);
        bg.id = 3;
        Assert.Equal("background_03", bg.backgroundSp.spriteName);
        Assert.Same(main.bgContainer.transform, bg.backgroundSp.transform.parent);
        Assert.Equal(new Vector3(-50, 50, 0), bg.backgroundSp.transform.localPosition);

        // Ten sprites, each parented to the one before, with depthId values 1 to 10.
        MyGameObject[] chain = new MyGameObject[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject go = new GameObject("depth" + i);
            go.AddComponent<UISprite>();
            chain[i] = go.AddComponent<MyGameObject>();
            chain[i].depthId = i + 1;
            if (i > 0) chain[i].parentSp = chain[i - 1].GetComponent<UISprite>();
        }
        Assert.Equal(1, chain[9].depthLevel);
        Play.Do("wait 0.1");
        Assert.Equal(0, chain[0].GetComponent<UISprite>().depth);
        // After one update, the root, which has no parent, has depth 0. The tenth sprite, nine
        // parents deep, expects 100 * 100 * 9 plus its depthId of 10, which is 90010.
        Assert.Equal(100 * 100 * 9 + 10, chain[9].GetComponent<UISprite>().depth);

        AndroidJavaObject.calls.Clear();
        // Each ad call is recorded as one Android call, in order.
        YoumiAD.getInstance().showYouMiADSpot();
        YoumiAD.getInstance().hideYouMiAD();
        Assert.Equal(new[] { "showSpot", "hideBanner" }, AndroidJavaObject.calls);

        AudioSource.played.Clear();
        // A null clip plays nothing. A real clip gets a new AudioSource, the last one on Main,
        // which plays it with linear rolloff.
        main.PlayAudioClip(null);
        Assert.Empty(AudioSource.played);
        AudioClip clip = new AudioClip();
        main.PlayAudioClip(clip);
        AudioSource source = main.GetComponents<AudioSource>().Last();
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
        Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
    }
}
