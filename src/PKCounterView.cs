/*
 * Each frame hides this object unless EnemyList is non-empty, a hit time is recorded (not -1) and
 * the last hit was under 10 server seconds ago; it never re-enables itself.
 */
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PKCounterView : MonoBehaviour
{
    
    void Update()
    {
        bool visible = ManagerTemplate<FightManager>.instance.EnemyList.Count > 0 && ManagerTemplate<FightManager>.instance.lastBeAttackedTime != -1 && (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - ManagerTemplate<FightManager>.instance.lastBeAttackedTime) < 10;
        if (!visible)
        {
            gameObject.SetActive(visible);
        }
        
    }
}
