/*
 * Serializable camera view snapshot: position, rotation as a Vector3, and field of view.
 */
using System;
using UnityEngine;

[Serializable]
public struct CameraViewInfo
{
    public Vector3 pos;
    public Vector3 rot;
    public float fieldOfView;
}
