/*
 * Steps an index forward and back through a fixed number of states, starting from an unstarted
 * value of -1. Optional delegates are notified on reset, on each move and when an end is hit.
 * Optional cycling wraps past either end.
 */
using UnityEngine; 

public class LinealFSM {
	
	public delegate void OnReset();
	public delegate void OnFirstState();
	public delegate void OnLastState();
	public delegate void OnAdvanceState();
	public delegate void OnRewindState();

	public OnReset onReset;
	public OnFirstState onFirstState;
	public OnLastState onLastState;
	public OnAdvanceState onAdvanceState;
	public OnRewindState onRewindState;
	
	public const int initState = -1;

	private readonly int maxStates;
	private readonly string name;
	private int state = initState;

	public LinealFSM(string prefix, int numStates){
	
		name = prefix;
		maxStates = numStates;
		
		ResetState();
	}

	/// <summary>
	/// The constructor calls this before any delegate can be assigned, so onReset fires only on
	/// later calls.
	/// </summary>
	public void ResetState(){
		state = initState;
		if(onReset!=null) onReset();
	}


	public bool PreviousState(bool cycle = false){

		// This also holds in the unstarted state, so stepping back before starting reports the
		// first state and, when cycling, jumps to the last one.
		if(state <= 0){

			if(onFirstState!=null) onFirstState();

			if(!cycle) return false;

			state = (maxStates - 1);	
		}
		else{
			state = state - 1;
		}

		if(onRewindState!=null) onRewindState();

		return true;
	}

	public bool NextState(bool cycle = false){

		// From -1 the first call moves to 0. At the last state onLastState fires: without cycle
		// the state stays put and false is returned, and with cycle it wraps to 0 and
		// onAdvanceState fires too.
		if(state >= (maxStates - 1)){

			if(onLastState!=null) onLastState();

			if(!cycle) return false;

			state = 0;
		}
		else{
			state = state + 1;
		}
	

		if(onAdvanceState!=null) onAdvanceState();
		return true;
	}

	public string GetCurrentState(){

		if(state == initState) return "unstarted";
		if(state == maxStates) return "finished";

		// For prefix "step" and state 2 this gives "step2".
		return name + state; 
	}

	public int GetCurrentStateInt() { return state; }

}
