// Stand-in for PolyNav (PolyNavAgent): a path-following agent; here it goes straight to its destination.
using System;
using UnityEngine;

/// <summary>
/// Moves its transform toward the destination at its speed each Update and calls the callback with
/// true on arrival. Stop drops the destination without calling it.
/// </summary>
public class PolyNavAgent : MonoBehaviour
{
    [SerializeField] private float m_Speed = 3.5f;
    private bool m_HasDestination;
    private Vector3 m_Destination;
    private Action<bool> m_Callback;

    public Vector3 movingDirection { get; private set; }

    public void SetDestination(Vector3 goal, Action<bool> callback)
    {
        m_Destination = goal;
        m_Callback = callback;
        m_HasDestination = true;
    }

    public void Stop()
    {
        m_HasDestination = false;
        m_Callback = null;
        movingDirection = Vector3.zero;
    }

    private void Update()
    {
        if (!m_HasDestination)
        {
            return;
        }
        Vector3 pos = transform.position;
        movingDirection = (m_Destination - pos).normalized;
        transform.position = Vector3.MoveTowards(pos, m_Destination, m_Speed * Time.deltaTime);
        if (transform.position == m_Destination)
        {
            Action<bool> callback = m_Callback;
            Stop();
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
