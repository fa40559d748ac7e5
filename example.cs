/*
 * Drives the plugin through the stubbed game. Awake binds the config, and two optional arguments
 * override the chance and the rule. Then onLoad is invoked and the server flag is set, and each
 * input line raises one death and prints the first droplet.
 */
#:project src/BisonSteakDrop.csproj
// Does the game's part: loads the plugin, kills the bodies read from input and prints what dropped.
using RoR2;
using UnityEngine.Networking;
using static BisonSteakDrop.BisonSteakDrop;

new BisonSteakDrop.BisonSteakDrop().Awake();
if (args.Length == 2)
{
    DropChance.Value = float.Parse(args[0]);
    RequirePlayerKill.Value = bool.Parse(args[1]);
}
RoR2Application.onLoad();
NetworkServer.active = true;
var player = new CharacterMaster { playerCharacterMasterController = new() };
var droplets = PickupDropletController.droplets;
// The loop stops at end of input, or at any line that is not exactly two space-separated words.
while (Console.ReadLine()?.Split(' ') is [var body, var killer])
{
    droplets.Clear();
    GlobalEventManager.onCharacterDeathServer(new DamageReport
    {
        victimBody = new() { bodyIndex = BodyCatalog.FindBodyIndex(body) },
        attackerMaster = killer == "player" ? player : killer == "minion" ? new() { minionOwnership = new() { ownerMaster = player } } : null,
    });
    Console.WriteLine($"{body} {killer}: {(droplets.Count > 0 ? droplets[0] : "nothing")}");
}
