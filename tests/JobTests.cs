/*
 * Checks how the loaded plug-in treats blast furnaces when the config sets a smelt speed
 * multiplier of 3. The static constructor sets up shared state once: the config, the plug-in, an
 * empty scene, one furnace woken early, then two scenes holding smelters. Each test then builds
 * fresh furnaces and asserts on their conversions and seconds per product.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JobTests
    {
        private static Smelter early;

        // Patches and the plug-in's statics live for the whole process, so the plug-in is loaded once.
        static JobTests()
        {
            Directory.CreateDirectory("BepInEx/config");
            // Written before Load so the plug-in reads 3 from the file; the tests expect 30 s / 3
            // = 10 s.
            File.WriteAllText("BepInEx/config/com.tellera.betterblastfurnaces.cfg", "[General]\nSmelt Speed Multiplier = 3\n");
            Program.Load();
            new GameObject("_ZNetScene").AddComponent<ZNetScene>().Awake();
            early = Program.NewSmelter("$piece_blastfurnace", "BlackMetalScrap");
            early.m_secPerProduct = 60f;
            early.Awake();
            early.QueueOre("CopperOre");
            // Only the first of these scenes is expected to count: a later furnace gains CopperOre
            // and TinOre but not IronScrap.
            WakeScene("CopperOre", "TinOre");
            WakeScene("IronScrap");
        }

        private static void WakeScene(params string[] ores)
        {
            ZNetScene scene = new GameObject("_ZNetScene").AddComponent<ZNetScene>();
            scene.m_prefabs.Add(Program.NewSmelter("smelter", ores).gameObject);
            scene.Awake();
        }

        [Fact]
        public void WakingBlastFurnaceGainsFirstSceneConversionsAndTimesQueuedOre()
        {
            Smelter furnace = Program.NewSmelter("$piece_blastfurnace", "BlackMetalScrap");
            furnace.QueueOre("TinOre");
            furnace.m_secPerProduct = 30f;
            furnace.Awake();
            Assert.Equal(new[] { "BlackMetalScrap", "CopperOre", "TinOre" }, furnace.m_conversion.Select(conv => conv.m_from.name));
            Assert.Equal(10f, furnace.m_secPerProduct);

            Smelter other = Program.NewSmelter("$piece_smelter", "CopperOre");
            other.Awake();
            other.QueueOre("CopperOre");
            Assert.Single(other.m_conversion);
            Assert.Equal(30f, other.m_secPerProduct);
        }

        [Fact]
        public void TimeFollowsHeadOfQueue()
        {
            Smelter furnace = Program.NewSmelter("$piece_blastfurnace", "BlackMetalScrap");
            furnace.Awake();
            furnace.QueueOre("CopperOre");
            Assert.Equal(10f, furnace.m_secPerProduct);
            furnace.QueueOre("BlackMetalScrap");
            Assert.Equal(10f, furnace.m_secPerProduct);
            furnace.RemoveOneOre();
            // The head is now BlackMetalScrap, the furnace's own ore, so the time is back to 30 s.
            Assert.Equal(30f, furnace.m_secPerProduct);
        }

        [Fact]
        public void SceneWithoutSmelterLeavesBlastFurnaceAsGameMadeIt()
        {
            // This furnace woke before any scene held a smelter, so it keeps one conversion and 60
            // s despite its queued CopperOre.
            Assert.Single(early.m_conversion);
            Assert.Equal(60f, early.m_secPerProduct);
        }
    }
}
