/*
 * Configures the end-of-level panel. SetUpdate aims every button's message at the given object. It
 * then shows one of three layouts: a success below level 10 (restart, league, next), a success at
 * level 10 or higher (ok and the second restart button), or a failure (restart and league).
 */
using UnityEngine;

public class FinishPanelHandler : MonoBehaviour {
	
	public GameObject OkButton;
	public GameObject RestartButton;
	public GameObject RestartButton2;
	public GameObject LeagueButton;
	public GameObject NextLevelButton;
	public UILabel SuccesStringLabel;
	
	bool bNeedUpdate = false;
	
	public void SetUpdate(bool succes, int level, GameObject gMainObject)
	{
		OkButton.GetComponent<UIButtonMessage>().target = gMainObject;
		RestartButton.GetComponent<UIButtonMessage>().target = gMainObject;
		RestartButton2.GetComponent<UIButtonMessage>().target = gMainObject;
		LeagueButton.GetComponent<UIButtonMessage>().target = gMainObject;
		NextLevelButton.GetComponent<UIButtonMessage>().target = gMainObject;
		
		if( succes )
		{ 
			// Levels 10 and up take the league-complete layout, which hides the next-level button.
			if( level < 10 ) {
				OkButton.SetActive(false);
				RestartButton.SetActive(true);
				SuccesStringLabel.text = "Good job!   Let's move on!";
				
				LeagueButton.SetActive(true);
				NextLevelButton.SetActive(true);
				
				RestartButton2.SetActive(false);
			} else{
				
				SuccesStringLabel.text = "Well done, truck driver! You've completed this league!";
				OkButton.SetActive(true);
				RestartButton2.SetActive(true);
				
				RestartButton.SetActive(false);
				LeagueButton.SetActive(false);
				NextLevelButton.SetActive(false);
			}
		
		}
		else
		{
			SuccesStringLabel.text = "You can do better!   Let's try it again!";
			OkButton.SetActive(false);
			RestartButton.SetActive(true);
			
			LeagueButton.SetActive(true);
			NextLevelButton.SetActive(false);
			
			RestartButton2.SetActive(false);
		}
	}
}
