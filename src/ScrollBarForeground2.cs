/*
 * Each frame, links this sprite's fill and the thumb's height inversely to the scroll bar value.
 */
using UnityEngine;

public class ScrollBarForeground2 : MonoBehaviour {

	[SerializeField]
	UIScrollBar scrollBar;

	[SerializeField]
	Transform thumb;

	UISprite curSprite;

	Vector2 botThumbPos = new Vector2(6.568817f, -166f);
	Vector2 topThumbPos = new Vector2(6.568817f, 167.7f);


	
	void Start () {
		curSprite = gameObject.GetComponent<UISprite>();
	}

	void Update () {
		curSprite.fillAmount = 1 - scrollBar.value;
		// A value of 0 puts the thumb at y 167, and a value of 1 puts it at -166.7.
		thumb.transform.localPosition = new Vector2(topThumbPos.x, 167f - 333.7f*scrollBar.value);
	}
}
