// Stand-in for PlayMaker's PlayMakerFSM component: the state graph is a scene asset that does not run
// here, so the component keeps its variables and the events sent to it, in order.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	public List<string> Events = new List<string>();
	FsmVariables variables;

	public FsmVariables FsmVariables { get { return variables ?? (variables = new FsmVariables()); } }

	public void SendEvent(string eventName)
	{
		Events.Add(eventName);
	}
}
