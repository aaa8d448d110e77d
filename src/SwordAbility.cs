using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel row; item_name and item_info receive localized text.
/// </summary>
public class SwordAbility : MonoBehaviour
{
    public Image img_icon;
    public Text txt_lv;
    public Text txt_name;
    public Text[] txt_info;
    public GameObject obj_locker;

    public string item_name;
    public string item_info;
}
