/*
 * A daily present button that shows a countdown until the next reward and a ready label once the
 * reward is due. Each time it is enabled, it restarts a one-second realtime coroutine seeded from
 * GameplayControl.GetSecondsForDailyReward. Pressing it while ready asks GameplayControl to hand
 * out the present and restarts the countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PresentButton : MonoBehaviour {

    #region serialized var
    [SerializeField]
	private GameplayControl gameplayControl;
	[SerializeField]
	private Text textField;
	#endregion

	#region private var
	private string text;
	private int secs;
	[SerializeField]
	private bool ready;
	[SerializeField]
	private int presentAmount;
	[SerializeField]
	private string readyText = "Ready!";
	#endregion

	#region MonoBehaviour

	private void Awake() {
		gameplayControl = FindObjectOfType<GameplayControl>();
	}

	private void Start() {
		presentAmount = gameplayControl.GetCurrencyAmountOfPresent();
		if(gameplayControl.GetSecondsForDailyReward() <= 0){
			ready = true;
		}
	}

	/// <summary>
	/// OnEnable runs after Awake, so gameplayControl is already set, and stopping old coroutines
	/// leaves only one countdown running.
	/// </summary>
	private void OnEnable() {
		StopAllCoroutines();
		ResetTimer();
	}

	#endregion

	private System.Collections.IEnumerator UpdateTextField(){		
		// Counts down once per realtime second; when secs is 0 or below it shows the ready text,
		// and the loop ends after the next wait.
		while(!ready){
			if(secs > 0){
				FormatDate();
				
			}else{
				SetReady();
			}
			secs--;
			yield return new WaitForSecondsRealtime(1f);
		}
	}

	private void SetReady(){
		ready = true;
		text = readyText;
		textField.text = text;
	}

	private void FormatDate(){
			// For secs = 3725: hours is 1, minutes is floor(125 / 60) = 2 and seconds is 5, giving
			// 01:02:05.
			float hours = Mathf.Floor(secs / 3600);
			float minutes = Mathf.Floor((secs - hours * 3600) / 60);
			float seconds = Mathf.RoundToInt(secs % 60);

			string hoursStr = hours.ToString();
			string minutesStr = minutes.ToString();
			string secondsStr = seconds.ToString();

			if(hours < 10){
				hoursStr = "0" + hours.ToString();
			}
			if(minutes < 10){
				minutesStr = "0" + minutes.ToString();
			}
			if(seconds < 10){
				secondsStr = "0" + Mathf.RoundToInt(seconds).ToString();
			}
			text = string.Format("{0}:{1}:{2}", hoursStr, minutesStr, secondsStr);
			textField.text = text;
	}

	public void PresentButtonPressed(){
		// Presses before the countdown ends do nothing.
		if(ready){
			ready = false;
			gameplayControl.StartPresentGetting();
			StopAllCoroutines();
			ResetTimer();
		} 
	}

	private void ResetTimer(){
		secs = gameplayControl.GetSecondsForDailyReward();
		StartCoroutine(UpdateTextField());
	}

}
