/*
 * Drives the model picker screen. In Awake, SaveLoadScript.LoadModels fills this object's public
 * fields, and in Start lock icons and a halo are placed on the buttons from those fields. Tapping
 * an unlocked button moves the halo and the selection. Tapping a locked one opens a single message
 * with the unlock condition and current progress, taken from this object's counters and the
 * persistent SaveScoreBetweenScenes. GoBackButton writes the selection to disk before returning to
 * scene 0, and each left mouse press plays one of two tap sounds when sound is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModelsControl : MonoBehaviour {

	#region public var
	/// <summary>
	/// Index of the selected model; ButtonPushed changes it only in memory until GoBackButton saves
	/// it.
	/// </summary>
	public int currentModelIndex;
	/// <summary>
	/// Holds one flag per model, and its length sets how many buttons InitializeModels visits, so
	/// buttons needs at least as many entries.
	/// </summary>
	public bool[] modelsUnlocked;
	public bool soundCanPlay;
	public int daysPlayedInARow;
	public int gamesPlayed;
	public int currentLevel = 1;
	#endregion

	#region serialized var
	[SerializeField]
	private int daysNeedToUnlockModel1 = 1, daysNeedToUnlockModel9 = 3, daysNeedToUnlockModel10 = 7;
	[SerializeField]
	private int gamesNeedToPlayToUnlockModel5 = 15, gamesNeedToPlayToUnlockModel6 = 60;
	[SerializeField]
	private int scoreNeedToUnlockModel2 = 100, scoreNeedToUnlockModel3 = 1000, scoreNeedToUnlockModel4 = 5000;
	[SerializeField]
	private int levelNeedToUnlockModel8 = 20;
	[SerializeField]
	private int levelsNeedToPassToUnlockModel7 = 3;
	[SerializeField]
	private Button[] buttons;
	[SerializeField]
	private GameObject lockedButton;
	[SerializeField]
	private GameObject pickedButton;
	[SerializeField]
	private GameObject messageSpawnPoint;
	[SerializeField]
	private GameObject messageButton;
	[SerializeField]
	private string[] message;
	[SerializeField]
	private int levelsPassedPerOneLife;
	[SerializeField]
	private SaveLoadScript SV;
	#endregion

	#region private var
	private SaveScoreBetweenScenes currentProgress;
	[SerializeField]
	private AudioSource Source;
	[SerializeField]
	private AudioClip Ping;
	[SerializeField]
	private AudioClip Pong;
	#endregion

	#region  MonoBehaviour
	/// <summary>
	/// Loading in Awake makes the saved fields ready before Start builds the button overlays from
	/// them.
	/// </summary>
	private void Awake() {
        SV.LoadModels();
    }

	private void Start() {
		InitializeModels();
		InitializeMessageText();
		currentProgress = FindObjectOfType<SaveScoreBetweenScenes>();
		Source = GetComponent<AudioSource>();
	}

	private void Update() {
		// Reacts to any left mouse press anywhere on screen, not only on the model buttons.
		if(Input.GetMouseButtonDown(0)){
			if(soundCanPlay){
				PlayTap();
			}
		}
	}
	#endregion

	private void PlayTap(){
		// Random.value lies between 0 and 1, so each clip is chosen about half the time.
		if(Random.value > 0.5f){
			if(soundCanPlay){
				Source.PlayOneShot(Ping);
			}
		}else{
			if(soundCanPlay){
				Source.PlayOneShot(Pong);
			}
		}
	}

	private void InitializeMessageText(){
		// Overwrites the first message whatever the inspector holds for it.
		message[0] = "Return tomorrow!";
	}

	private void InitializeModels(){
		for(int i = 0; i < modelsUnlocked.Length; i++){
			// A locked model gets a lock overlay; the halo goes on the selected model only if it
			// is unlocked, so a locked current index shows no halo.
			if(modelsUnlocked[i] == false){
                Instantiate(lockedButton, buttons[i].transform);
			}
			else if(i == currentModelIndex){
				Instantiate(pickedButton, buttons[i].transform);
			}
		}
	}

	private void ButtonPushed(int modelIndex){
		if(modelsUnlocked[modelIndex]){
			// Expects one halo to exist: the previous one is removed before a new one is parented
			// to the pushed button.
			Destroy(FindObjectOfType<PickedButtonHaloMoving>().gameObject);
			Instantiate(pickedButton, buttons[modelIndex].transform);
			currentModelIndex = modelIndex;
		}else{
			ShowMessage(modelIndex);
		}
	}

	private void ShowMessage(int modelIndex){
		// Removing any earlier message keeps at most one message on screen.
		if(GameObject.FindGameObjectWithTag("Message")){
			Destroy(GameObject.FindGameObjectWithTag("Message").gameObject);
		}
		GameObject newMessage = Instantiate(messageButton, messageSpawnPoint.transform);

		// The message prefab must keep its caption as child 0 and its progress text as child 1.
		Text messageText = newMessage.transform.GetChild(0).GetComponent<Text>();
		Text messageProgress = newMessage.transform.GetChild(1).GetComponent<Text>();

		messageText.text = message[modelIndex];
		// Progress reads as (current/needed); for example a score of 40 against
		// scoreNeedToUnlockModel2 = 100 gives (40/100). Indices 0, 1 and 11 fall to default and
		// keep the prefab's progress text.
		switch(modelIndex){
			case 2:
				// Reads Score directly rather than through GetScore, which would reset it to zero.
				messageProgress.text = string.Format("({0}/{1})", currentProgress.Score, scoreNeedToUnlockModel2);
				break;
			case 3:
				messageProgress.text = string.Format("({0}/{1})", currentProgress.Score, scoreNeedToUnlockModel3);
				break;
			case 4:
				messageProgress.text = string.Format("({0}/{1})", currentProgress.Score, scoreNeedToUnlockModel4);
				break;
			case 5:
				messageProgress.text = string.Format("({0}/{1})", gamesPlayed, gamesNeedToPlayToUnlockModel5);
				break;
			case 6:
				messageProgress.text = string.Format("({0}/{1})", gamesPlayed, gamesNeedToPlayToUnlockModel6);
				break;
			case 7:
				messageProgress.text = string.Format("({0}/{1})", currentProgress.levelsPassedPerOneLife, levelsNeedToPassToUnlockModel7);
				break;
			case 8:
				messageProgress.text = string.Format("({0}/{1})", currentLevel, levelNeedToUnlockModel8);
				break;
			case 9:
				messageProgress.text = string.Format("({0}/{1})", daysPlayedInARow, daysNeedToUnlockModel9);
				break;
			case 10:
				messageProgress.text = string.Format("({0}/{1})", daysPlayedInARow, daysNeedToUnlockModel10);
				break;
            default:
                break;
		}
		// Enabling the spawn point's Button lets a click on it close the message through
		// MessageButtonClick.
		messageSpawnPoint.GetComponent<Button>().enabled = true;
	}

	public void GoBackButton(){
		// Saves before loading scene 0, because the scene change destroys this object along with
		// the selection held only in memory.
		GetComponent<SaveLoadScript>().SaveModels();
		SceneManager.LoadScene(0);
	}

	/// <summary>
	/// Each of these handlers passes a fixed index, 0 to 11 in declaration order, which must match
	/// that model's slot in buttons, modelsUnlocked and message.
	/// </summary>
	public void BallSimpleButton(){
		ButtonPushed(0);
	}

	public void BallOoButton(){
		ButtonPushed(1);
	}

	public void BallXButton(){
		ButtonPushed(2);
	}

	public void BallCubeButton(){
		ButtonPushed(3);
	}

	public void BallPyramidButton(){
		ButtonPushed(4);
	}

	public void BallEmptyBallButton(){
		ButtonPushed(5);
	}

	public void BallRombButton(){
		ButtonPushed(6);
	}

	public void BallRoundButton(){
		ButtonPushed(7);
	}

	public void BallStarballButton(){
		ButtonPushed(8);
	}

	public void BallRombRoundsButton(){
		ButtonPushed(9);
	}

	public void BallSpecialBallButton(){
		ButtonPushed(10);
	}

	public void BallPlanetButton(){
		ButtonPushed(11);
	}

	public void MessageButtonClick(){
		// Undoes ShowMessage by removing the message and disabling the dismiss button again.
		Destroy(GameObject.FindGameObjectWithTag("Message").gameObject);
		messageSpawnPoint.GetComponent<Button>().enabled = false;
	}
}
