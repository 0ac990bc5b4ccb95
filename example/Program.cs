/*
 * Plays the game from the console. A background thread queues trimmed lines from standard input,
 * and the frame loop turns each line into a menu command or, outside the Menu, into keys that go
 * down one per frame. Each frame sleeps about 15 ms, steps the engine by the real time since the
 * last step, and prints a one-line summary of the screen whenever it changes, until
 * Application.Quit sets hasQuit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the Menu, runs the frame loop in real time, takes the menu words and
/// the keys from standard input, and prints a line when what the screen shows changes.
/// </summary>
static class Program{

    static void Main(){

        Scenes.Register();
        // The Menu is only built at the first Engine.Step, so a line read before then is taken as
        // keys.
        SceneManager.LoadScene("Menu");

        var lines = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so it runs on its own thread, and as a background thread it
        // does not keep the process alive once the loop ends.
        new Thread(() => {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Enqueue(line.Trim());
        }) { IsBackground = true }.Start();

        var keys = new Queue<KeyCode>();
        var clock = Stopwatch.StartNew();
        string shown = null;
        while (!Application.hasQuit){
            if (keys.Count == 0 && lines.TryDequeue(out string line)) Command(line, keys);
            // One key goes down a frame.
            if (keys.Count > 0) Input.down.Add(keys.Dequeue());
            Thread.Sleep(15);
            Engine.Step((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            string screen = Screen();
            if (screen != shown) Console.WriteLine(shown = screen);
        }

    }

    static void Command(string line, Queue<KeyCode> keys){

        if (SceneManager.loaded != "Menu"){
            // Only lowercase a, s, j and k are kept, and each is parsed without regard to case: "a
            // x S" gives just A.
            foreach (char c in line.Where(c => "asjk".Contains(c))) keys.Enqueue(Enum.Parse<KeyCode>(c.ToString(), true));
            return;
        }

        var changer = Scenes.Find<SkyboxChanger>();
        if (line == "play") Scenes.Find<Menu>().ChangeToScene("GamePlay");
        else if (line == "exit") Scenes.Find<Menu>().Exit();
        else if (line == "rotate") Scenes.Find<SkyboxRotator>().ToggleSkyboxRotation();
        // The dropdown's options are the skyboxes.
        else if (int.TryParse(line, out int n) && n >= 0 && n < changer.Skyboxes.Length){
            // ChangeSkybox takes the index from the Dropdown's value, as the dropdown test shows,
            // so the value is set first.
            changer.GetComponent<Dropdown>().value = n;
            changer.ChangeSkybox();
        }
        else Console.WriteLine("refused: " + line);

    }

    static string Screen(){

        var live = Engine.objects.Where(o => o.activeSelf).ToList();
        var texts = live.Select(o => o.GetComponent<Text>()?.text).Where(t => !string.IsNullOrEmpty(t));
        var wheel = live.Find(o => o.name == "Rueda");
        var sky = RenderSettings.skybox;
        return "[" + SceneManager.loaded + "] " + string.Join(" | ", texts)
            + (wheel == null ? "" : $" wheel x={wheel.transform.position.x:0.0}")
            + " objects: " + string.Join(", ", live.Select(o => o.name))
            + (sky == null ? "" : $" skybox {sky.name} {sky.GetFloat("_Rotation"):0}°");

    }

}
