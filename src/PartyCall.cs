/*
 * A temporary party call button. After appearTime seconds it plays its tween and is destroyed 2
 * seconds later. A click instead opens a PartyMessage carrying its type and ids, then plays the
 * tween and is destroyed after 1 second.
 */
using UnityEngine;
using System.Collections;

public class PartyCall : MonoBehaviour 
{
    public PartyMessage.MessageType callType = PartyMessage.MessageType.None;
    public long call_team_id;
    public long call_player_id;

    public UIPlayTween playTween;

    public int appearTime = 60;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(Countdown());
	}

    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(appearTime);
        playTween.enabled = true;
        playTween.Play(true);

        yield return new WaitForSeconds(2.0f);
        Destroy(gameObject);
    }

    public void OnClickCall()
    {
        GameObject go = Pool.Get("UI/Prefab/Party/PartyMessage", Scene.Instance.uiLayer);
        PartyMessage msg = go.GetComponent<PartyMessage>();
        msg.type = callType;
        msg.msg_team_id = call_team_id;
        msg.msg_player_id = call_player_id;

        StartCoroutine(ClickReaction());

    }

    IEnumerator ClickReaction()
    {
        playTween.enabled = true;
        playTween.Play(true);
        yield return new WaitForSeconds(1.0f);
        // Destroying the GameObject also stops the Countdown coroutine still waiting from Start.
        Destroy(gameObject);
    }
	
}
