/*
 * Scene for the lucky draw, holding the start point of its entry animation.
 */
using UnityEngine;

public class LuckyScene : Scene {

    //进入动画出生地位置
    public Transform birthPos;
}
