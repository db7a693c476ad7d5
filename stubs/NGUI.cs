// Stand-in for the NGUI 2.x UI kit: the widgets and tweens as the game calls them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public string text = "";
}
