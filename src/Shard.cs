using UnityEngine;

/// <summary>
/// One of the evolution chamber's four places (GUIManager.Evolve_Shard_1..4).
/// </summary>
public class Shard : MonoBehaviour
{
}
