using System;
using System.IO;
using UnityEngine;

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
        /// A new engine, then the start scene, run for the seconds given.
        /// </summary>
        public static void Start(string saveFolder = null, float seconds = 3f)
        {
            EngineHost.Reset();
            Application.streamingAssetsPath = Program.Setting("DataFolder");
            Application.persistentDataPath = saveFolder ?? NewSaveFolder();
            Program.BuildStartScene();
            Run(seconds);
        }

        public static void Run(float seconds)
        {
            EngineHost.Run(seconds, FrameStep);
        }
    }
}
