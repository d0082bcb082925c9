/*
 * Runs the vehicle selection carousel and switches between the selection, game and end-game
 * panels. Only one entry of selectItems is active at a time. itemIndex wraps at both ends and is
 * the value Load passes to MakeGame.Open.
 */
using UnityEngine;

public class MakeSelect : MonoBehaviour {
	public static MakeSelect Instance;
	public GameObject selectContainer;
	public GameObject gameContainer;
	public GameObject endGameContainer;
	public GameObject select3dContainer;

	public int itemIndex;
	public GameObject [] selectItems;
	int maxIndex  ;
	int prevIndex ;


	private void Awake() {
		Instance = this;
		// maxIndex is fixed here, so selectItems must keep its size after Awake. The first item is
		// shown because itemIndex starts at 0.
		maxIndex = selectItems.Length - 1;
		selectItems[0].SetActive(true);
	}
	private void Start () {
		ShowSelect ();
	}

	/// <summary>
	/// Moves one step left and wraps from the first item to the last, so with four items index 0
	/// becomes 3. The old item is hidden before the new one is shown.
	/// </summary>
	public void SwitchLeft(){
		prevIndex = itemIndex;

		if(itemIndex == 0){
			itemIndex = maxIndex;
		}
		else{
			itemIndex --;
		}
		selectItems[prevIndex].SetActive(false);
		selectItems[itemIndex].SetActive(true);
	}

	public void SwitchRight(){
		prevIndex = itemIndex;

		if(itemIndex == maxIndex){
			itemIndex = 0;
		}
		else{
			itemIndex ++;
		}
		selectItems[prevIndex].SetActive(false);
		selectItems[itemIndex].SetActive(true);
	}

	public void ShowSelect(){
		selectContainer.SetActive(true);
		gameContainer.SetActive(false);
		endGameContainer.SetActive(false);
	}

	public void CloseSelect(){
		selectContainer.SetActive(false);
		gameContainer.SetActive(true);
	}
	
	public void CloseSelect3D(){
		select3dContainer.SetActive(false);
	}

	/// <summary>
	/// MakeGame.GameOver calls this.
	/// </summary>
	public void ShowEndGame(){
		gameContainer.SetActive(false);
		endGameContainer.SetActive(true);
	}
	
	/// <summary>
	/// Starts the session first, then hides the selection panels.
	/// </summary>
	public void Load(){
		MakeGame.Instance.Open(itemIndex);
		CloseSelect();
		CloseSelect3D();
    }
}
