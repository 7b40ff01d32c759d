// Stand-in for the Qarth framework (Qarth): delayed calls on game time (Post2Scale), delayed and repeated calls on real time (Post2Really).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    public class Timer : TMonoSingleton<Timer>
    {
        private class Item
        {
            public int id;
            public Action<int> fun;
            public float interval;
            public int repeat;
            public bool real;
            public float elapsed;
            public int count;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private int m_NextId;

        /// <summary>
        /// Calls fun(1) once after delay seconds of game time. Returns the id for Cancel.
        /// </summary>
        public int Post2Scale(Action<int> fun, float delay)
        {
            return Add(fun, delay, 1, false);
        }

        /// <summary>
        /// On real (unscaled) time: calls fun(count) every delay seconds, repeat times (-1: until cancelled).
        /// </summary>
        public int Post2Really(Action<int> fun, float delay, int repeat = 1)
        {
            return Add(fun, delay, repeat, true);
        }

        public void Cancel(int id)
        {
            m_Items.RemoveAll(x => x.id == id);
        }

        private int Add(Action<int> fun, float delay, int repeat, bool real)
        {
            m_Items.Add(new Item { id = ++m_NextId, fun = fun, interval = delay, repeat = repeat, real = real });
            return m_NextId;
        }

        private void Update()
        {
            foreach (Item item in m_Items.ToArray())
            {
                item.elapsed += item.real ? Time.unscaledDeltaTime : Time.deltaTime;
                while (item.elapsed >= item.interval && m_Items.Contains(item))
                {
                    item.elapsed -= item.interval;
                    item.count++;
                    if (item.repeat > 0 && item.count >= item.repeat)
                    {
                        m_Items.Remove(item);
                    }
                    item.fun(item.count);
                    if (item.interval <= 0f)
                    {
                        break;
                    }
                }
            }
        }
    }
}
