/*
 * Tests the steak drop through the stubbed game's static events and droplet list. Load runs Awake
 * once, checks the defaults of 10 and true, invokes onLoad and sets the server active. Kill clears
 * the droplets, raises one death of the named body at (1, 2, 3) and counts what dropped. The
 * config and server flag are shared statics that the tests change, so each test sets the chance it
 * needs first.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using static BisonSteakDrop.BisonSteakDrop;

namespace BisonSteakDrop.Tests;

[TestClass]
public class BisonSteakDropTests
{
    private static readonly CharacterMaster player = new() { playerCharacterMasterController = new() };

    // Loaded once, as the game does: a second Awake subscribes twice.
    [ClassInitialize]
    public static void Load(TestContext context)
    {
        new BisonSteakDrop().Awake();
        Assert.AreEqual(10f, DropChance.Value);
        Assert.IsTrue(RequirePlayerKill.Value);
        // Invoking onLoad throws unless Awake subscribed to it, since the delegate is otherwise
        // null.
        RoR2Application.onLoad();
        NetworkServer.active = true;
    }

    private static int Kill(string body, CharacterMaster attacker)
    {
        PickupDropletController.droplets.Clear();
        GlobalEventManager.onCharacterDeathServer(new DamageReport
        {
            victimBody = new() { bodyIndex = BodyCatalog.FindBodyIndex(body), corePosition = new(1, 2, 3) },
            attackerMaster = attacker,
        });
        return PickupDropletController.droplets.Count;
    }

    [TestMethod]
    public void BisonKilledByPlayerDropsSteak()
    {
        DropChance.Value = 100;
        Kill("BisonBody", player);
        var steak = new UniquePickup(PickupCatalog.FindPickupIndex(RoR2Content.Items.FlatHealth.itemIndex));
        // The droplet is expected 1.5 above corePosition, so (1, 2, 3) becomes (1, 3.5, 3), with
        // an upward velocity of 15.
        CollectionAssert.AreEqual(new[] { (steak, new Vector3(1, 3.5f, 3), new Vector3(0, 15, 0)) }, PickupDropletController.droplets);
    }

    [TestMethod]
    public void DropsOnlyForBisonKilledOnServerByPlayerSide()
    {
        DropChance.Value = 100;
        NetworkServer.active = false;
        Assert.AreEqual(0, Kill("BisonBody", player));
        NetworkServer.active = true;
        Assert.AreEqual(0, Kill("LemurianBody", player));
        Assert.AreEqual(0, Kill("BisonBody", new()));
        Assert.AreEqual(0, Kill("BisonBody", null));
        // A minion counts as a player kill when its owner master has a player controller.
        Assert.AreEqual(1, Kill("BisonBody", new() { minionOwnership = new() { ownerMaster = player } }));
        RequirePlayerKill.Value = false;
        // With the rule off, even a death with no attacker drops.
        Assert.AreEqual(1, Kill("BisonBody", null));
        DropChance.Value = 0;
        Assert.AreEqual(0, Kill("BisonBody", player));
    }
}
