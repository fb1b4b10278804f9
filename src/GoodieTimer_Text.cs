/*
 * Shows a countdown built from a seconds value. TimerFromServer splits it into a DateTime time of
 * day, and LowerTime, run once a second from Start, subtracts a second and prints it until 0:0:0.
 * While not ready, it prints "Processing..." instead.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GoodieTimer_Text : MonoBehaviour {

    public bool ready = false;
    public int  TimerFromServer
    {
        get { return timerFromServer; }
        // 3725 splits into 1 h, 2 min and 5 s. Zero clears ready. Values must stay within 0–86399,
        // because the DateTime constructor throws for an hour above 23.
        set { timerFromServer = value; int hour = TimerFromServer / 3600;
        int minute = (TimerFromServer - (hour * 3600)) / 60;
        int second = TimerFromServer - (hour * 3600) - (minute * 60);

        Debug.Log("TimeformServer: " + timerFromServer + " hour: " + hour + " Minut: " + minute + " Second: " + second);
        dateTime = new DateTime(2015, 1, 1, hour, minute, second);
        if (timerFromServer != 0)
        {
            ready = true;
        }
        else {
            ready = false;
        }
        }
    }
    private int timerFromServer = 0;
    

    public Text text = null;

    DateTime dateTime = new DateTime();

	// Use this for initialization
	void Start () {
        InvokeRepeating("LowerTime", 0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update () {

	}


    void LowerTime()
    {
        if (ready)
        {
            dateTime = dateTime.AddSeconds(-1);
            // The parts are not padded, so the text reads like 1:2:5.
            text.text = dateTime.Hour + ":" + dateTime.Minute + ":" + dateTime.Second;
            if (dateTime.Second == 0 &&
                dateTime.Minute == 0 &&
                dateTime.Hour == 0) {
                ready = false;
            }
        }
        else {
            text.text = "Processing...";
        }
    }

}
