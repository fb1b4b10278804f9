/*
 * Holds one card's data as public fields that Cards fills in code, and is marked Serializable so
 * Unity can serialize those fields. The string NONE marks an empty id or target, and fields Cards
 * never sets, such as _Taunt and the shield fields, keep their defaults.
 */
namespace Google2u
{
  
  [System.Serializable]
  public class CardsRow : IGoogle2uRow
  {
    public string _Name;
    public int _Damage;
    public int _Health_max;
    public int _DustPrice;
    public int _Level;
    public bool _Taunt;
    public bool _Rebirth;
    public float _Rebirth_chance;
    public string _Rebirth_to;
    public bool _Shield;
    public int _Shield_amount;
    public bool _Shield_breaker;
    public float _Shield_breaker_amount;
    public bool _Shield_penetrator;
    public string _TransformSelf;
    public string _TransformEnemy;
    public string _Rarity;
    public string _Portrait_Image;
    public string _Ability_ID;
    public int _AbilityCounter_max;
    public int _AbilityPower;
    public string _Level1_Image;
    public string _Level1_Title;
    public string _Level1_Desc;
    public string _Level2_Image;
    public string _Level2_Title;
    public string _Level2_Desc;
    public string _Level3_Image;
    public string _Level3_Title;
    public string _Level3_Desc;
  } // CardsRow
} // Google2u
