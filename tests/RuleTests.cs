/*
 * Checks single game rules by loading one scene through Play.Load, driving it with the Driver's
 * clicks, drags, taps and timed waits, and reading back scene objects, sprite names, sorting
 * layers and the engine's log. Mark and Since mark off a slice of that log, so an assertion sees
 * only the lines written by the test's own actions. xUnit builds a new instance for each test, so
 * each test gets a fresh Driver.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void PickerIgnoresClicksBeforeTheIntroAndKeepsTheChoiceOnAnUnknownName()
    {
        // Nothing has been waited for yet, so the picker ignores this cake click: selectedCake
        // stays 0 and BtnNext stays hidden.
        Game.Click("Play");
        Game.Click("BtnCake_Click", "cake1");
        Assert.Equal(0, SelectionScene.selectedCake);
        Assert.False(Obj("BtnNext").activeSelf);

        Game.Wait(1.5f);
        Game.Click("BtnCake_Click", "cake3");
        // BtnNext is hidden by hand after a valid pick. This shows that the unknown name cake9
        // still shows the button again, while the earlier choice of 3 is kept.
        Obj("BtnNext").SetActive(false);
        Game.Click("BtnCake_Click", "cake9");
        Assert.Equal(3, SelectionScene.selectedCake);
        Assert.True(Obj("BtnNext").activeSelf);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void ChosenCakeDressesEveryScene(int cake)
    {
        // Every expected name is built from the cake number. For cake 2 they read Cake2Sprite_3,
        // Cake2_BowlSprite, Cake2_Particle and so on.
        string c = "Cake" + cake;
        Load("Scene4", cake);
        Assert.Equal(c + "_largeBowlSprite", SpriteOf("Bowl/ChocolateInBowl"));
        Assert.Equal(c + "_smallBowlSprite", SpriteOf("Chocolate/chocolate"));
        Assert.Equal(c + "_Particle", ((Scene4)Scenes.Current).Chocolate_Particle.name);
        Load("Scene5", cake);
        Assert.Equal(c + "Sprite_1", SpriteOf("Shape_1/Cake"));
        Assert.Equal(c + "Sprite_2", SpriteOf("Shape_2/Cake"));
        Assert.Equal(c + "Sprite_3", SpriteOf("Shape_3/Cake"));
        Assert.Equal(c + "_BowlSprite", SpriteOf("Bowl/ChocolateInBowl"));
        Assert.Equal(c + "_Particle", ((Scene5)Scenes.Current).MilkParticle.name);
        Load("Scene6", cake);
        Assert.Equal(c + "Sprite_3", SpriteOf("Shape_3/Cake"));
        Assert.Equal(c + "Sprite_3", SpriteOf("DummyShape/Cake"));
        Load("Scene7", cake);
        // Shape_3 carries Sprite_2 in Scene7 and Sprite_1 in Scene8, while DummyShape keeps
        // Sprite_3. So the mould going into the oven differs in each scene.
        Assert.Equal(c + "Sprite_2", SpriteOf("Shape_3/Cake"));
        Assert.Equal(c + "Sprite_3", SpriteOf("DummyShape/Cake"));
        Load("Scene8", cake);
        Assert.Equal(c + "Sprite_1", SpriteOf("Shape_3/Cake"));
        Assert.Equal(c + "Sprite_3", SpriteOf("DummyShape/Cake"));
        Assert.Equal(c + "Sprite_2", SpriteOf("DummyShape/Cake (1)"));
        Load("Scene9", cake);
        for (int i = 1; i <= 3; i++)
        {
            // Only the chosen cake is shown. For cake 2, Cake2 is active and Cake1 and Cake3 are
            // hidden.
            Assert.Equal(i == cake, Obj("Cake" + i).activeSelf);
        }
    }

    [Theory]
    [InlineData("Scene3", "Floor", "Sugar", "BakingPowder")]
    [InlineData("Scene4", "Egg1", "Cheez", "Egg2")]
    public void ItemsGoInTurnAndReturnWhenLetGoOffTheBowl(string scene, string first, string later, string elsewhere)
    {
        Load(scene);
        // An item dropped on the bowl out of turn must be back at its recorded position, and still
        // active, after a second.
        Vector3 home = Obj(later).transform.position;
        Game.Drag(later, "Bowl");
        Game.Wait(1f);
        Assert.Equal(home, Obj(later).transform.position);
        Assert.True(Obj(later).activeSelf);

        home = Obj(first).transform.position;
        // The first item is dropped on another item instead of the bowl. It sits on the Draging
        // layer while moving, then returns home to three decimals, back on TableItems and
        // touchable again.
        Game.Drag(first, elsewhere);
        Assert.Equal("Draging", Obj(first).GetComponent<SpriteRenderer>().sortingLayerName);
        Game.Wait(1f);
        Assert.Equal(home.x, Obj(first).transform.position.x, 3);
        Assert.Equal(home.y, Obj(first).transform.position.y, 3);
        Assert.Equal("TableItems", Obj(first).GetComponent<SpriteRenderer>().sortingLayerName);
        Assert.True(Info(first).IsTouchAble);
    }

    [Fact]
    public void Scene5MouldTakesBatterOnlyWhenEnabledAndTheBowlReturns()
    {
        Load("Scene5");
        Game.Wait(2.5f);
        Game.Drag("Bowl", "Shape_3");
        Game.Wait(5f);
        // The mark is taken after the first pour. The second drag must log no pouring sound, the
        // bowl must return to (-1.11, -0.36), and Shape_2's cake must keep a zero x scale.
        int mark = Mark;
        Game.Drag("Bowl", "Shape_3");
        Game.Wait(1f);
        Assert.DoesNotContain("sound: MilkPoring (volume 1)", Since(mark));
        Assert.Equal(-1.11f, Obj("Bowl").transform.position.x, 3);
        Assert.Equal(-0.36f, Obj("Bowl").transform.position.y, 3);
        Assert.Equal(0f, Obj("Shape_2/Cake").transform.localScale.x);
    }

    [Theory]
    [InlineData("Scene6")]
    [InlineData("Scene7")]
    [InlineData("Scene8")]
    public void OvenDoorWaitsForItsSlideAndTheBake(string scene)
    {
        Load(scene);
        Game.Tap("OvenDoor");
        // The second tap lands while the door is still sliding and must not undo the first one, so
        // the door reads open after 4.5 s.
        Game.Tap("OvenDoor");
        Game.Wait(4.5f);
        Assert.True(Info("OvenDoor").IsDoorOpen);
        Game.Drag("Shape_3", "Oven");
        Game.Wait(0.5f);
        Game.Tap("OvenDoor");
        Game.Wait(2.5f);
        Assert.Contains("sound: OvenTimer (volume 1)", Engine.Lines);

        // Right after the tap at 174 the door still reads shut. A tap half a second later finds it
        // open, and the scene must not have advanced.
        Game.Tap("OvenDoor");
        Game.Wait(5f);
        Game.Tap("OvenDoor");
        Assert.False(Info("OvenDoor").IsDoorOpen);
        Game.Wait(0.5f);
        Game.Tap("OvenDoor");
        Assert.True(Info("OvenDoor").IsDoorOpen);
        Assert.Equal(scene, Engine.SceneName);
    }

    [Theory]
    [InlineData("BtnCandle_Click", "Text_Candle_Counter", "Candle")]
    [InlineData("BtnFloral_Click", "Text_Floral_Counter", "Floral")]
    [InlineData("BtnCartoon_Click", "Text_Cartoon_Counter", "Cartoon")]
    public void DecorationCounterWrapsAndNextWaitsForAllThree(string button, string counter, string item)
    {
        Load("Scene9");
        // The counter goes 1, 2, 3 and wraps to 1 on the fourth click. At each step only the
        // matching decoration of the three is active.
        foreach (int shown in new[] { 1, 2, 3, 1 })
        {
            Game.Click(button);
            Assert.Equal(shown.ToString(), Obj(counter).GetComponent<UnityEngine.UI.Text>().text);
            for (int i = 1; i <= 3; i++)
            {
                Assert.Equal(i == shown, Obj(item + " (" + i + ")").activeSelf);
            }
        }
        // Only one decoration kind was used, so BtnNext stays hidden.
        Assert.False(Obj("BtnNext").activeSelf);
    }

    [Theory]
    [InlineData("btnHome", "Main_Menue", null)]
    [InlineData("btnMoreGame", "Scene9", "url opened: https://play.google.com/store/apps/developer?id=")]
    [InlineData("btnRateus", "Scene9", "url opened: https://play.google.com/store/apps/details?id=")]
    [InlineData("btnOther", "Scene9", null)]
    public void Scene9ButtonsLeaveOrOpenTheirPage(string button, string scene, string url)
    {
        Load("Scene9");
        // A null url means no "url opened" line may appear after the mark; otherwise a line with
        // that prefix must. Every button logs an ad and the click sound, and only btnHome changes
        // the scene.
        int mark = Mark;
        Game.Click("Btn_Click", button);
        var lines = Since(mark);
        Assert.Equal(scene, Engine.SceneName);
        Assert.Equal(url != null, lines.Exists(l => l.StartsWith(url ?? "url opened")));
        Assert.Contains("ad: unity video shown", lines);
        Assert.Contains("sound: BtnClick (volume 1)", lines);
    }
}
