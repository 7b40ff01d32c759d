/*
 * Merges bones from several skinned mesh renderers into one deduplicated array, switching each
 * renderer off, and extracts a rotation from a matrix. An optional bind-pose list stays aligned
 * index-for-index with the returned bones.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AnimationInstancing
{
    public class RuntimeHelper
    {
        //合并所有蒙皮
        public static Transform[] MergeBone(SkinnedMeshRenderer[] meshRender, List<Matrix4x4> bindPose)
        {
            List<Transform> bones = new List<Transform>(150);

            for (int k = 0; k != meshRender.Length; k++)
            {
                Transform[] boneTs = meshRender[k].bones;
                Matrix4x4[] bindposes = meshRender[k].sharedMesh.bindposes;
                
                for (int i = 0; i != boneTs.Length; ++i)
                {
                    int index = bones.FindIndex(q => q == boneTs[i]);
                    if (index < 0)
                    {
                        bones.Add(boneTs[i]);
                        if (bindPose != null)
                        {
                            bindPose.Add(bindposes[i]);
                        }
                    }
                    else if (bindPose != null)
                    {
                        // A bone already merged keeps its first index, but its bind pose is
                        // overwritten by the latest renderer that lists it.
                        bindPose[index] = bindposes[i];
                    }
                }

                meshRender[k].enabled = false;
            }
            return bones.ToArray();
        }

        public static Quaternion QuaternionFromMatrix(Matrix4x4 mat)
        {	
            Vector3 forward,upwards;
            forward.x = mat.m02;
            forward.y = mat.m12;
            forward.z = mat.m22;

            upwards.x = mat.m01;
            upwards.y = mat.m11;
            upwards.z = mat.m21;

            // Columns 2 and 1 are the matrix's forward and up axes; LookRotation rebuilds the
            // rotation from them, ignoring translation.
            return Quaternion.LookRotation(forward, upwards);
        }
    }
}
