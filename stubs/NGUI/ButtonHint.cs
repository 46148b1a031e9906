// The game's red-dot marker on NGUI buttons, the red dot's own object: status 1 shows the red dot, 2 shows none.
using UnityEngine;

public class ButtonHint : MonoBehaviour
{
    public static class Status
    {
        public const int NormalHit = 1;
        public const int Normal = 2;
    }

    int mStatus = Status.Normal;

    public int status
    {
        get { return mStatus; }
        set
        {
            mStatus = value;
            gameObject.SetActive(value == Status.NormalHit);
        }
    }
}
