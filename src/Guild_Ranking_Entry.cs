/*
 * Row in a guild ranking that shows a name and an honor value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guild_Ranking_Entry : MonoBehaviour
{
    public Text Name;
    public Text Honor;
    
    void Start()
    {
    }
    
    void Update()
    {
    }
}
