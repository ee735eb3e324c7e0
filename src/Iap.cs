using UnityEngine;

/// <summary>
/// The garage's in-app purchase holder. Buying goes through the store plugin, which answers through
/// CamGarage's purchase callbacks; the garage calls nothing on this component.
/// </summary>
public class Iap : MonoBehaviour
{
}
