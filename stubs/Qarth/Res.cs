// Stand-in for the Qarth framework (Qarth): resource loading, through the engine stand-in's Resources.
using UnityEngine;

namespace Qarth
{
    public class ResMgr : TSingleton<ResMgr>
    {
        public void InitResMgr()
        {
            Log.i("ResMgr: resources load through Resources (stand-in)");
        }
    }

    public class ResLoader
    {
        public static ResLoader Allocate(string name)
        {
            return new ResLoader();
        }

        public Object LoadSync(string assetName)
        {
            return Resources.Load(assetName);
        }
    }
}
