/*
 * A Scene subclass that adds only a public birthPos transform.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;


public class PKModeScene : Scene
{
	public Transform birthPos;
}
