// Stand-in for the Qarth framework (Qarth): saved data classes with dirty tracking, saved as JSON (LitJson) in the save folder.
using System.IO;
using LitJson;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// Shared by a saved data object and its parts: set when any of them changes.
    /// </summary>
    public class DataDirtyRecorder
    {
        public bool isDirty;
    }

    public class DataDirtyHandler
    {
        protected DataDirtyRecorder m_Recorder;

        public void SetDirtyRecorder(DataDirtyRecorder recorder)
        {
            m_Recorder = recorder;
        }

        public void SetDataDirty()
        {
            if (m_Recorder != null)
            {
                m_Recorder.isDirty = true;
            }
        }
    }

    /// <summary>
    /// The root of a saved data object: its public fields are saved.
    /// </summary>
    public abstract class IDataClass : DataDirtyHandler
    {
        /// <summary>
        /// Fills a new data object when there is no save.
        /// </summary>
        public virtual void InitWithEmptyData()
        {
        }

        /// <summary>
        /// Called after Load, from the save or from InitWithEmptyData.
        /// </summary>
        public virtual void OnDataLoadFinish()
        {
        }
    }

    /// <summary>
    /// Loads and saves one T as &lt;persistentDataPath&gt;/&lt;T's name&gt;.json.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        public static DataDirtyRecorder s_DataDirtyRecorder = new DataDirtyRecorder();

        public static T data { get; private set; }

        private static string path => Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");

        /// <summary>
        /// Reads the save, or makes a new object with InitWithEmptyData (dirty, so the next Save
        /// writes it); then OnDataLoadFinish.
        /// </summary>
        public static T Load()
        {
            if (File.Exists(path))
            {
                data = JsonMapper.ToObject<T>(File.ReadAllText(path));
                s_DataDirtyRecorder.isDirty = false;
            }
            else
            {
                data = new T();
                data.InitWithEmptyData();
                s_DataDirtyRecorder.isDirty = true;
            }
            data.OnDataLoadFinish();
            return data;
        }

        /// <summary>
        /// Writes the data when something changed since the last save.
        /// </summary>
        public static void Save()
        {
            if (data == null || !s_DataDirtyRecorder.isDirty)
            {
                return;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path, JsonMapper.ToJson(data));
            s_DataDirtyRecorder.isDirty = false;
            Log.i("Saved {0}", path);
        }
    }
}
