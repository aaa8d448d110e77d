using UnityEngine;
using UnityEngine.UI;

// The texts of one stat row.
public class Menu_Default : MonoBehaviour
{
	public Text txt_head;
	public Text txt_info;
	public Text txt_cost;
}
