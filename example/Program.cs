// Does the loader's and the game's part: loads the plug-in, wakes a scene and a blast furnace,
// then queues the ores named on the command line and smelts them one by one.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Each ore becomes an ItemDrop on its own GameObject named after it, so a conversion's
        /// m_from.name is that ore; conversions keep the order in which the ores are given.
        /// </summary>
        public static Smelter NewSmelter(string name, params string[] ores)
        {
            Smelter smelter = new GameObject(name).AddComponent<Smelter>();
            smelter.m_name = name;
            foreach (string ore in ores)
            {
                ItemDrop from = new GameObject(ore).AddComponent<ItemDrop>();
                smelter.m_conversion.Add(new Smelter.ItemConversion { m_from = from });
            }
            return smelter;
        }

        public static void Load()
        {
            BetterBlastFurnaces.BetterBlastFurnaces plugin = new GameObject("plugin").AddComponent<BetterBlastFurnaces.BetterBlastFurnaces>();
            // Awake is non-public, so it is found with NonPublic binding flags and invoked
            // directly, as the loader would call it.
            typeof(BetterBlastFurnaces.BetterBlastFurnaces).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
        }

        public static void Main(string[] args)
        {
            // The plug-in is loaded before any Awake below, so its setup is in place when the
            // scene and the furnace wake.
            Load();
            ZNetScene scene = new GameObject("_ZNetScene").AddComponent<ZNetScene>();
            scene.m_prefabs.Add(NewSmelter("smelter", "CopperOre", "TinOre", "IronScrap").gameObject);
            scene.Awake();

            // The tests expect only a smelter with this name to gain the scene smelter's ores,
            // while one named otherwise is left alone.
            Smelter furnace = NewSmelter("$piece_blastfurnace", "BlackMetalScrap");
            furnace.Awake();
            Console.WriteLine("Accepts: " + string.Join(", ", furnace.m_conversion.Select(conv => conv.m_from.name)));
            foreach (string ore in args)
            {
                furnace.QueueOre(ore);
                Console.WriteLine("Queued " + ore + ": " + furnace.m_secPerProduct + " s per product");
            }
            while (furnace.GetQueueSize() > 0)
            {
                // Read before RemoveOneOre, which drops the head.
                string ore = furnace.GetQueuedOre();
                furnace.RemoveOneOre();
                Console.WriteLine("Removed " + ore + ": " + furnace.m_secPerProduct + " s per product");
            }
        }
    }
}
