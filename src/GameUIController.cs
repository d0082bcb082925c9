using UnityEngine;

/// <summary>
/// The round's UI; MakeGame takes its Instance.
/// </summary>
public class GameUIController : MonoBehaviour {
	public static GameUIController Instance;

	private void Awake() {
		Instance = this;
	}
}
