/*
 * One shop option identified by index. A click sends that index to ParObj's OnSelItem, and
 * F_SetCheckIndex shows the check mark only on the item whose index matches the selection.
 */
using UnityEngine;

public class ShopItem_pre : ViewBase
{
    public int index = 1;
    public UISprite CheckImg;
    public GameObject ParObj;
    
	// Use this for initialization
	void Start () {
        safeUseDB();
	}
	
    void ShowItem()
    {
        
    }

    void OnClickBuy()
    {
        ParObj.SendMessage("OnSelItem", index);

    }

    public void F_SetCheckIndex(int SelIndex)
    {
        if (index == SelIndex)
        {
            CheckImg.enabled = true;
        }
        else
        {
            CheckImg.enabled = false;
        }
    }
}
