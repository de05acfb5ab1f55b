/*
 * Shows the daily-gift popup and applies the chosen gift. GetGift asks GiftList for today's gift
 * index; a negative index means no gift and nothing happens. The same index picks the sprite, the
 * amount and how many day markers are highlighted. GetGiftButton then applies that gift and
 * refreshes the shop and hangar panels.
 */
using UnityEngine;
using Dordevel;

public class GiftManager : MonoBehaviour
{
    public Sprite[] giftSprites;
    public GameObject giftWindow;

    UnityEngine.UI.Text giftTextNum;
    UnityEngine.UI.Image giftImg;

    int giftId;
    public Sprite greenStart;
    public Sprite greenEnd;
    public Sprite grayStart;
    public Sprite grayEnd;
    public UnityEngine.UI.Text[] days;
    public UnityEngine.UI.Image[] arrows;
    public HungarInventoryPanel HungarInventoryPanel;

    void Start()
    {
        // Finds the image and amount text by child name inside giftWindow. Both must exist, or
        // Start throws.
        giftImg = SFun.getChildGameObject(giftWindow, "gift_popup_frame_inner_img").GetComponent<UnityEngine.UI.Image>();
        giftTextNum = SFun.getChildGameObject(giftWindow, "gift_popup_frame_inner_text").GetComponent<UnityEngine.UI.Text>();
    }

    public void GetGift()
    {
        giftId = GiftList.GetGift();
        if (giftId >= 0)
        {
            giftWindow.SetActive(true);
            giftImg.sprite = giftSprites[giftId];
            giftTextNum.text = GiftList.GetAdd(giftId) + " ";
            SoundManager.Play("victory");

            // First resets every day to the gray arrow style. The last arrow uses the end sprite.
            for (int i = 0; i < days.Length; i++)
            {
                days[i].text = Localizator.s("gifts_day") + " " + (i + 1);
                if (i == arrows.Length - 1)
                    arrows[i].sprite = grayEnd;
                else
                    arrows[i].sprite = grayStart;
            }
            // Then turns days 1 to giftId + 1 green with black text. For example, giftId 2
            // highlights the first three days.
            for (int i = 0; i < giftId + 1; i++)
            {
                days[i].text = Localizator.s("gifts_day") + " " + (i + 1);
                days[i].color = Color.black;
                if (i == arrows.Length - 1)
                    arrows[i].sprite = greenEnd;
                else
                    arrows[i].sprite = greenStart;
            }
        }
    }

    public void CloseGiftWindow()
    {
        giftWindow.SetActive(false);
    }

    public void GetGiftButton()
    {
        // Uses the giftId saved by the last GetGift, so that call must come first.
        GiftList.items[giftId].SetGift();
        CloseGiftWindow();
        ShopWindow.instance.buyer.SetValues(false);
        HungarInventoryPanel.Refresh();
    }
}
