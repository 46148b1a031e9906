using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One state of the game's flow: PreGameState, SdkState, AccountState, GameState.
/// </summary>
public abstract class State
{
	/// <summary>
	/// evt and arg are the event the state was started with, if any.
	/// </summary>
	public virtual void Enter(string evt, object arg)
	{
	}

	public virtual void Exit()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// A switch of account from a signed-in state goes back to the start, which signs in anew.
	/// </summary>
	public virtual void OnEvent(string evt, object arg)
	{
		if (evt == "SwitchAccount")
		{
			StateMachine.Instance.Init<PreGameState>("SwitchAccount", 0.5f);
		}
	}
}

/// <summary>
/// The game's flow from start to town: one current state, events sent to it, and events sent later.
/// </summary>
public class StateMachine
{
	private static StateMachine instance;

	public static StateMachine Instance
	{
		get
		{
			if (instance == null)
				instance = new StateMachine();
			return instance;
		}
	}

	private class DelayedEvent
	{
		public float time;
		public string evt;
		public Action action;
	}

	private State current;
	private List<DelayedEvent> delayed = new List<DelayedEvent>();

	public void Init<T>() where T : State, new()
	{
		Init<T>(null, null);
	}

	/// <summary>
	/// Leaves the current state and enters a new T with the given event and argument.
	/// </summary>
	public void Init<T>(string evt, object arg) where T : State, new()
	{
		if (current != null)
			current.Exit();
		current = new T();
		JZLog.Log("StateMachine enter " + typeof(T).Name + (evt == null ? string.Empty : " (" + evt + ")"));
		current.Enter(evt, arg);
	}

	public void Event(string evt, object arg = null)
	{
		if (current != null)
			current.OnEvent(evt, arg);
	}

	/// <summary>
	/// Sends evt to whatever state is current after the given seconds, then runs action.
	/// </summary>
	public void DelayEvent(float seconds, string evt, Action action = null)
	{
		DelayedEvent delayedEvent = new DelayedEvent();
		delayedEvent.time = Time.time + seconds;
		delayedEvent.evt = evt;
		delayedEvent.action = action;
		delayed.Add(delayedEvent);
	}

	public bool IsCurrentState<T>() where T : State
	{
		return current is T;
	}

	public void Update()
	{
		foreach (DelayedEvent delayedEvent in delayed.ToArray())
		{
			if (delayedEvent.time <= Time.time)
			{
				delayed.Remove(delayedEvent);
				Event(delayedEvent.evt);
				if (delayedEvent.action != null)
					delayedEvent.action();
			}
		}
		if (current != null)
			current.Update();
	}
}
