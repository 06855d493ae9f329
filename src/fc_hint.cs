/*
 * Picks the loading hint text. It shows the fixed hints in order across loads, then random ones,
 * but only when the stored scene code matches one of three values; otherwise the text is blank.
 */
using UnityEngine;

[System.Serializable]
public class fc_hint : MonoBehaviour
{
	public string[] hintList;
	public string[] hintListRandom;
	public SpriteText textGO;
	
	// Use this for initialization
	public virtual void Start () 
	{
		Debug.Log( "sceneToLoad " + PlayerPrefs.GetString("sceneToLoad") );
		if( PlayerPrefs.GetString("sceneToLoad") == "ml" || PlayerPrefs.GetString("sceneToLoad") == "lr" || PlayerPrefs.GetString("sceneToLoad") == "ga")
		{
			// A negative stored counter is reset to 0.
			if( PlayerPrefs.GetInt("hintList") < 0 )
			{
				PlayerPrefs.SetInt("hintList", 0);
			}
			// The counter moves on by one on each load. At 12 it shows hintList[12] and stores 13,
			// so hintList needs at least 13 entries, and later loads pick randomly.
			if ( PlayerPrefs.GetInt("hintList") < 13 )
			{
				textGO.Text = hintList[PlayerPrefs.GetInt("hintList")];
				PlayerPrefs.SetInt("hintList", PlayerPrefs.GetInt("hintList") + 1);
			}
			else
			{
				textGO.Text = hintListRandom[Random.Range( 0, hintListRandom.Length)];
			}
		}
		else
		{
			textGO.Text = string.Empty;
		}
	}
	

}
