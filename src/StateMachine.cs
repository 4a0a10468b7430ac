/*
 * Runs a finite state machine keyed by name, where each state has an update callback and each
 * transition links a source to a target under a trigger name, with optional out and in callbacks.
 * States must exist before transitions name them, and a current state must be set before Update or
 * ProcessTriggerEvent is called.
 */
using UnityEngine;
using System.Collections.Generic;

#region "State"

public class State
{
	public SMDelegate onUpdate;
	public string name;
	
	public State (string name)
	{
		this.name = name;
	}
	
	private void Update ()
	{
		
		if (onUpdate != null)
		{
			
			onUpdate ();
		}
		
	}
}
#endregion
#region "Transition"
public delegate void SMDelegate ();

public class Transition
{
	public State source;
	public State target;
	public string triggerAction;
	public SMDelegate onTransiteOut;
	public SMDelegate onTransiteIn;
	
	public Transition (State source, State target, string triggerAction, SMDelegate onTransiteOut, SMDelegate onTransiteIn)
	{
		this.source = source;
		this.target = target;
		this.triggerAction = triggerAction;
		this.onTransiteOut = onTransiteOut;
		this.onTransiteIn = onTransiteIn;
	}
	
	public void Execute ()
	{
		if (onTransiteOut != null)
		{
			onTransiteOut ();
		}
		if (onTransiteIn != null)
		{
			onTransiteIn ();
		}
	}
}
#endregion
#region "State Machine"
public class StateMachine
{
	public Dictionary<string,State> states;
	public Dictionary<State,List<Transition>> transitions; 
	
	private State currentState;
	
	public StateMachine ()
	{
		states = new Dictionary<string, State> ();
		transitions = new Dictionary<State, List<Transition>> ();
				
	}
	
	public State CurrentState
	{
		get {
			return currentState;
		}			
	}
	
	public void Update ()
	{
		if (currentState != null)
		{
			currentState.onUpdate ();
		}
		
	}
	
	public void SetCurrentState (string name)
	{
		currentState = states[name];
	}
	
	
	public void ProcessTriggerEvent (string triggerName)
	{
		// The indexer throws if the current state has no entry; CreateState gives each state an
		// empty list, so states made there always have one.
		List<Transition> transitionsForThisState = transitions [currentState];
		
		
		// The loop walks the list of the state current on entry, so every transition with a
		// matching trigger runs in order and the last match's target becomes current.
		foreach (Transition transition in transitionsForThisState)
		{
			if (transition.triggerAction == triggerName)
			{
				transition.Execute ();
				currentState = transition.target;
			}
		}
	}
	
	
	
	
	//create a new state
	public void CreateState (string name, SMDelegate onUpdateDelegate)
	{
		State s = new State (name);
		s.onUpdate += onUpdateDelegate;
		
		
		// Dictionary.Add throws on a duplicate key, so each state name can be registered only
		// once.
		states.Add (name, s);
		transitions.Add (s, new List<Transition> ());
	}
	
	//create a tansition
	public void CreateTransition (string source, string target, string triggerEvent, SMDelegate onTransiteOut=null, SMDelegate onTransiteIn=null)
	{
		Transition tr = new Transition (states[source], states[target], triggerEvent, onTransiteOut, onTransiteIn);
		
		transitions[states[source]].Add (tr);
	}
	
	
}
#endregion
