/*
 * Scene component whose only member is the birthPos placement transform.
 */
using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine.Managers;

public class DailyLoginGiftScene : Scene
{
	public Transform birthPos;
}
