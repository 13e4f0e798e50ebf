/*
 * Shows the first graphic for five seconds, then swaps to the second and loads the "Tutorial"
 * scene on any key press.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

	float RecurringTime;
	public GameObject StartScreenGraph;
	public GameObject SplashScreen;

	void Update () {
		RecurringTime += Time.deltaTime;
		StartScreenGraph.SetActive(true);
		SplashScreen.SetActive(false);

		if (RecurringTime >= 5) {
			StartScreenGraph.SetActive(false);
			SplashScreen.SetActive(true);
			if(Input.anyKeyDown) {
				Application.LoadLevel("Tutorial");
			}
		}
	}
}
