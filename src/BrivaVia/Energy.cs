/*
 * Tracks a saved, capped energy count that refills from a replenish timer. Initialize loads the
 * saved count, reuses or registers a timer named after the GameObject and subscribes
 * EnergyReplenished to it. Every public member calls Initialize first, so setup happens on first
 * access even before Start. Setting CurrentAmount clamps the value at zero, saves it, starts or
 * stops the timer around MaxAmount and raises EnergyChanged.
 */
using UnityEngine;

namespace BrivaVia
{
	public class Energy : MonoBehaviour 
	{
		public event System.Action EnergyChanged;
		private int currentAmount;
		public int MaxAmount = 5;
		public int startingAmount = 5;
		public TimerSpan replenishDuration;
		private TimerAction replenishAction;

		public int CurrentAmount { 
			get {
				Initialize();
				return currentAmount;
			} 
			set {
				Initialize();
				int newCurrentAmount = Mathf.Max(0, value);
				
				// Assigning the current value does nothing: it does no save, changes no timer and
				// raises no event.
				if (currentAmount != newCurrentAmount) {
					// Save value
					currentAmount = newCurrentAmount;
					Save();

					// Start the timer if we are below max amount. Stop it of we are at max amount.
					if (currentAmount < MaxAmount && !Lantelin.Timer.IsTimerRunning(replenishAction)) {
						Lantelin.Timer.StartTimer(replenishAction);
					} if (currentAmount >= MaxAmount && Lantelin.Timer.IsTimerRunning(replenishAction)) {
						Lantelin.Timer.StopTimer(replenishAction);
					}
					
					if (EnergyChanged != null) {
						EnergyChanged(); // Notify listener that currency has changed
					}
				}
			}
		}

		private bool initialized;
		private void Initialize() {
			if (!initialized) {
				Load();
				if (Lantelin.Timer.ExistsTimer("Energy." + gameObject.name)) {
					replenishAction = Lantelin.Timer.GetTimer("Energy." + gameObject.name);
				}
				else {
					// A timer already registered under this name is reused as it is, so the start
					// check below applies only to a newly registered one.
					replenishAction = Lantelin.Timer.RegisterTimer("Energy." + gameObject.name, replenishDuration);

					// Start the timer if we are below max amount
					if (currentAmount < MaxAmount) {
						Lantelin.Timer.StartTimer(replenishAction);
					}
				}

				// Subscribe to the timer event
				replenishAction.ActionReady += EnergyReplenished;
				initialized = true;
			}
		}

		public int SecondsToReplenish { 
			get {
				Initialize();

				if (replenishAction.IsRunning) {
					return replenishAction.GetRemainingSecondsToAction();
				} else {
					// -1 means no timer is running.
					return -1;
				}
			} 
		}

		private void Start() {
			Initialize ();
		}

		private void EnergyReplenished(int readyCount) {
			// readyCount is the number of finished timer periods and is capped by the missing
			// energy, e.g. MaxAmount 5, CurrentAmount 3 and readyCount 4 add 2.
			int amountToReenergize = Mathf.Min(readyCount, MaxAmount-CurrentAmount);
			CurrentAmount += amountToReenergize;
		}

		private void Save() {
			Lantelin.Saver.Lantelin.Save (CurrentAmount, "Energy." + gameObject.name + ".currentAmount");
		}

		private void Load() {
			string key = "Energy." + gameObject.name + ".currentAmount";
			if (Lantelin.Saver.Lantelin.Exists(key)) {
				currentAmount = Lantelin.Saver.Lantelin.Load<int>(key); // Load CurrentAmount
			} else {
				currentAmount = startingAmount; // Set CurrentAmount to default (startingAmount)
			}
		}
	}
}
