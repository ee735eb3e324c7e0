using UnityEngine;

/// <summary>The demolition mission that loseMission's obstacles belong to.</summary>
public class DemolitionHeli : MonoBehaviour
{
}
