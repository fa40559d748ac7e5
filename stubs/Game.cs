// A plain stand-in for the game (RoR2), its engine and its loader: only what the plugin calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string guid, string name, string version) : Attribute;

    public class BaseUnityPlugin : MonoBehaviour
    {
        public Configuration.ConfigFile Config = new();
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        /// <summary>
        /// Ignores section, key and description and reads no file, so this stub always returns the
        /// default; BepInEx's ConfigFile loads the value from, and saves it to, the plugin's config
        /// file.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new() { Value = defaultValue };
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }
}

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a null check in this stub; Unity's Object also converts to false once the object
        /// has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
    }

    public class MonoBehaviour : Object;

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active;
    }
}

namespace RoR2
{
    public enum BodyIndex
    {
    }

    public static class BodyCatalog
    {
        private static readonly string[] names = { "CommandoBody", "BisonBody", "LemurianBody" };

        public static BodyIndex FindBodyIndex(string name) => (BodyIndex)Array.IndexOf(names, name);
    }

    public static class RoR2Application
    {
        public static Action onLoad;
    }

    public static class GlobalEventManager
    {
        public static Action<DamageReport> onCharacterDeathServer;
    }

    public class DamageReport
    {
        public CharacterBody victimBody;
        public CharacterMaster attackerMaster;
    }

    public class CharacterBody : MonoBehaviour
    {
        public BodyIndex bodyIndex;
        public Vector3 corePosition;
    }

    public class CharacterMaster : MonoBehaviour
    {
        public MinionOwnership minionOwnership;
        public PlayerCharacterMasterController playerCharacterMasterController;
    }

    public class MinionOwnership : MonoBehaviour
    {
        public CharacterMaster ownerMaster;
    }

    public class PlayerCharacterMasterController : MonoBehaviour;

    public static class Util
    {
        public static bool CheckRoll(float percent) => new Random().NextDouble() * 100 < percent;
    }

    public class ItemDef
    {
        public int itemIndex;
    }

    public static class RoR2Content
    {
        public static class Items
        {
            public static ItemDef FlatHealth = new();
        }
    }

    public enum PickupIndex
    {
        none = -1
    }

    public static class PickupCatalog
    {
        public static PickupIndex FindPickupIndex(int itemIndex) => (PickupIndex)itemIndex;
    }

    public record struct UniquePickup(PickupIndex pickupIndex);

    public static class PickupDropletController
    {
        public static List<(UniquePickup, Vector3, Vector3)> droplets = new();

        public static void CreatePickupDroplet(UniquePickup pickup, Vector3 position, Vector3 velocity) => droplets.Add((pickup, position, velocity));
    }
}
