/*
 * Carries score, levels passed on one life and an ad timer across scene loads. Its getters return
 * a value and reset it to zero, so GetScore returns 120 once and then 0.
 */
using UnityEngine;

public class SaveScoreBetweenScenes : MonoBehaviour
{
    #region Public Fields
    public int Score;
	public int levelsPassedPerOneLife;
	public float timerAds;
	#endregion

	#region Public Methods
	public int GetScore ()
	{
		var result = Score;
		Score = 0;
		return result;
	}
	public float GetTimerAds ()
	{
		var result = timerAds;
		timerAds = 0;
		return result;
	}
	public int GetLevelsPassedPerOneLife ()
	{
		var result = levelsPassedPerOneLife;
		levelsPassedPerOneLife = 0;
		return result;
	}
	#endregion
	#region MonoBehaviour
	void Awake()
    {
        // A copy arriving with a later scene finds the earlier one and removes only this
        // component, so a single instance survives.
        if (FindObjectsOfType<SaveScoreBetweenScenes>().Length > 1)
        {
			Destroy(this);
        }
        else
        {
            DontDestroyOnLoad(this);
        }
    }
	#endregion
}
