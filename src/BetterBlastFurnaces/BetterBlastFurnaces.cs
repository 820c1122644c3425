using BepInEx;
using BepInEx.Configuration;
using BlastFurnace;
using HarmonyLib;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BetterBlastFurnaces
{
    /// <summary>
    /// Harmony patches are the static methods of this class; the instance only loads config and
    /// applies them in Awake.
    /// </summary>
    [BepInPlugin(pluginGUID, pluginName, pluginVersion)]
    public class BetterBlastFurnaces : BaseUnityPlugin
    {
        private const string pluginGUID = "com.tellera.betterblastfurnaces";
        private const string pluginName = "BetterBlastFurnaces";
        private const string pluginVersion = "1.0.0";
        /// <summary>
        /// Smelting time in seconds used for higher-tier ores, and the numerator for the fast rate.
        /// </summary>
        private static float baseSmeltSpeed = 30f;
        private ConfigEntry<float> speedMultiplier;
        /// <summary>
        /// Computed once in Awake: with the default multiplier 2, 30 / 2 = 15 seconds per product.
        /// Config changes apply after restart.
        /// </summary>
        private static float fastSmeltSpeed;

        // Variables for conversion list
        private static List<Smelter.ItemConversion> newConversions;
        /// <summary>
        /// Prefab names of the basic smelter's input ores; these get the fast time in the blast
        /// furnace.
        /// </summary>
        private static List<string> spedUpOres;

        private void Awake()
        {
            // Load mod config
            speedMultiplier = Config.Bind<float>(
                "General",
                "Smelt Speed Multiplier",
                2f,
                "Smelting speed multiplier for lower-tier (under blackmetal) ores. Defaults to 2.");

            // Set adjusted rate at load time
            fastSmeltSpeed = baseSmeltSpeed / speedMultiplier.Value;

            // Patch all
            Harmony.CreateAndPatchAll(typeof(BetterBlastFurnaces));
        }

        // Obtain smelter conversion list
        [HarmonyPostfix]
        [HarmonyPatch(typeof(ZNetScene), "Awake")]
        static void GetBaseSmelterConversions(ref ZNetScene __instance)
        {
            // The scene can wake more than once; keep the first list so conversions are not
            // captured again.
            if (newConversions != null)
            {
                return;
            }

            // Find a prefab that is named "smelter" and get base conversion list from it.
            GameObject smelterPrefab = __instance.m_prefabs.Find(prefab => prefab.name == "smelter");

            // Make sure we found the object.
            if (smelterPrefab == null)
            {
                // Without the prefab the lists stay null, and blast furnaces are left as the game
                // made them until a scene that has it wakes.
                return;
            }

            // Eureka! Get the smelter's conversions.
            newConversions = smelterPrefab.GetComponent<Smelter>().m_conversion;

            // For reference later, get a list of all ores that need a boost.
            spedUpOres = newConversions.Select(conv => conv.m_from.gameObject.name).ToList();
        }

        // Sets processing time for the smelter.
        static void SetProcessingTime(ref Smelter smelter)
        {
            // Get the ore name for the current item in the queue
            string oreName = smelter.GetQueuedOre();

            // Make sure something is in the queue
            if (oreName == "")
            {
                return;
            }

            // The time follows the ore at the head of the queue, so it changes as different ores
            // reach the front.
            smelter.m_secPerProduct = spedUpOres.Contains(oreName) ? fastSmeltSpeed : baseSmeltSpeed;
        }

        // Checks if the provided smelter is the blast furnace, once the smelter's conversions are known.
        static bool IsBlastFurnace(ref Smelter smelter)
        {
            // Matches the localization token, not the displayed name, so it holds in every
            // language.
            return smelter.m_name == "$piece_blastfurnace" && newConversions != null;
        }

        // Used on Awake()
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Smelter), nameof(Smelter.Awake))]
        static void AwakePatch(ref Smelter __instance)
        {
            // Make sure we are dealing with a blast furnace.
            if (IsBlastFurnace(ref __instance))
            {
                // Add lower ore conversions to smelter, and add "dynamic" speed
                __instance.m_conversion.AddRange(newConversions);
                // Sets the time for ore already queued when the furnace loads.
                SetProcessingTime(ref __instance);
            }
        }

        [HarmonyPostfix]
        [HarmonyPatch(typeof(Smelter), nameof(Smelter.QueueOre))]
        static void QueueOrePatch(ref Smelter __instance)
        {
            // Make sure we are dealing with a blast furnace.
            if (IsBlastFurnace(ref __instance))
            {
                // Only adjusts speed if this is a new queue.
                if (__instance.GetQueueSize() == 1)
                {
                    // A size of one means this ore is the only one, so it is now the head;
                    // otherwise the head is unchanged.
                    SetProcessingTime(ref __instance);
                }
            }
        }

        /// <summary>
        /// After removal the next ore becomes the head, so the time is recomputed for it.
        /// </summary>
        [HarmonyPostfix]
        [HarmonyPatch(typeof(Smelter), nameof(Smelter.RemoveOneOre))]
        static void RemoveOneOrePatch(ref Smelter __instance)
        {
            // Make sure we are dealing with a blast furnace.
            if (IsBlastFurnace(ref __instance))
            {
                // Speed is adjusted by the smelter. We only need to update if there's anything left in the queue
                SetProcessingTime(ref __instance);
            }
        }
    }
}
