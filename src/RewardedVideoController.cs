/*
 * Adds amounts to a currency total kept in PlayerPrefs under Currency, which starts from zero when
 * unset.
 */
using UnityEngine;

/// <summary>
/// Keeps the player's currency.
/// </summary>
public class RewardedVideoController : MonoBehaviour {
	public static RewardedVideoController Instance;

	private void Awake() {
		Instance = this;
	}

	public void AddCurrency(int amount){
		PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") + amount);
	}
}
