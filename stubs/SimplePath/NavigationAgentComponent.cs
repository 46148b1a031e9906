// Replacement for SimplePath: a navigation agent that moves its transform in a straight line to the target.
using System;
using UnityEngine;

public class NavigationAgentComponent : MonoBehaviour
{
    // Units per second.
    public float speed = 5f;

    private bool moving;
    private Vector2 target;
    // Seconds the request may still run; the game passes float.MaxValue for "as long as it needs".
    private float timeLeft;

    // The target's x and y are used as the position's x and y; z is kept.
    public void MoveToNode(Vector2 targetNode, float maxTime)
    {
        target = targetNode;
        timeLeft = maxTime;
        moving = true;
    }

    public void CancelActiveRequest()
    {
        moving = false;
    }

    private void Update()
    {
        if (!moving)
        {
            return;
        }

        float dt = Time.deltaTime;
        timeLeft -= dt;

        Vector3 pos = transform.position;
        float dx = target.x - pos.x;
        float dy = target.y - pos.y;
        float distance = (float)Math.Sqrt(dx * dx + dy * dy);
        float step = speed * dt;

        if (distance <= step)
        {
            transform.position = new Vector3(target.x, target.y, pos.z);
            moving = false;
        }
        else
        {
            transform.position = new Vector3(pos.x + dx / distance * step, pos.y + dy / distance * step, pos.z);
            if (timeLeft <= 0f)
            {
                moving = false;
            }
        }
    }
}
