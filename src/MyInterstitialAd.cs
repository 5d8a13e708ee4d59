using UnityEngine;

/// <summary>
/// Held by MainMenuUI; nothing shows an ad yet.
/// </summary>
public class MyInterstitialAd : MonoBehaviour {
}
