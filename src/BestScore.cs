using UnityEngine;

/// <summary>
/// Shows the round's figures and keeps the best of each game mode.
/// </summary>
public class BestScore : MonoBehaviour {
	public static BestScore Instance;
	public UILabel countLabel;
	public UILabel scoreLabel;
	public UILabel bestLabel;

	private void Awake() {
		Instance = this;
	}

	public void UpdateCurrentScore(int count, int score){
		countLabel.text = count.ToString();
		scoreLabel.text = score.ToString();
	}

	/// <summary>
	/// The record of the current game mode is replaced only when beaten.
	/// </summary>
	public void SaveRecords(int record){
		string key = "Record" + MakeGame.Instance.gameType;
		if(record > PlayerPrefs.GetInt(key)){
			PlayerPrefs.SetInt(key, record);
		}
		bestLabel.text = PlayerPrefs.GetInt(key).ToString();
	}
}
