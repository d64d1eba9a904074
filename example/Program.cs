// The start: builds the scene in code and plays the moves read from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    public static void Main(string[] args) {
        // Empties the shared object list, held buttons and clock, so each call to Main builds its
        // scene from nothing even when called again in the same process.
        Engine.Clear();
        var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.twoPlayer = args.Contains("twoPlayer");
        gameManager.debugAll = gameManager.debugLootcrate = args.Contains("debug");
        // One player, or two with the twoPlayer argument; player i is named Pi_Player and fires
        // with Firei, which the enter, exit and press moves below refer to.
        for (int i = 1; i <= (gameManager.twoPlayer ? 2 : 1); i++) {
            var player = new GameObject("P" + i + "_Player") { tag = "Player" };
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<PlayerController>().fireButton = "Fire" + i;
        }
        var crate = new GameObject("LootCrate");
        crate.AddComponent<BoxCollider2D>();
        crate.AddComponent<SpriteRenderer>();
        var animator = crate.AddComponent<Animator>();
        crate.AddComponent<LootCrateScript>();
        var prompt = new GameObject("pressFire").AddComponent<SpriteRenderer>();
        prompt.color = new Color32(255, 255, 255, 0);
        prompt.transform.SetParent(crate.transform);

        string line;
        while ((line = Console.ReadLine()) != null) {
            var move = line.Split(' ');
            // The last word is the argument, so a one-word line gets its own command as argument.
            var arg = move[^1];
            switch (move[0]) {
                case "enter": case "exit": Engine.Touch(GameObject.Find(arg + "_Player"), crate, move[0] == "enter"); break;
                case "press": Input.held.Add(arg); break;
                case "release": Input.held.Remove(arg); break;
            }
            // A wait move runs ten 0.1-second frames for each second asked, so wait 2.5 runs 25
            // frames; every other move runs exactly one frame.
            for (int i = 0; i < (move[0] == "wait" ? decimal.Parse(arg) * 10 : 1); i++) Engine.Frame(0.1f);
            // One status line per move, printed after that move's frames.
            Console.WriteLine($"{line}: prompt={prompt.color.a} state={animator.GetInteger("state")} active={crate.activeSelf} opened={gameManager.lootCratesOpened}");
        }
    }
}
