using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrivaVia
{
	/// <summary>
	/// Duration set in the inspector.
	/// </summary>
	[Serializable]
	public struct TimerSpan
	{
		public int hours;
		public int minutes;
		public int seconds;

		public float TotalSeconds
		{
			get
			{
				return hours * 3600 + minutes * 60 + seconds;
			}
		}
	}

	/// <summary>
	/// Fires ActionReady(readyCount) each span of game time while running; readyCount is the number of spans passed since the last fire.
	/// </summary>
	public class TimerAction
	{
		public event Action<int> ActionReady;
		public TimerSpan span;
		float lastTime;
		bool running;

		public TimerAction(TimerSpan span)
		{
			this.span = span;
		}

		public bool IsRunning
		{
			get
			{
				return running;
			}
		}

		public void Start()
		{
			running = true;
			lastTime = Time.time;
		}

		public void Stop()
		{
			running = false;
		}

		public int GetRemainingSecondsToAction()
		{
			return (int)Math.Ceiling(lastTime + span.TotalSeconds - Time.time);
		}

		public void Tick()
		{
			if(running && span.TotalSeconds > 0)
			{
				int readyCount = (int)((Time.time - lastTime) / span.TotalSeconds);
				if(readyCount > 0)
				{
					lastTime += readyCount * span.TotalSeconds;
					if(ActionReady != null)
						ActionReady(readyCount);
				}
			}
		}
	}

	/// <summary>
	/// Hidden object that keeps Lantelin.Timer's timers and ticks them every frame.
	/// </summary>
	public class TimerTicker : MonoBehaviour
	{
		public Dictionary<string, TimerAction> timers = new Dictionary<string, TimerAction>();

		void Update()
		{
			foreach(TimerAction timer in new List<TimerAction>(timers.Values))
				timer.Tick();
		}
	}
}
