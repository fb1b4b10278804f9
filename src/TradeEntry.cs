/*
 * A trade list row. Its OfferedAmount and RequestedAmount setters store the number and write it
 * into their Text labels, so assigning either property also updates the display.
 */
using UnityEngine;
using UnityEngine.UI;

public class TradeEntry : MonoBehaviour
{
    // UNITY OBJECTS
    public Text OfferedAmount_text;
    public Text RequestedAmount_text;
    public Text Name_text;
   

    public int OfferedAmount
    {
        get { return offeredAmount; }
        set
        {
            offeredAmount = value;
            OfferedAmount_text.text = offeredAmount.ToString();
        }
    }

    public int RequestedAmount
    {
        get { return requestedAmount; }
        set
        {
            requestedAmount = value;
            RequestedAmount_text.text = requestedAmount.ToString();
        }
    }

    /// <summary>
    /// Assigning these fields directly bypasses the label update done by the properties.
    /// </summary>
    int offeredAmount;
    int requestedAmount;

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
