/*
 * Shows an Energy's count as current/max in a UI Text and refreshes on EnergyChanged; food is the
 * only energy that can be chosen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrivaVia
{
	/// <summary>
	/// Displays energy amount via Text
	/// </summary>
	public class EnergyLabel : MonoBehaviour 
	{	
		public Text text;
		public bool food = true;
		private Energy energyToShow;

		// Use this for initialization
		void Start () 
		{
			energyToShow = GetEnergyToShow ();
			// food must be true, since GetEnergyToShow returns null otherwise.
			energyToShow.EnergyChanged += Refresh;
			Refresh ();
		}

		void OnDestroy() {
			if (energyToShow != null) {
				energyToShow.EnergyChanged -= Refresh;
			}
		}

		private Energy GetEnergyToShow() {
			if (food) {
				return Lantelin.Energy.Food;
			}
			
			return null;
		}

		void Refresh () {
			text.text = energyToShow.CurrentAmount + "/" + energyToShow.MaxAmount;
		}
	}
}
