/*
 * Scales the bottom button panel and four background sprites on Awake by how far the screen's
 * width-to-height ratio differs from 1.498328.
 */
using UnityEngine;

public class BotPanelWidthCorrector : MonoBehaviour {

    [SerializeField]
    private Transform butonsPanel_T;

    [SerializeField]
    private Transform bgSprite_T;

    [SerializeField]
    private Transform leftBgSprite_T;

    [SerializeField]
    private Transform rightBgSprite_T;

    [SerializeField]
    private Transform bg_0_Sprite_T;

    void Awake()
    {
        float phoneScreenWidth = Screen.width;
        float phoneScreenHeight = Screen.height;

        float widthScale = phoneScreenWidth / phoneScreenHeight;

        widthScale = widthScale / 1.498328f;


        // Only the panel's own scale is used as the base. For example, a 1920x1080 screen gives
        // 1.7778 / 1.498328 ≈ 1.187 times that scale, and the result is applied to all five
        // transforms.
        Vector2 scaleVec = new Vector3(butonsPanel_T.localScale.x * widthScale, butonsPanel_T.localScale.y * widthScale);


        butonsPanel_T.localScale = scaleVec;

        bgSprite_T.localScale = scaleVec;

        leftBgSprite_T.localScale = scaleVec;

        rightBgSprite_T.localScale = scaleVec;

        bg_0_Sprite_T.localScale = scaleVec;
    }
}
