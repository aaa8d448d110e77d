/*
 * Fills and shows the buy dialog, loading the icon and currency sprites by name from Icon/. The
 * confirm button's listeners are cleared before action is added, so only the latest action runs on
 * a click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public enum buy_message_type
{
	upgrade
}

// The buy dialog.
[Serializable]
public class MessageManager
{
	public GameObject obj_buy_message;
	public Image img_icon;
	public Image img_currency;
	public Text txt_name;
	public Text txt_cost;
	public Button btn_confirm;

	// Shows the dialog; its confirm button runs action.
	public void Open_Buy_Message(buy_message_type type, string icon, string name, string currency, int cost, UnityAction action)
	{
		img_icon.sprite = Resources.Load<Sprite>("Icon/" + icon);
		img_currency.sprite = Resources.Load<Sprite>("Icon/" + currency);
		txt_name.text = name;
		txt_cost.text = string.Format("{0:N0}", cost);
		btn_confirm.onClick.RemoveAllListeners();
		btn_confirm.onClick.AddListener(action);
		obj_buy_message.SetActive(true);
	}
}
