using UnityEngine;

/// <summary>
/// On the hero: the watcher of its fight state. The fight messages that would drive it are not part of
/// this client, and nothing in it reads a fight state from here.
/// </summary>
public class FightStateWathcher : MonoBehaviour
{
}
