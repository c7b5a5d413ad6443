/*
 * Plays a three-part story cutscene on a fixed timeline and then returns to the main menu. Start
 * hides the menu cameras, hooks up the skip button and runs one long coroutine. At set times it
 * starts that story's switchScenes coroutine, which fades and moves the camera and asset pair
 * forward by one index. Between parts it fades in and swaps the object roots. CloseStory, reached
 * at the end or through skip, restores the menu cameras and deactivates the story objects.
 */
using UnityEngine;
using System.Collections;

public class storyFull : MonoBehaviour {

	
	[SerializeField]
	private GameObject balsckScreenNGUI;

	[SerializeField]
	private UIButton skipBtn;


	private GameObject mainMenuCamera;
	private GameObject lionRenderTextureCamera;

	[SerializeField]
	private GameObject objectsRoot_Story_1, objectsRoot_Story_2, objectsRoot_Story_3;




	// Story 1
	public GameObject[] cameras_story1;
	public GameObject[] usedAssets_story1;
	public GameObject lights;
	private int flag_story1 = 0;

	public GameObject tire, flatTire;

	public GameObject crashCar;




	//Story 2
	public GameObject[] cameras_story2;
	public GameObject[] usedAssets_story2;

	private int flag_story2 = 0;


	public GameObject elipse1;
	public GameObject elipse2;
	public GameObject elipse3;




	// Story 3
	public GameObject[] cameras_story3;
	public GameObject[] usedAssets_story3;
	public GameObject lights3;
	private int flag_story3 = 0;







	IEnumerator Start () {
		// Prevents screen sleep during the long cutscene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Cached because GameObject.Find cannot find them once deactivated, and CloseStory needs
		// them again.
		mainMenuCamera = GameObject.Find("MainMenuCamera");
		NGUITools.SetActive(mainMenuCamera, false);
		lionRenderTextureCamera = GameObject.Find("LionRenderTextureCamera");
		NGUITools.SetActive(lionRenderTextureCamera, false);

		// Skip runs CloseStory at once, whatever point the timeline has reached.
		EventDelegate.Add(skipBtn.onClick, SkipBtn);

		fadeInEffect();



		yield return new WaitForSeconds(4.5f);

		// Story 1______________________________
		
		// jeep lights
		lights.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		lights.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		lights.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		lights.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		lights.SetActive(true);
		
		// Story 1 switches five times in all (four here and one after the crash), so
		// cameras_story1 and usedAssets_story1 need at least six entries; stories 2 and 3 likewise
		// switch five times.
		yield return new WaitForSeconds(4.2f);	// wait time to first cam switch
		
		// switch scenes
		StartCoroutine("switchScenes_story1");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story1");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story1");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story1");
		
		yield return new WaitForSeconds(4f);
		// The crash plays 4 seconds after the fourth switch, and the fifth switch comes 6 seconds
		// later.
		crashCar.GetComponent<Animation>().Play();
		tire.SetActive(false);
		flatTire.SetActive(true);
		
		yield return new WaitForSeconds(6f);
		StartCoroutine("switchScenes_story1");

		yield return new WaitForSeconds(10f);
		
		// Story 2______________________________
		fadeInEffect();
		
		objectsRoot_Story_1.SetActive(false);
		objectsRoot_Story_2.SetActive(true);
		
		yield return new WaitForSeconds(10f);	//***10": wait time to first cam swtch
		StartCoroutine("switchScenes_story2");
		
		yield return new WaitForSeconds(1f);
		
		// The three ellipses appear half a second apart, starting one second after the first story
		// 2 switch.
		elipse1.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		elipse2.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		elipse3.SetActive(true);


		yield return new WaitForSeconds(8f);
		StartCoroutine("switchScenes_story2");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story2");
		
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story2");
		
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story2");

		yield return new WaitForSeconds(10f);
		
		// Story 3______________________________
		
		fadeInEffect();
		
		
		objectsRoot_Story_2.SetActive(false);
		objectsRoot_Story_3.SetActive(true);
		
		
		// The story 3 lights first turn on 5.2 seconds after the root swap, because a 0.2-second
		// wait comes before the first toggle.
		yield return new WaitForSeconds(5f);
		
		
		
		// police lights
		yield return new WaitForSeconds(0.2f);
		lights3.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		lights3.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		lights3.SetActive(true);
		
		yield return new WaitForSeconds(0.2f);
		lights3.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		lights3.SetActive(true);
		
		yield return new WaitForSeconds(6f); // wait time to first cam switch
		
		StartCoroutine("switchScenes_story3");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story3");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story3");
		yield return new WaitForSeconds(10f);
		
		StartCoroutine("switchScenes_story3");
		yield return new WaitForSeconds(10f);
		StartCoroutine("switchScenes_story3");

		yield return new WaitForSeconds(11.5f);

		// The black screen covers the view 11.5 seconds after the last switch, and CloseStory
		// follows 2.5 seconds later.
		NGUITools.SetActive(balsckScreenNGUI, true);

		yield return new WaitForSeconds(2.5f);

		CloseStory();
		
	}

	public void fadeInEffect(){
		Fader.Instance.FadeIn(gameObject, 1f);
	}
	/// <summary>
	/// Runs before each camera switch, with a 0.5 duration, shorter than the 1 that fadeInEffect
	/// uses.
	/// </summary>
	public void fadeOutEffect(){
		Fader.Instance.FadeIn(gameObject, 0.5f);
	}




	public void fadeInOutEffect(){
		Fader.Instance.FadeOut(gameObject, 0.2f).FadeIn(gameObject, 0.5f);
	}



	/// <summary>
	/// Waits 0.01 seconds after starting the fade, then hides the current camera and assets and
	/// shows the next index; flag_story1 holds that index, so each call moves one step forward.
	/// </summary>
	IEnumerator switchScenes_story1(){
		
		fadeOutEffect();
		yield return new WaitForSeconds(0.01f);
		cameras_story1[flag_story1].SetActive(false);
		usedAssets_story1[flag_story1].SetActive(false);
		flag_story1++;
		cameras_story1[flag_story1].SetActive(true);
		usedAssets_story1[flag_story1].SetActive(true);
		
	}

	/// <summary>
	/// Same step as switchScenes_story1, using story 2's arrays and flag_story2.
	/// </summary>
	IEnumerator switchScenes_story2(){
		fadeOutEffect();
		yield return new WaitForSeconds(0.01f);
		cameras_story2[flag_story2].SetActive(false);
		usedAssets_story2[flag_story2].SetActive(false);
		flag_story2++;
		cameras_story2[flag_story2].SetActive(true);
		usedAssets_story2[flag_story2].SetActive(true);
		
	}

	/// <summary>
	/// Same step as switchScenes_story1, using story 3's arrays and flag_story3.
	/// </summary>
	IEnumerator switchScenes_story3(){
		fadeOutEffect();
		yield return new WaitForSeconds(0.01f);
		cameras_story3[flag_story3].SetActive(false);
		usedAssets_story3[flag_story3].SetActive(false);
		flag_story3++;
		cameras_story3[flag_story3].SetActive(true);
		usedAssets_story3[flag_story3].SetActive(true);
		
	}


	public void SkipBtn(){
		CloseStory();
	}



	public void CloseStory(){
		// StoryCamera and UIStoryRoot are looked up by name here, so they must still be active
		// when this runs.
		NGUITools.SetActive(GameObject.Find("StoryCamera"),false);


			NGUITools.SetActive(lionRenderTextureCamera, true);

		NGUITools.SetActive(mainMenuCamera, true);
		
		objectsRoot_Story_1.SetActive(false);
		objectsRoot_Story_2.SetActive(false);
		objectsRoot_Story_3.SetActive(false);
		
		GameObject.Find("UIStoryRoot").SetActive(false);
		// Deactivating this object also stops the Start coroutine and any pending switch
		// coroutines.
		this.gameObject.SetActive(false);
			
	}
}
