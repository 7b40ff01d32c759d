// Stand-in for the Qarth framework (Qarth): the guide engine. Guides, triggers and step commands come from the Guide and GuideStep tables, by class name.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// Tells its listener (ready?, itself) when its state may have changed.
    /// </summary>
    public interface ITrigger
    {
        bool isReady { get; }

        void SetParam(object[] param);

        void Start(Action<bool, ITrigger> l);

        void Stop();
    }

    /// <summary>
    /// One command of a guide step: OnStart when the step starts; the step ends when any of its
    /// commands calls FinishStep, then every command of the step gets OnFinish.
    /// </summary>
    public abstract class AbstractGuideCommand
    {
        private Action<AbstractGuideCommand> m_Listener;

        public virtual void SetParam(object[] pv)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnFinish(bool forceClean)
        {
        }

        protected void FinishStep()
        {
            m_Listener?.Invoke(this);
        }

        internal void Start(Action<AbstractGuideCommand> l)
        {
            m_Listener = l;
            OnStart();
        }

        internal void Finish()
        {
            m_Listener = null;
            OnFinish(false);
        }
    }

    /// <summary>
    /// StartGuide starts the triggers of every guide not yet finished. When all triggers of a guide
    /// are ready (and no other guide runs), its triggers stop and its steps run in id order; a
    /// finished guide's id is saved in &lt;persistentDataPath&gt;/guide.txt and never runs again.
    /// </summary>
    public class GuideModule : MonoBehaviour
    {
        private class Guide
        {
            public string id;
            public readonly List<ITrigger> triggers = new List<ITrigger>();
        }

        private readonly List<Guide> m_Waiting = new List<Guide>();
        private readonly List<AbstractGuideCommand> m_Commands = new List<AbstractGuideCommand>();
        private List<Dictionary<string, string>> m_Steps;
        private Guide m_Running;
        private int m_StepIndex;

        private static string savePath => Path.Combine(Application.persistentDataPath, "guide.txt");

        public void StartGuide()
        {
            var finished = new HashSet<string>(File.Exists(savePath) ? File.ReadAllLines(savePath) : new string[0]);
            foreach (Dictionary<string, string> row in TDGuideTable.table.rows)
            {
                var guide = new Guide { id = row["id"] };
                if (finished.Contains(guide.id))
                {
                    continue;
                }
                foreach (string spec in Split(row, "trigger"))
                {
                    guide.triggers.Add(Create<ITrigger>(spec, out object[] param));
                    guide.triggers[guide.triggers.Count - 1].SetParam(param);
                }
                m_Waiting.Add(guide);
            }
            foreach (Guide guide in m_Waiting.ToArray())
            {
                guide.triggers.ForEach(t => t.Start(OnTrigger));
            }
            OnTrigger(false, null);
        }

        private void OnTrigger(bool ready, ITrigger trigger)
        {
            if (m_Running != null)
            {
                return;
            }
            Guide guide = m_Waiting.Find(g => g.triggers.TrueForAll(t => t.isReady));
            if (guide == null)
            {
                return;
            }
            m_Waiting.Remove(guide);
            guide.triggers.ForEach(t => t.Stop());
            m_Running = guide;
            m_Steps = TDGuideStepTable.table.rows.FindAll(r => r["guide"] == guide.id);
            m_Steps.Sort((a, b) => int.Parse(a["id"]).CompareTo(int.Parse(b["id"])));
            m_StepIndex = -1;
            Log.i("GuideModule: guide {0} starts", guide.id);
            NextStep();
        }

        private void OnCommandFinish(AbstractGuideCommand command)
        {
            if (m_Commands.Contains(command))
            {
                NextStep();
            }
        }

        private void NextStep()
        {
            AbstractGuideCommand[] old = m_Commands.ToArray();
            m_Commands.Clear();
            foreach (AbstractGuideCommand command in old)
            {
                command.Finish();
            }
            if (++m_StepIndex >= m_Steps.Count)
            {
                Log.i("GuideModule: guide {0} finished", m_Running.id);
                Directory.CreateDirectory(Application.persistentDataPath);
                File.AppendAllLines(savePath, new[] { m_Running.id });
                m_Running = null;
                OnTrigger(false, null);
                return;
            }
            foreach (string spec in Split(m_Steps[m_StepIndex], "command"))
            {
                AbstractGuideCommand command = Create<AbstractGuideCommand>(spec, out object[] param);
                command.SetParam(param);
                m_Commands.Add(command);
            }
            foreach (AbstractGuideCommand command in m_Commands.ToArray())
            {
                if (m_Commands.Contains(command))
                {
                    command.Start(OnCommandFinish);
                }
            }
        }

        private static string[] Split(Dictionary<string, string> row, string column)
        {
            return row.TryGetValue(column, out string text) ? text.Split(';', StringSplitOptions.RemoveEmptyEntries) : new string[0];
        }

        // "ClassName|param|param": an instance of the class of that name, and its params as strings.
        private static T Create<T>(string spec, out object[] param)
        {
            string[] parts = spec.Trim().Split('|');
            param = parts[1..];
            return (T)Activator.CreateInstance(Helper.FindType(parts[0], typeof(T)));
        }
    }
}
