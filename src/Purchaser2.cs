/*
 * Sells gem packs through Unity IAP. InitializePurchasing registers one consumable product for
 * each entry of gemsAmounts, and OnInitialized keeps the controller that BuyGems needs. Until
 * then, BuyGems only logs and returns. When the store reports a purchase, ProcessPurchase finds
 * the pack's index from the product id, works out the gems, credits the player, refreshes the shop
 * display and sends the receipt to PlayFab.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Sells the gem packs through the store (adapted from Unity IAP's sample purchaser). Pack i is
    /// the product "gems_(i+1)" worth gemsAmounts[i] gems.
    /// </summary>
    public class Purchaser2 : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// The array's length sets how many products are registered; index i is sold as
        /// "gems_(i+1)".
        /// </summary>
        public int[] gemsAmounts = new int[6];

        /// <summary>
        /// Stays null until OnInitialized runs, so Start calls InitializePurchasing only while no
        /// controller has arrived.
        /// </summary>
        private IStoreController storeController;

        /// <summary>
        /// Index 0 gives "gems_1". The same mapping is used to register, buy and match a purchase
        /// back to its index.
        /// </summary>
        public static string ProductID(int index)
        {
            return "gems_" + (index + 1);
        }

        void Start()
        {
            if (storeController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            for (int i = 0; i < gemsAmounts.Length; i++)
            {
                builder.AddProduct(ProductID(i), ProductType.Consumable);
            }
            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyGems(int index)
        {
            if (storeController == null)
            {
                Debug.Log("Purchaser2 - BuyGems FAIL. Not initialized.");
                return;
            }
            Product product = storeController.products.WithID(ProductID(index));
            if (product != null && product.availableToPurchase)
            {
                Debug.Log("Purchaser2 - Purchasing product: " + product.definition.id);
                storeController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Purchaser2 - BuyGems FAIL. Product " + ProductID(index) + " not found or not available.");
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("Purchaser2 - OnInitialized: PASS");
            storeController = controller;
        }

        /// <summary>
        /// A paid pack: its gems, doubled once per pack while its one-time offer is unused, plus
        /// the sale (BonusGems) and 5 % per referral, as the shop's labels show; then the receipt
        /// goes to the server.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            int index = 0;
            // Walks up from 0 until the id matches; for example, "gems_3" stops at index 2.
            while (ProductID(index) != args.purchasedProduct.definition.id)
            {
                index++;
            }
            PlayerManager player = PlayerManager.instance;
            int gems = gemsAmounts[index];
            // A 0 flag means the pack's one-time offer is unused: the gems double once, and the
            // flag is set so later buys of the same pack are not doubled.
            if (player.OneTimeInapps[index] == 0)
            {
                gems *= 2;
                player.OneTimeInapps[index] = 1;
            }
            // Each bonus adds only its extra part, and each is truncated on its own. For example,
            // 200 gems with BonusGems 1.5 and 2 referrals gives 300 + 220 − 200 = 320.
            int total = (int)(gems * player.BonusGems) + (int)(gems * (1f + player.FriendReferralReached * 0.05f)) - gems;
            Debug.Log("Purchaser2 - ProcessPurchase: " + args.purchasedProduct.definition.id + ", gems: " + total);

            player.AddGems(total);
            player.AlreadyMadePurchase = true;
            GUIManager.instance.AddEffect(total, 0, 0, 0, 0, 0, 0, 0, CardManager.ALL_CARDS.NONE);
            GUIManager.instance.ShowRewards();
            GUIManager.instance.RefreshOneTimeInappsDisplay();
            GUIManager.instance.RefreshGemBonusText();
            PlayfabManager.instance.ValidateGooglePlayPurchase(args.purchasedProduct.receipt, string.Empty);
            // Complete finishes the consumable at once, so the gems must already be credited
            // above.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchaser2 - OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
        }
    }
}
