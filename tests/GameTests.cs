/*
 * Runs the example's scenes through Engine.Step with a fixed dt and checks the game's behaviour:
 * the countdown, combos and misses, the end of a round, the dino, waves, hit texts, the angel, and
 * the Menu's buttons, dropdown and sky rotation. Engine, Time and Input are static and Time.time
 * is never reset, so each test starts with Load and measures scene time from start. Press puts one
 * key down for a single Step, since Step clears Input.down at its end.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The example's own scenes, stepped by the same loop with a fixed deltaTime.
public class GameTests{

    /// <summary>
    /// 1/16 is exact in binary, so sums of it stay exact and RunTo(4 - dt) stops on the frame just
    /// before scene time 4.
    /// </summary>
    const float dt = 1f / 16;
    static float start;

    static void Load(string scene){
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step(dt);
        // The loading Step counts as the scene's first frame, so scene time is dt right after
        // Load.
        start = Time.time - dt;
    }

    // Runs until the scene has gone on for t seconds.
    static void RunTo(float t){
        while (Time.time - start < t) Engine.Step(dt);
    }

    static void Press(KeyCode key){
        Input.down.Add(key);
        Engine.Step(dt);
    }

    static GameObject[] Live(string name){
        return Engine.objects.Where(o => o.name == name).ToArray();
    }

    static GamePlay Play(){
        Load("GamePlay");
        RunTo(8);
        return Scenes.Find<GamePlay>();
    }

    [Fact]
    public void CountdownShowsItsTextsAndIgnoresKeysUntilPlayBegins(){
        Load("GamePlay");
        var game = Scenes.Find<GamePlay>();
        // Keys pressed during the countdown must leave the wheel at 0 and spawn no hit text, fail
        // or wave.
        RunTo(4 - dt);
        Press(KeyCode.A);
        Assert.Equal("PLAYERS, BE READY!|A S|J K|3", string.Join("|", game.startext.text, game.AS.text, game.JK.text, game.num.text));
        RunTo(5);
        Assert.Equal("2", game.num.text);
        Press(KeyCode.J);
        RunTo(6);
        Assert.Equal("1", game.num.text);
        RunTo(7 - dt);
        Press(KeyCode.S);
        Assert.Equal("GO!", game.num.text);
        Press(KeyCode.K);
        RunTo(8);
        Assert.Equal("|||", string.Join("|", game.startext.text, game.AS.text, game.JK.text, game.num.text));
        Assert.Equal(0, game.Rueda.transform.position.x);
        Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("b") || o.name == "fail" || o.name == "Onda");
    }

    [Theory]
    [InlineData(KeyCode.A, KeyCode.S, -9, 1, "Bang", "Bung", "bang", "bong1")]
    [InlineData(KeyCode.J, KeyCode.K, 9, -1, "Bong", "Beng", "bang2", "bong2")]
    public void ComboPushesTheWheelAndAMissPushesItBack(KeyCode first, KeyCode second, float side, int push, string firstBool, string secondBool, string firstText, string secondText){
        var game = Play();
        // A combo moves the wheel 0.1 toward the other player and turns it 2 degrees in y,
        // spawning both waves at the presser's side, x = side.
        var anim = (push > 0 ? game.mainanim : game.secondanim).GetComponent<Animator>();
        var wheel = game.Rueda.transform;
        Press(first);
        Assert.True(anim.GetBool(firstBool));
        Press(second);
        Assert.False(anim.GetBool(firstBool));
        Assert.True(anim.GetBool(secondBool));
        Assert.Equal(push / 10f, wheel.position.x);
        Assert.Equal(-2 * push, wheel.rotation.eulerAngles.y);
        Assert.Equal(new Vector3(side, 1.2f, 0), Assert.Single(Live("Onda")).transform.position);
        Assert.Equal(new Vector3(side, 1.2f, 0), Assert.Single(Live("Onda2")).transform.position);
        Assert.Single(Live(firstText));
        Assert.Single(Live(secondText));
        // Worked for player 1: x is 0.1 after the combo, 0 after a lone S, then -0.1 after A, A,
        // with two fail texts at x = side.
        Press(second);
        Assert.Equal(0, wheel.position.x);
        Press(first);
        Press(first);
        Assert.Equal(-push / 10f, wheel.position.x);
        Assert.All(Live("fail"), fail => Assert.Equal(side, fail.transform.position.x));
        Assert.Equal(2, Live("fail").Length);
    }

    [Theory]
    [InlineData(1, KeyCode.A, KeyCode.S, "victory", "Ender", "aplastadora", 8.9f)]
    [InlineData(2, KeyCode.J, KeyCode.K, "Ending", "ganador", "aplastadora2", -8.9f)]
    public void RoundEndsAtTheEdgeThenTheMenuComesBack(int winner, KeyCode first, KeyCode second, string mainBool, string secondBool, string crusher, float angelX){
        var game = Play();
        // Twenty-five combos by one player, fifty frames, end the round.
        for (int i = 0; i < 25; i++){
            Press(first);
            Press(second);
        }
        float won = Time.time - start;
        Assert.Equal("PLAYER " + winner + " WINS!", game.wintext.text);
        Assert.True(game.mainanim.GetComponent<Animator>().GetBool(mainBool));
        Assert.True(game.secondanim.GetComponent<Animator>().GetBool(secondBool));
        Assert.False(game.Rueda.activeSelf);
        var loser = winner == 1 ? game.secondanim : game.mainanim;
        // The loser is still shown and no angel exists one frame before won + 5, while by won + 6
        // the loser is hidden and one angel and the winner's crusher are in the scene.
        RunTo(won + 5 - dt);
        Assert.True(loser.activeSelf);
        Assert.Empty(Live("angel"));
        RunTo(won + 6);
        Assert.False(loser.activeSelf);
        Assert.Equal(angelX, Assert.Single(Live("angel")).transform.position.x);
        Assert.Equal(crusher, Assert.Single(Engine.objects, o => o.name.StartsWith("aplastadora")).name);
        RunTo(won + 10);
        // LoadScene only queues the Menu, so the scene still reads GamePlay here and switches at
        // the next Step.
        Assert.Equal("GamePlay", SceneManager.loaded);
        Engine.Step(dt);
        Assert.Equal("Menu", SceneManager.loaded);
    }

    [Fact]
    public void DinoAppearsAfter13SecondsAndMovesLeft(){
        Load("GamePlay");
        RunTo(13);
        Assert.Empty(Live("Dino"));
        Engine.Step(dt);
        var dino = Assert.Single(Live("Dino"));
        // The dino spawns in the first frame after 13 and then moves left dt × speed a frame: 18 -
        // 0.0625 × 2 = 17.875.
        Assert.Equal(new Vector3(18, 11, 0), dino.transform.position);
        Engine.Step(dt);
        Assert.Equal(18 - dt * dino.GetComponent<dinocontrol>().speed, dino.transform.position.x);
    }

    [Fact]
    public void WavesHeadForTheWheelAndFade(){
        Play();
        Press(KeyCode.A);
        Press(KeyCode.S);
        float spawned = Time.time - start;
        var onda = Live("Onda")[0];
        var onda2 = Live("Onda2")[0];
        RunTo(spawned + 0.5f);
        Assert.Equal(255, onda2.GetComponent<ParticleSystem>().main.startColor.a);
        Assert.Contains(onda, Engine.objects);
        RunTo(spawned + 1);
        Assert.DoesNotContain(onda, Engine.objects);
        RunTo(spawned + 2);
        Assert.Contains(onda2, Engine.objects);
        Engine.Step(dt);
        Assert.DoesNotContain(onda2, Engine.objects);
    }

    [Fact]
    public void HitTextsGoAfterTheirDeadTime(){
        var game = Play();
        Press(KeyCode.A);
        var bang = Live("bang")[0];
        // New behaviours first run at the next Step, so the bang, spawned at 8 + dt, is still
        // there at 8 + dt + DeadTime and goes one frame later.
        RunTo(8 + dt + game.bang.GetComponent<Letras>().DeadTime);
        Assert.Contains(bang, Engine.objects);
        Engine.Step(dt);
        Assert.DoesNotContain(bang, Engine.objects);
    }

    [Fact]
    public void AngelRisesAtItsSpeed(){
        var game = Play();
        var angel = Object.Instantiate(game.angel, new Vector3(), Quaternion.identity);
        // Start and the first Update both run in this Step, so the angel rises dt × speed =
        // 0.0625.
        Engine.Step(dt);
        Assert.Equal(dt * game.angel.GetComponent<hueso>().speed, angel.transform.position.y);
    }

    [Fact]
    public void MenuPlayLoadsTheGameAndExitQuits(){
        Load("Menu");
        var menu = Scenes.Find<Menu>();
        menu.Exit();
        Assert.True(Application.hasQuit);
        menu.ChangeToScene("GamePlay");
        Engine.Step(dt);
        Assert.NotNull(Scenes.Find<GamePlay>());
    }

    [Fact]
    public void DropdownPicksTheSkyboxAndResetsItsRotation(){
        Load("Menu");
        var changer = Scenes.Find<SkyboxChanger>();
        changer.Skyboxes[2].SetFloat("_Rotation", 45);
        changer.GetComponent<Dropdown>().value = 2;
        changer.ChangeSkybox();
        Assert.Same(changer.Skyboxes[2], RenderSettings.skybox);
        Assert.Equal(0, RenderSettings.skybox.GetFloat("_Rotation"));
    }

    [Fact]
    public void RotatorTurnsTheSkyUntilToggledOff(){
        Load("Menu");
        var rotator = Scenes.Find<SkyboxRotator>();
        // The rotation follows total Time.time, not scene time, and when toggled back on it jumps
        // to Time.time × rate instead of going on from the frozen angle.
        Assert.Equal(Time.time * rotator.RotationPerSecond, RenderSettings.skybox.GetFloat("_Rotation"));
        rotator.ToggleSkyboxRotation();
        float stopped = RenderSettings.skybox.GetFloat("_Rotation");
        Engine.Step(dt);
        Assert.Equal(stopped, RenderSettings.skybox.GetFloat("_Rotation"));
        rotator.ToggleSkyboxRotation();
        Engine.Step(dt);
        Assert.Equal(Time.time * rotator.RotationPerSecond, RenderSettings.skybox.GetFloat("_Rotation"));
    }

}
