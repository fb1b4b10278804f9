/*
 * Polls an Energy once per second and shows the time left to its next replenishment, or MAX when
 * it is full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace BrivaVia
{
	/// <summary>
	/// Displays the time to the next replenishment of an Energy 
	/// </summary>
	public class EnergyTimeLabel : MonoBehaviour 
	{	
		public Text text;
		public bool food = true;
		private Energy energyToShow;
		private bool done;

		// Use this for initialization
		void Start () 
		{
			done = false;
			energyToShow = GetEnergyToShow ();
			StartCoroutine (RefreshCoroutine ());
		}
		
		void OnDestroy() {
			// Ends the loop, which checks done only after its one-second wait.
			done = true;
		}
		
		private Energy GetEnergyToShow() {
			if (food) {
				return Lantelin.Energy.Food;
			}
			
			return null;
		}

		IEnumerator RefreshCoroutine () {
			while (!done) {
				if (energyToShow.CurrentAmount < energyToShow.MaxAmount) {
					text.text = Lantelin.Utils.GetFormattedTime_Minutes (energyToShow.SecondsToReplenish);
				} else {
					text.text = "MAX";
				}

				// Polls instead of listening to EnergyChanged because the countdown changes every
				// second while the energy stays the same.
				yield return new WaitForSeconds (1f);
			}
		}
	}
}
