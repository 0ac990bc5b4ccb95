using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The example's own scenes, stepped by the same loop with a fixed deltaTime.
public class GameTests{

    const float dt = 1f / 16;
    static float start;

    static void Load(string scene){
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Step(dt);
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

    [Fact]
    public void CountdownShowsItsTextsAndIgnoresKeysUntilPlayBegins(){
        Load("GamePlay");
        var game = Scenes.Find<GamePlay>();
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
        Assert.Empty(Engine.objects.Where(o => o.name.StartsWith("b") || o.name == "fail" || o.name == "Onda"));
    }

}
