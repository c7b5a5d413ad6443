using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class ClickableLink : MonoBehaviour
{
    private void OnClick()
    {
        UILabel label = GetComponent<UILabel>();
        int index = label.GetCharacterIndex(UICamera.lastHit.point);

        if (index != -1)
        {
            string txt = label.text;

            // The search runs back from the hit character over at most index characters, so it
            // stops at position 1. If no space is found, -1 + 1 gives start 0.
            int start = txt.LastIndexOf(' ', index, index) + 1;
            int end = txt.IndexOf(' ', index);

            // The word runs to the end of the text when no space follows it.
            if (end == -1)
            {
                end = txt.Length;
            }

            // Tapping on a space leaves no word (it would end before it starts), so nothing opens.
            if (start >= end)
            {
                return;
            }
            string url = txt.Substring(start, end - start);

            if (url.StartsWith("http://"))
            {
                Application.OpenURL(url);
            }
        }
    }
}
