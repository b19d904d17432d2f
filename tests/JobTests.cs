/*
 * Plays each job of the game through the stub engine and checks what follows: the scene that
 * Engine.SceneName names, objects' activeSelf flags, transform and colour values, and the lines
 * that Engine.Say kept in Engine.Lines. Each test feeds input and game time through Game, then
 * asserts. The sound and ad checks compare whole lines, so they rely on the exact formats that the
 * stub AudioSource and Advertisement write.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played with the touches, button presses and time of the example's commands.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void BootKeepsOneOfEachManagerAcrossLoadsAndHome()
    {
        // The managers are taken before any load, so the Same checks below show that these
        // boot-time objects survived the loads rather than being made again.
        SoundManager sound = SoundManager.instance;
        EventManager events = EventManager.instance;
        BricksAdMob ads = BricksAdMob.instance;
        Game.Click("Play");
        Game.Wait(2f);
        Game.Click("BtnHome_Click");
        Game.Wait(1f);

        Assert.Equal("Main_Menue", Engine.SceneName);
        // FindObjectsOfType returns components on live, active objects only, and Assert.Single
        // fails on zero or two, so a second copy made by a reloaded scene would show here.
        Assert.Same(sound, Assert.Single(Object.FindObjectsOfType<SoundManager>()));
        Assert.Same(events, Assert.Single(Object.FindObjectsOfType<EventManager>()));
        Assert.Same(ads, Assert.Single(Object.FindObjectsOfType<BricksAdMob>()));
        // AudioSource.Play writes this line, with volume 1f printed as 1; exactly one such line
        // means the music was started once and no load started it again.
        Assert.Single(Engine.Lines, "music playing: Bg (volume 1)");
    }

    [Fact]
    public void MainMenuButtonsSwitchSoundAndMusic()
    {
        AudioSource effects = SoundManager.instance.GetComponent<AudioSource>();
        AudioSource music = SoundManager.instance.MusicSource.GetComponent<AudioSource>();

        Game.Click("SoundOff");
        Game.Click("MusicOff");
        Assert.Equal(0f, effects.volume);
        Assert.False(music.isPlaying);

        Game.Click("SoundOn");
        Game.Click("MusicOn");
        Assert.Equal(1f, effects.volume);
        Assert.True(music.isPlaying);
        // UnPause writes this line only after a Pause, while a fresh Play would write "music
        // playing" instead, so this line tells resuming apart from restarting.
        Assert.Contains("music resumed: Bg", Engine.Lines);
    }

    [Theory]
    [InlineData("BtnNext_Click", "Scene3")]
    [InlineData("BtnHome_Click", "Main_Menue")]
    public void CakePickerSelectsThenLeaves(string button, string scene)
    {
        Game.Click("Play");
        Game.Wait(1.5f);
        Game.Click("BtnCake_Click", "cake2");
        Assert.Equal(2, SelectionScene.selectedCake);
        // activeSelf reads the object's own flag only, so this passes even if a parent is
        // inactive.
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click(button);
        Game.Wait(0.6f);
        Assert.Equal(scene, Engine.SceneName);
    }

    [Fact]
    public void Scene3PoursTheFourIngredientsInTurn()
    {
        Load("Scene3");
        foreach (string item in new[] { "Floor", "Sugar", "BakingPowder", "Milk" })
        {
            // Checking before each drag shows that Next stays hidden until the fourth ingredient
            // is in.
            Assert.False(Obj("BtnNext").activeSelf);
            Game.Drag(item, "Bowl");
            Game.Wait(1.1f);
            Assert.True(Obj(item + "_Particle").activeSelf);
            Game.Wait(7.5f);
            Assert.False(Obj(item + "_Particle").activeSelf);
            // The precision argument rounds both values to two decimals, so a float that ends at
            // 5.9801 still matches 5.98.
            Assert.Equal(5.98f, Obj(item).transform.localPosition.x, 2);
        }
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click("BtnNext_Click");
        Assert.Equal("Scene4", Engine.SceneName);
    }

    [Fact]
    public void Scene4MixesEggsCheeseAndChocolate()
    {
        Load("Scene4");
        Game.Drag("Egg1", "Bowl");
        Game.Wait(3f);
        Game.Drag("Egg2", "Bowl");
        Game.Wait(3f);
        Assert.Equal(0.99f, Obj("EggInBowl (2)").transform.localScale.x, 2);
        Game.Drag("Cheez", "Bowl");
        Game.Wait(4f);
        Assert.Equal(1f, Obj("CheezInBowl").GetComponent<SpriteRenderer>().color.a, 2);
        Game.Drag("Chocolate", "Bowl");
        Game.Wait(6.5f);
        // Next is still hidden after the chocolate; it shows only after the Machine drag.
        Assert.False(Obj("BtnNext").activeSelf);
        Game.Drag("Machine", "Bowl");
        Game.Wait(7.5f);
        Assert.Equal(1f, Obj("ChocolateInBowl").GetComponent<SpriteRenderer>().color.a, 2);
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click("BtnNext_Click");
        Assert.Equal("Scene5", Engine.SceneName);
    }

    [Fact]
    public void Scene5FillsTheThreeMoulds()
    {
        Load("Scene5");
        Game.Wait(2.5f);
        foreach (string mould in new[] { "Shape_3", "Shape_2", "Shape_1" })
        {
            Game.Drag("Bowl", mould);
            Game.Wait(5f);
            // The path picks the Cake under each mould, since each of the three moulds has a child
            // of that name.
            Assert.Equal(1f, Obj(mould + "/Cake").transform.localScale.x, 2);
        }
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click("BtnNext_Click");
        Assert.Equal("Scene6", Engine.SceneName);
    }

    [Theory]
    [InlineData("Scene6", "Scene7")]
    [InlineData("Scene7", "Scene8")]
    public void OvenRoundLoadsTheNextScene(string scene, string next)
    {
        // The scene is loaded twice to check both ways out: finishing the bake, and pressing Next
        // straight away.
        Load(scene);
        Bake();
        Assert.Equal(next, Engine.SceneName);

        Load(scene);
        Game.Click("BtnNext_Click");
        Assert.Equal(next, Engine.SceneName);
    }

    [Fact]
    public void Scene8OvenRoundShowsNext()
    {
        Load("Scene8");
        Bake();
        // Unlike Scene6 and Scene7, baking here keeps the scene and only shows Next.
        Assert.Equal("Scene8", Engine.SceneName);
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click("BtnNext_Click");
        Assert.Equal("Scene9", Engine.SceneName);
    }

    [Fact]
    public void Scene9DecoratesThenEatsAndReplays()
    {
        Load("Scene9", 3);
        Game.Click("BtnCandle_Click");
        Game.Click("BtnFloral_Click");
        Game.Click("BtnCartoon_Click");
        Assert.True(Obj("Candle (1)").activeSelf);
        Assert.True(Obj("BtnNext").activeSelf);

        Game.Click("BtnNext_Click");
        Game.Wait(1.2f);
        Assert.Equal(1f, Obj("EatNow").transform.localScale.x, 2);
        // Precision 1 rounds both sides to one decimal, so 371.9 and 375 are matched after
        // rounding.
        Assert.Equal(371.9f, Obj("btn_Home").transform.localPosition.x, 1);
        Assert.Equal(375f, Obj("btn_Replay").transform.localPosition.x, 1);

        Game.Click("Btn_Click", "btnReplay");
        Assert.Equal("SelectionScene", Engine.SceneName);
    }

    [Theory]
    [InlineData("Scene3", "TopLeft")]
    [InlineData("Scene4", "TopLeft")]
    [InlineData("Scene5", "TopLeft")]
    [InlineData("Scene6", "TopLeft")]
    [InlineData("Scene7", "TopLeft")]
    [InlineData("Scene8", "TopLeft")]
    [InlineData("Scene9", "TopRight")]
    public void EachSceneShowsItsBannerAndThePickerHidesIt(string scene, string position)
    {
        Load(scene);
        Assert.Contains("ad: banner shown at " + position, Engine.Lines);

        Load("SelectionScene");
        Assert.Contains("ad: banner hidden at " + position, Engine.Lines);
    }

    [Theory]
    [InlineData("Scene3", "ad: interstitial shown")]
    [InlineData("Scene5", "ad: unity video shown")]
    [InlineData("Scene8", "ad: interstitial shown")]
    public void NextShowsItsAd(string scene, string ad)
    {
        // The stub Advertisement.Show writes its line whether or not Initialize ran, so the Scene5
        // case does not depend on the video being ready.
        Load(scene);
        int mark = Mark;
        Game.Click("BtnNext_Click");
        Assert.Contains(ad, Since(mark));
    }
}
