/*
 * Stores a builder for each of the two scenes in SceneManager.scenes, and the engine runs it after
 * clearing the old scene, so every load makes new objects. The Menu gets the Menu behaviour and a
 * Dropdown object carrying the skybox changer, its three materials and the rotator. GamePlay gets
 * a GamePlay behaviour wired to the wheel, two animated characters, five text labels and its
 * prefabs, which stay out of the scene's object list and enter it only as Instantiate copies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and GamePlay scenes as their scene files would, with every field that the
/// inspector sets. Objects have no art.
/// </summary>
public static class Scenes{

    /// <summary>
    /// Calling it again, as each test's Load does, just replaces the two entries.
    /// </summary>
    public static void Register(){

        SceneManager.scenes["Menu"] = () => {
            new GameObject("Menu").AddComponent<Menu>();
            var dropdown = new GameObject("Dropdown");
            dropdown.AddComponent<Dropdown>();
            var changer = dropdown.AddComponent<SkyboxChanger>();
            changer.Skyboxes = new[] { new Material { name = "Sky1" }, new Material { name = "Sky2" }, new Material { name = "Sky3" } };
            dropdown.AddComponent<SkyboxRotator>().RotationPerSecond = 2;
            // The scene's lighting settings start with the first skybox.
            RenderSettings.skybox = changer.Skyboxes[0];
        };

        SceneManager.scenes["GamePlay"] = () => {
            var game = new GameObject("GamePlay").AddComponent<GamePlay>();
            game.Rueda = new GameObject("Rueda");
            // With Onda's default radius of 0.5, a wave and the wheel touch once their centres are
            // closer than 1.5.
            game.Rueda.AddComponent<Collider>().radius = 1;
            game.Rueda.transform.position = new Vector3(0, 2.7f, 0);
            game.mainanim = Character("Player1");
            game.secondanim = Character("Player2");
            game.wintext = Label("WinText");
            game.startext = Label("StartText");
            game.AS = Label("AS");
            game.JK = Label("JK");
            game.num = Label("Num");
            game.Onda = Prefab("Onda");
            var follow = game.Onda.AddComponent<FollowOnda>();
            // Instantiate copies this reference, so every wave clone follows the scene's wheel.
            follow.rueda = game.Rueda;
            follow.speed = 1;
            game.Onda.AddComponent<Collider>();
            game.Onda2 = Prefab("Onda2");
            game.Onda2.AddComponent<ParticleSystem>();
            game.Onda2.AddComponent<StayOnda>();
            game.bang = HitText("bang");
            game.bang2 = HitText("bang2");
            game.bong1 = HitText("bong1");
            game.bong2 = HitText("bong2");
            game.fail = HitText("fail");
            game.aplastadora = Prefab("aplastadora");
            game.aplastadora2 = Prefab("aplastadora2");
            game.Dino = Prefab("Dino");
            game.Dino.AddComponent<dinocontrol>().speed = 2;
            game.angel = Prefab("angel");
            game.angel.AddComponent<hueso>().speed = 1;
        };

    }

    /// <summary>
    /// Returns the first match in object order, inactive objects included, or null when there is
    /// none; prefabs are never searched.
    /// </summary>
    public static T Find<T>() where T : Component{
        return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    // A prefab is an asset, not one of the scene's objects.
    static GameObject Prefab(string name){
        var prefab = new GameObject(name);
        // The constructor has already added it to the scene's list, so it is taken out again here.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static GameObject HitText(string name){
        var prefab = Prefab(name);
        prefab.AddComponent<Letras>().DeadTime = 1;
        return prefab;
    }

    static GameObject Character(string name){
        var character = new GameObject(name);
        character.AddComponent<Animator>();
        return character;
    }

    static Text Label(string name){
        return new GameObject(name).AddComponent<Text>();
    }

}
