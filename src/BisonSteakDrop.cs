using BepInEx;
using BepInEx.Configuration;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace BisonSteakDrop
{
    [BepInPlugin("com.bisonsteakdrop", "BisonSteakDrop", "1.0.0")]
    public class BisonSteakDrop : BaseUnityPlugin
    {
        // Chance, as a percentage, that a bison drops a steak when it dies.
        public static ConfigEntry<float> DropChance;

        // When true, the bison only drops a steak if a player (or a player's
        // summoned minion) was the one that killed it.
        public static ConfigEntry<bool> RequirePlayerKill;

        /// <summary>
        /// Starts as -1 (no body) so deaths before the catalog lookup, or a failed lookup, never
        /// match a bison.
        /// </summary>
        private static BodyIndex bisonBodyIndex = (BodyIndex)(-1);

        public void Awake()
        {
            DropChance = Config.Bind("General", "DropChance", 10f,
                "Percent chance (0 to 100) that a Bighorn Bison drops a Bison Steak when it dies.");
            RequirePlayerKill = Config.Bind("General", "RequirePlayerKill", true,
                "Only drop a steak when a player (or a player's minion) gets the kill.");

            // Grab the body index once the game finishes loading its catalog.
            RoR2Application.onLoad += delegate
            {
                bisonBodyIndex = BodyCatalog.FindBodyIndex("BisonBody");
            };

            GlobalEventManager.onCharacterDeathServer += OnCharacterDeath;
        }

        private static void OnCharacterDeath(DamageReport report)
        {
            // Drops are spawned authoritatively, so only the server runs this.
            if (!NetworkServer.active || report == null || !report.victimBody)
            {
                return;
            }

            // Make sure we're looking at the Bighorn Bison and nothing else.
            if ((int)bisonBodyIndex == -1 || report.victimBody.bodyIndex != bisonBodyIndex)
            {
                return;
            }

            if (RequirePlayerKill.Value)
            {
                CharacterMaster attacker = report.attackerMaster;

                // Follow minion ownership so minions summoned by a
                // player still count as a player kill for drop purposes.
                if (attacker && attacker.minionOwnership && attacker.minionOwnership.ownerMaster)
                {
                    attacker = attacker.minionOwnership.ownerMaster;
                }

                // A kill with no attacker master, such as environmental damage, fails this check
                // and drops nothing.
                if (!attacker || !attacker.playerCharacterMasterController)
                {
                    return;
                }
            }

            // CheckRoll takes a percentage, so 10 means a 10% chance; values at or below 0 never
            // drop.
            if (!Util.CheckRoll(DropChance.Value))
            {
                return;
            }

            // FlatHealth is the vanilla "Bison Steak" item. Dropping the item
            // pickup means the loot shows up as a real Bison Steak.
            PickupIndex steakIndex = PickupCatalog.FindPickupIndex(RoR2Content.Items.FlatHealth.itemIndex);
            if (steakIndex == PickupIndex.none)
            {
                return;
            }

            // Raised 1.5 units above the body's core so the droplet does not spawn inside the
            // ground.
            Vector3 dropPosition = report.victimBody.corePosition + (Vector3.up * 1.5f);
            // The upward velocity of 15 makes the droplet arc up before it lands.
            PickupDropletController.CreatePickupDroplet(new UniquePickup(steakIndex), dropPosition, Vector3.up * 15f);
        }
    }
}
