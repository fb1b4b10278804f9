/*
 * Holds the scene's Currency objects and maps CURRENCY_TYPE values to them. Through
 * IPlayFabLoginParticipantInventory it receives a PlayFab inventory result and writes each balance
 * into the matching currency's local amount with _SetAmount. That skips the add/subtract requests
 * but still raises CurrencyChanged.
 */
using UnityEngine;
using PlayFabClientModels = PlayFab.ClientModels;

namespace BrivaVia
{
	public class CurrencyManager : MonoBehaviour, IPlayFabLoginParticipantInventory
	{  
		public enum CURRENCY_TYPE
		{
			GOLD,
            GEMS,
			FOOD,
			COAL,
			IRON,
			SILVER,
			RUBY

		}

		public Currency Gold;
		public Currency Gems;
		public Currency Food;
		public Currency Coal;
		public Currency Iron;
		public Currency Silver;
		public Currency Ruby;

		public Currency GetCurrency(CURRENCY_TYPE type) {
			switch (type) {
			case CURRENCY_TYPE.GOLD:
				return Gold;

			case CURRENCY_TYPE.GEMS:
				return Gems;

			case CURRENCY_TYPE.FOOD:
				return Food;

			case CURRENCY_TYPE.COAL:
				return Coal;

			case CURRENCY_TYPE.IRON:
				return Iron;

			case CURRENCY_TYPE.SILVER:
				return Silver;

			case CURRENCY_TYPE.RUBY:
				return Ruby;

			default:
				// Reached only for values outside the listed members, such as an integer cast to
				// the enum.
				Debug.LogWarning ("Unknown CURRENCY_TYPE: " + type);
				return null;
			}
		}

		public void InventoryReceived (PlayFabClientModels.GetUserInventoryResult result)
		{
			// Gold, Gems and Food are used without null checks, and the dictionary indexer throws
			// when a currency name is absent from the result, so all three must be assigned and
			// present.
			Gold._SetAmount (result.VirtualCurrency [Gold.virtualCurrencyName]);
			Gems._SetAmount (result.VirtualCurrency [Gems.virtualCurrencyName]);
			Food._SetAmount (result.VirtualCurrency [Food.virtualCurrencyName]);
			// The other currencies load where the scene sets them.
			if (Coal != null) Coal._SetAmount (result.VirtualCurrency [Coal.virtualCurrencyName]);
			if (Iron != null) Iron._SetAmount (result.VirtualCurrency [Iron.virtualCurrencyName]);
			if (Silver != null) Silver._SetAmount (result.VirtualCurrency [Silver.virtualCurrencyName]);
			if (Ruby != null) Ruby._SetAmount (result.VirtualCurrency [Ruby.virtualCurrencyName]);
		}
	}
}
