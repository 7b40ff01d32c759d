using System;
using System.IO;
using System.Linq;
using Qarth;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game.Tests
{
    /// <summary>
    /// Starts the game as the start program does (its start scene and data folder), on a new
    /// engine and a save folder of the test's own.
    /// </summary>
    public static class TestGame
    {
        public const float FrameStep = 0.05f;

        public static string NewSaveFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sydatia-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A new engine, then the start scene, run for the seconds given; beforeScene runs on the
        /// new engine before the scene is built.
        /// </summary>
        public static void Start(string saveFolder = null, float seconds = 3f, Action beforeScene = null)
        {
            EngineHost.Reset();
            Application.streamingAssetsPath = Program.Setting("DataFolder");
            Application.persistentDataPath = saveFolder ?? NewSaveFolder();
            beforeScene?.Invoke();
            Program.BuildStartScene();
            Run(seconds);
        }

        public static void Run(float seconds)
        {
            EngineHost.Run(seconds, FrameStep);
        }

        /// <summary>
        /// The index-th active object so named, or null.
        /// </summary>
        public static GameObject Find(string name, int index = 0)
        {
            return EngineHost.AllObjects.Where(go => go.name == name && go.activeInHierarchy).ElementAtOrDefault(index);
        }

        public static string TextOf(string name, int index = 0)
        {
            return Find(name, index).GetComponent<Text>().text;
        }

        /// <summary>
        /// Clicks the button on the object so named, then runs the seconds given.
        /// </summary>
        public static void Click(string name, int index = 0, float seconds = FrameStep)
        {
            Find(name, index).GetComponent<Button>().onClick.Invoke();
            Run(seconds);
        }

        public static AbstractPanel Panel(UIID id)
        {
            return TMonoSingleton<UIMgr>.S.FindPanel(id);
        }

        /// <summary>
        /// Taps through the guide tips, which hold the soldiers while they show.
        /// </summary>
        public static void PassGuide()
        {
            for (int i = 0; i < 10 && Panel(UIID.MyGuideTipsPanel) != null; i++)
            {
                Click("m_NextBtn");
            }
        }
    }
}
