/*
 * Shows one Currency's amount in a UI Text and refreshes it whenever that currency raises
 * CurrencyChanged. The currency comes from the first flag that is set, in the order gold, food,
 * coal, iron, silver, ruby, gems. Gems is true by default, so it is used only when every earlier
 * flag is off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrivaVia
{
	/// <summary>
	/// Displays currency amount via Text
	/// </summary>
	public class CurrencyLabel : MonoBehaviour 
	{	
		public Text text;
		public bool gold;
		public bool food;
		public bool coal;
		public bool iron;
		public bool silver;
		public bool ruby;
        public bool gems = true;
		private Currency currencyToShow;

		// Use this for initialization
		void Start () 
		{
			currencyToShow = GetCurrencyToShow ();
			currencyToShow.CurrencyChanged += Refresh;
			Refresh ();
		}

		void OnDestroy() {
			if (currencyToShow != null) {
				// Unsubscribes so the currency's event stops calling Refresh on a destroyed label.
				currencyToShow.CurrencyChanged -= Refresh;
			}
		}

		private Currency GetCurrencyToShow() {
			if (gold) {
				return Lantelin.Currency.Gold;
			} else if (food) {
				return Lantelin.Currency.Food;
			} else if (coal) {
				return Lantelin.Currency.Coal;
			} else if (iron) {
				return Lantelin.Currency.Iron;
			} else if (silver) {
				return Lantelin.Currency.Silver;
			} else if (ruby) {
				return Lantelin.Currency.Ruby;
			} else if (gems) {
				return Lantelin.Currency.Gems;
			}
			
			return null;
		}

		void Refresh () {
			text.text = Lantelin.Utils.GetFormatedAmount (currencyToShow.Amount);
		}
	}
}
