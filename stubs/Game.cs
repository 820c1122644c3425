// Plain stand-in for the game's classes: only what the plug-in reads, and the methods it patches.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
}

public class ZNetScene : MonoBehaviour
{
    public List<GameObject> m_prefabs = new List<GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }
}

public class Smelter : MonoBehaviour
{
    public class ItemConversion
    {
        public ItemDrop m_from;
    }

    public string m_name = "";
    public float m_secPerProduct = 30f;
    public List<ItemConversion> m_conversion = new List<ItemConversion>();
    /// <summary>
    /// Queued ore lives in this list; the game keeps the queue in the smelter's networked object
    /// data instead.
    /// </summary>
    private List<string> queue = new List<string>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void QueueOre(string name)
    {
        queue.Add(name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void RemoveOneOre()
    {
        if (queue.Count > 0)
        {
            queue.RemoveAt(0);
        }
    }

    public string GetQueuedOre()
    {
        return queue.Count > 0 ? queue[0] : "";
    }

    public int GetQueueSize()
    {
        return queue.Count;
    }
}
