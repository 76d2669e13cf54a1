/*
 * Keeps a fixed row of item boxes set in the Inspector. InitItem must run first: it finds each
 * box's UseItem sprite and ItemSelect highlight, records "none" as the box state and disables the
 * sprite, highlight and collider. ItemEnable fills the first box whose sprite is disabled, and
 * ItemDisable empties the first box holding the name. ChangeItemState keeps at most one box
 * highlighted and builds item_state from that box's item name plus "_use" or "_up".
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
	public ItemSetting item_setting;

	/// <summary>
	/// Filled by InitItem; index i lines up with item_box, item_select and box_state.
	/// </summary>
	public List<UISprite> item_sprite {get;set;}	// アイテム素材(スプライト)
	private List<GameObject> item_select {get;set;}	// アイテム選択時に使用
	public List<GameObject> item_box = new List<GameObject>();	// 各boxのGameObject(Inspectorで入力)
	public string item_state;	// 選択したアイテム状態名
	public List<string> box_state {get;set;}		// 各boxの状態が保存されている
	/// <summary>
	/// Index of the selected box, or -1 when none is selected.
	/// </summary>
	private int pre_item_state = -1;	// アイテム選択時に使用

	// アイテムを初期化
	public void InitItem()
	{
		// それぞれ各boxの参照を取得、状態を初期化
		item_sprite = new List<UISprite>();
		item_select = new List<GameObject>();
		box_state = new List<string>();
		for (int i = 0; i < item_box.Count; i++)
		{
			// Find returns null when the child is missing, so every box needs children named
			// UseItem and ItemSelect.
			var item = item_box[i].transform.Find("UseItem").GetComponent<UISprite>();
			var select = item_box[i].transform.Find("ItemSelect").gameObject;
			item_sprite.Add(item);
			item_select.Add(select);
			box_state.Add("none");

			item_sprite[i].enabled = false;
			item_select[i].SetActive(false);
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

	// アイテムセット
	public void ItemEnable(string item_name, bool use = true)
	{
		// A box counts as free when its sprite is disabled. If no box is free, only a log is
		// written and the item is not stored. With use true, the new item is also selected.
		for (int i = 0; i < item_sprite.Count; i++)
		{
			if (item_sprite[i].enabled == false)
			{
				box_state[i] = item_name;
				item_sprite[i].spriteName = item_name;
				item_sprite[i].enabled = true;
				item_box[i].GetComponent<Collider2D>().enabled = true;
				if(use) ChangeItemState(i, "use");
				return;
			}
		}
		Debug.Log("その番号のアイテムはデータに存在しません");
	}

	// アイテム消去
	public void ItemDisable(string item_name)
	{
		// Only the first box with a matching name is emptied.
		for (int i = 0; i < box_state.Count; i++)
		{
			if (box_state[i] == item_name)
			{
				ChangeItemState(i, "none");
				box_state[i] = "none";
				item_sprite[i].enabled = false;
				item_box[i].GetComponent<Collider2D>().enabled = false;
				return;
			}
		}
		Debug.Log("その番号のアイテムはボックスに存在しません");
	}
	#region アイテム選択

	/// <summary>
	/// "none" clears the selection, and "use" or "up" selects the box in that mode. Any other state
	/// cycles on each tap: a different box is selected as "_use", the same box goes from "_use" to
	/// "_up", and "_up" clears it. For a box holding "lamp": tap one gives "lamp_use", tap two
	/// "lamp_up", tap three "" with pre_item_state -1.
	/// </summary>
	public void ChangeItemState(int box_num, string state = "")
	{
		Debug.Log(box_state[box_num]);

		// All highlights are cleared first, so at most one box is highlighted after any call.
		for (int i = 0; i < item_select.Count; i++)
		{
			item_select[i].SetActive(false);
		}
		if (state == "none")
		{
			item_state = "";
			pre_item_state = -1;
		}
		else if (state == "use")
		{
			item_state = box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (state == "up")
		{
			item_state = box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (pre_item_state != box_num)
		{
			item_state = box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
		else if (pre_item_state == box_num && item_state == box_state[box_num] + "_up")
		{
			item_state = "";
			pre_item_state = -1;
		}
		else if (pre_item_state == box_num)
		{
			item_state = box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_item_state = box_num;
		}
	}

	#endregion

	// アイテムボックス全消去
	public void ItemAllReset()
	{
		// Empties every box and the selection; the box objects stay in place and can be filled
		// again with ItemEnable.
		item_state = "";
		pre_item_state = -1;
		for (int i = 0; i < item_select.Count; i++)
		{
			item_select[i].SetActive(false);
		}
		for (int i = 0; i < box_state.Count; i++)
		{
			box_state[i] = "none";
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}
}
