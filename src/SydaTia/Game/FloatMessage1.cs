using System.Collections.Generic;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Short texts floating over the UI: each shows at a UI position, rises at its speed and goes
    /// after SHOW_TIME seconds.
    /// </summary>
    public class FloatMessage1 : TMonoSingleton<FloatMessage1>
    {
        private const float SHOW_TIME = 1.5f;

        private class FloatItem
        {
            public Text text;
            public float speed;
            public float leftTime;
        }

        private List<FloatItem> m_Items = new List<FloatItem>();

        /// <summary>
        /// Shows the text still at the screen centre.
        /// </summary>
        public void ShowMsg(string msg)
        {
            ShowMsg(msg, Vector3.zero, 0);
        }

        public void ShowMsg(string msg, Vector3 pos, float speed)
        {
            GameObject go = new GameObject("FloatMessage1");
            go.transform.SetParent(transform);
            go.transform.position = pos;
            Text text = go.AddComponent<Text>();
            text.text = msg;
            m_Items.Add(new FloatItem { text = text, speed = speed, leftTime = SHOW_TIME });
        }

        private void Update()
        {
            for (int i = m_Items.Count - 1; i >= 0; i--)
            {
                FloatItem item = m_Items[i];
                item.leftTime -= Time.deltaTime;
                item.text.transform.position += Vector3.up * item.speed * Time.deltaTime;
                if (item.leftTime <= 0)
                {
                    Destroy(item.text.gameObject);
                    m_Items.RemoveAt(i);
                }
            }
        }
    }
}
