/*
 * Navigation agent: set speed and destination with a callback, Update, Stop, and read move
 * direction.
 */
using System;
using UnityEngine;

namespace SydaTia.Game
{
    public interface INavAgent 
    {
        void Update();
        void SetMoveSpeed(float moveSpeed);
        void SetDestination(Vector3 pos, Action callback);
        void Stop();
        Vector3 GetMoveDirection();
    }
}
