/// <summary>
/// One queued reward pop-up (GUIManager.AddEffect / AddShardEffect). A Card_ID of -1 means no card.
/// </summary>
public class ShowEffectClass
{
    public int Gold, Exp, Dust, Ticket, Meat, Gems, Valor, BuddyCoins;
    public int Card_ID = -1;
    public int Shard_Rare, Shard_Epic, Shard_Legendary, Shard_Mythical, Shard_Primal;

    /// <summary>
    /// Constructor for currency and card rewards; the shard counts stay 0.
    /// </summary>
    public ShowEffectClass(int gold, int exp, int dust, int ticket, int meat, int gems, int valor, int buddyCoins, int cardID)
    {
        Gold = gold;
        Exp = exp;
        Dust = dust;
        Ticket = ticket;
        Meat = meat;
        Gems = gems;
        Valor = valor;
        BuddyCoins = buddyCoins;
        Card_ID = cardID;
    }

    /// <summary>
    /// Constructor for shard rewards; the currency fields stay 0 and Card_ID is set to -1, so no
    /// card is shown.
    /// </summary>
    public ShowEffectClass(int shard_Rare, int shard_Epic, int shard_Legendary, int shard_Mythical, int shard_Primal)
    {
        Shard_Rare = shard_Rare;
        Shard_Epic = shard_Epic;
        Shard_Legendary = shard_Legendary;
        Shard_Mythical = shard_Mythical;
        Shard_Primal = shard_Primal;
        Card_ID = -1;
    }
}
