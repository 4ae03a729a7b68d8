using UnityEngine;

/// <summary>
/// The start UI (ShopStats.StartUI), shown while the cafe is closed. ShopStats closes it when the
/// cafe opens and hands it the end-of-day panel when the cafe closes. It is hidden by scaling, not
/// deactivated, so ShopStats can still find it with GetComponentInChildren.
/// </summary>
public class SelectGame : MonoBehaviour {

	/// <summary>
	/// Set with ShopStats.tutorial by MainMenu and SkipText: true while the tutorial is played.
	/// </summary>
	public static bool tutorial;

	// The end-of-day panel last shown, closed again when the next day starts.
	private GameObject m_eodPanel;

	//close the start UI (and the end-of-day panel) when the cafe opens
	public void OnClick() {
		transform.localScale = Vector3.zero;
		if (m_eodPanel) {
			m_eodPanel.SetActive (false);
		}
	}

	//the day has ended: show its panel and bring back the start UI for the next day
	public void endDay(GameObject EODUI) {
		m_eodPanel = EODUI;
		EODUI.SetActive (true);
		transform.localScale = Vector3.one;
	}

	//three bankrupt days: no next day, GameController shows the game-over screen instead
	public void LoseGame(GameObject EODUI) {
		m_eodPanel = EODUI;
		EODUI.SetActive (false);
		transform.localScale = Vector3.zero;
	}
}
