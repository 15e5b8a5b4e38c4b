/*
 * Toggles the game's pause with Escape, driving the shared pausing flag, the fade and the help
 * window together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengePauseState : MonoBehaviour
{
	public ResultFade ResultFade;
	public Pausable Pausable;
	public GameObject HelpWindow;

	public ChallengeProduction cp;

	void Update()
	{

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!Pausable.pausing)
			{
				PauseOn();
			}
			else
			{
				PauseOff();
			}
		}

		// Leaving play for exit or clear forces an unpause, so the help window and pause flag do
		// not linger.
		if (cp.GameState == ChallengeProduction.State.exit || cp.GameState == ChallengeProduction.State.clear)
		{
			if (Pausable.pausing)
			{
				PauseOff();
			}

		}

	}

	public void PauseOn()
	{
		// Pausing is allowed only during play; unpausing has no such check.
		if (cp.GameState != ChallengeProduction.State.play)
		{
			return;
		}

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
		Pausable.pausing = true;
		ResultFade.Initialization(0, 0f);
		HelpWindow.SetActive(true);
	}

	public void PauseOff()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
		Pausable.pausing = false;
		ResultFade.Initialization(1, 0.5f);
		HelpWindow.SetActive(false);
	}
}
