/*
 * Builds in code the objects a Unity scene would hold, keeping each on an inactive object until
 * the wiring is done. It then activates them in creation order, so GameManager.Awake loads the
 * tables before the other managers and rows wake. Execute routes one command: set walks
 * GameManager fields by reflection, and NAME.METHOD calls a public method on a registered
 * component or a GameManager field. confirm clicks the buy dialog, and factor or clear edit
 * EpicSwordManager's factor lists and notify StatValidater. Screen reads the texts and totals
 * back, while parts, rows and objects hold the lookup, print and wake orders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

/// <summary>
/// Does the host's part: builds in code what the Unity scene holds, set as the Inspector would set
/// it, wakes it as Unity does, passes on clicks and edits, and prints the screen.
/// </summary>
public class Scene
{
	public GameManager gm;
	public EpicSwordManager esm;
	public SwordAbilityManager sam;

	Dictionary<string, Component> parts = new Dictionary<string, Component>();
	List<StatManager> rows = new List<StatManager>();
	List<GameObject> objects = new List<GameObject>();

	public static Scene Build()
	{
		Scene scene = new Scene();
		scene.Create();
		return scene;
	}

	void Create()
	{
		// The object is still inactive, so the fields below are filled before GameManager's Awake
		// runs.
		gm = Add<GameManager>("GameManager");
		gm.audio_eff = gm.gameObject.AddComponent<AudioSource>();
		gm.nc.txt_nc_result = new GameObject("nc_result").AddComponent<Text>();
		gm.info.info_swordsmanship_lv = new GameObject("info_swordsmanship_lv").AddComponent<Text>();
		gm.jobkind_str.item = Many<JobItem>(4);
		gm.melee_helper_mgr.helper = Many<Helper>(3);
		gm.range_helper_mgr.helper = Many<Helper>(3);
		gm.bhm.store.badge = Many<Badge>(3);
		gm.skm.skin = Many<Sprite>(8);
		// The perk starts inactive; 'set perkSuperMgr.perk.0.active true' turns it on for
		// IsPerkActive.
		gm.perkSuperMgr.perk = new Perk[] { new Perk { type = EPerkType.Global, id = 4, amount = 10 } };
		// Artifact.Refresh reads each level from PlayerPrefs under these keys, and a key never
		// saved gives level 0.
		gm.arti_slavepower.savename = "arti_slavepower";
		gm.arti_rpmult.savename = "arti_rpmult";

		// The dialog is hidden once built, so Screen prints no dialog line until Open_Buy_Message
		// shows it.
		GameObject dialog = new GameObject("buy_message");
		gm.mm.obj_buy_message = dialog;
		gm.mm.img_icon = Child(dialog, "icon").AddComponent<Image>();
		gm.mm.img_currency = Child(dialog, "currency").AddComponent<Image>();
		gm.mm.txt_name = Child(dialog, "name").AddComponent<Text>();
		gm.mm.txt_cost = Child(dialog, "cost").AddComponent<Text>();
		gm.mm.btn_confirm = Child(dialog, "confirm").AddComponent<Button>();
		dialog.SetActive(false);

		esm = Add<EpicSwordManager>("EpicSwordManager");

		Stat_Swordsmanship sword = Row<Stat_Swordsmanship>("swordsmanship", null, null);
		sword.obj_buy_max = new GameObject("buy_max");
		Stat_TapSoul tap = Row<Stat_TapSoul>("tap_soul", "Tap Soul", "Soul a tap");
		gm.st_soul_atk_mult = Row<Stat_SoulAtkMult>("soul_atk_mult", "Soul Attack", "Soul attack damage");
		Stat_DropSoul_6 drop_6 = Row<Stat_DropSoul_6>("drop_soul_6", "Drop Soul 6", "Soul dropped");
		gm.st_drop_soul_7 = Row<Stat_DropSoul_7>("drop_soul_7", "Drop Soul 7", "Soul dropped");
		gm.st_drop_soul_8 = Row<Stat_DropSoul_8>("drop_soul_8", "Drop Soul 8", "Soul dropped");
		gm.st_drop_soul_8.stat_num = 8;
		Stat_DropSoul_9 drop_9 = Row<Stat_DropSoul_9>("drop_soul_9", "Drop Soul 9", "Soul dropped", true);
		drop_9.stat_num = 9;
		StatManager drop_10 = Row<StatManager>("drop_soul_10", "Drop Soul 10", "Soul dropped");
		Row<Stat_MobSkip>("mob_skip", null, null);
		Row<Stat_RpMult>("rp_mult", null, null);

		// Drop soul 6 is open already; each later row opens when the row before reaches its unlock_lv.
		drop_6.unlock_lv = 5;
		foreach (StatManager row in new StatManager[] { gm.st_drop_soul_7, gm.st_drop_soul_8, drop_9, drop_10 })
		{
			row.unlock_lv = 5;
			row.obj_locker.SetActive(true);
		}

		// Entries 0 to 4 of stat_drop_soul stay null, which Change_Lvup_Mod skips; stat_rp has no
		// such check, so each of its entries must be a row.
		gm.ssm.stat_rp = new StatManager[] { tap, gm.st_soul_atk_mult };
		gm.ssm.stat_drop_soul = new StatManager[10];
		gm.ssm.stat_drop_soul[5] = drop_6;
		gm.ssm.stat_drop_soul[6] = gm.st_drop_soul_7;
		gm.ssm.stat_drop_soul[7] = gm.st_drop_soul_8;
		gm.ssm.stat_drop_soul[8] = drop_9;
		gm.ssm.stat_drop_soul[9] = drop_10;

		sam = Add<SwordAbilityManager>("SwordAbilityManager");
		// The counters read sam's bonuses through gm.sam, so this must be set before any of them
		// runs.
		gm.sam = sam;
		sam.img_base = Child(sam.gameObject, "base").AddComponent<Image>();
		// sa and total_sa are two separate sets of seven objects under the same parent; Screen
		// prints only total_sa.
		sam.sa = Abilities(sam.gameObject, 7);
		sam.total_sa = Abilities(sam.gameObject, 7);

		// The GameManager wakes first, the sword ability panel last.
		foreach (GameObject obj in objects)
			obj.SetActive(true);
	}

	// An inactive object with the component, woken with the others once the scene is set.
	T Add<T>(string name) where T : MonoBehaviour, new()
	{
		GameObject obj = new GameObject(name);
		obj.SetActive(false);
		objects.Add(obj);
		T part = obj.AddComponent<T>();
		// Keyed by class name, so Press can address each row by its class; adding a second
		// component of one class would replace the first entry.
		parts[typeof(T).Name] = part;
		return part;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject obj = new GameObject(name);
		// Registering with the parent lets GetChild find children in creation order; Screen relies
		// on this for the locker text.
		obj.transform.SetParent(parent.transform);
		return obj;
	}

	static T[] Many<T>(int count) where T : new()
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = new T();
		return items;
	}

	/// <summary>
	/// A stat row, children in the prefab's order: icon, head, info, the buy button with its
	/// currency and cost, and the locker with its text, hidden unless the row is locked. A row bound
	/// by position gets its texts from Setting().
	/// </summary>
	T Row<T>(string savename, string item_name, string item_info, bool by_position = false) where T : StatManager, new()
	{
		// The object, and so the row name that Screen prints, is named after the class.
		T row = Add<T>(typeof(T).Name);
		GameObject ui = row.gameObject;
		row.obj_ui = ui;
		row.menu = ui.AddComponent<Menu_Default>();
		row.savename = savename;
		row.item_name = item_name;
		row.item_info = item_info;

		Child(ui, "icon").AddComponent<Image>();
		Text head = Child(ui, "head").AddComponent<Text>();
		Text info = Child(ui, "info").AddComponent<Text>();
		GameObject buy = Child(ui, "buy");
		Child(buy, "currency").AddComponent<Image>();
		Text cost = Child(buy, "cost").AddComponent<Text>();
		GameObject locker = Child(ui, "locker");
		locker.SetActive(false);
		Text txt_locker = Child(locker, "text").AddComponent<Text>();

		if (by_position)
		{
			row.Setting();
		}
		else
		{
			row.menu.txt_head = head;
			row.menu.txt_info = info;
			row.menu.txt_cost = cost;
			row.obj_locker = locker;
			// Only a row class with a public txt_locker field gets the locker text bound; for
			// other classes the text exists but stays unbound.
			FieldInfo field = typeof(T).GetField("txt_locker");
			if (field != null)
				field.SetValue(row, txt_locker);
		}
		rows.Add(row);
		return row;
	}

	static SwordAbility[] Abilities(GameObject parent, int count)
	{
		SwordAbility[] abilities = new SwordAbility[count];
		for (int n = 0; n < count; n++)
		{
			GameObject obj = Child(parent, "ability " + n);
			SwordAbility ability = obj.AddComponent<SwordAbility>();
			ability.img_icon = Child(obj, "icon").AddComponent<Image>();
			ability.txt_lv = Child(obj, "lv").AddComponent<Text>();
			ability.txt_name = Child(obj, "name").AddComponent<Text>();
			ability.txt_info = new Text[] { Child(obj, "info").AddComponent<Text>() };
			ability.obj_locker = Child(obj, "locker");
			abilities[n] = ability;
		}
		return abilities;
	}

	/// <summary>
	/// set PATH VALUE | NAME.METHOD [number...] | confirm | factor ORIGIN STAT CALC VALUE
	/// [CALC VALUE...] [id=ID] | clear ORIGIN
	/// </summary>
	public void Execute(string line)
	{
		// A blank line would fail at words[0], but Main drops those; any other missing word throws
		// and is printed as an error.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "set":
				Set(words[1], words[2]);
				break;
			case "confirm":
				// Runs whatever listener the last Open_Buy_Message set, whether or not the dialog
				// is shown; before any call, nothing happens.
				gm.mm.btn_confirm.onClick.Invoke();
				break;
			case "factor":
				Factor(words);
				break;
			case "clear":
				OriginSystemType origin = Enum.Parse<OriginSystemType>(words[1]);
				Factors(origin).Clear();
				StatValidater.Instance.OnChangeOrigin(origin);
				break;
			default:
				Press(words);
				break;
		}
	}

	// Walks the GameManager's fields and array indices, as the Inspector edits a value.
	void Set(string path, string value)
	{
		// For 'set perkSuperMgr.perk.0.active true' the loop goes gm → perkSuperMgr → its perk
		// array → element 0, and the last step sets active on that Perk to true; a numeric step
		// indexes an array, and any other step names a public field.
		string[] steps = path.Split('.');
		object target = gm;
		for (int i = 0; i < steps.Length - 1; i++)
		{
			target = target is Array items ? items.GetValue(int.Parse(steps[i]))
				: Field(target, steps[i]).GetValue(target);
		}
		string last = steps[steps.Length - 1];
		if (target is Array array)
			array.SetValue(Convert(value, array.GetType().GetElementType()), int.Parse(last));
		else
		{
			FieldInfo field = Field(target, last);
			field.SetValue(target, Convert(value, field.FieldType));
		}
	}

	static FieldInfo Field(object target, string name)
	{
		FieldInfo field = target.GetType().GetField(name);
		if (field == null)
			throw new ArgumentException("no field " + name + " in " + target.GetType().Name);
		return field;
	}

	static object Convert(string value, Type type)
	{
		// BigInteger is handled first because ChangeType only reaches the base convertible types.
		// Enums parse by member name, such as x10 for lvup_mod, and numbers use the invariant
		// culture, so 1.5 always takes a dot.
		if (type == typeof(BigInteger))
			return new BigInteger(value);
		if (type.IsEnum)
			return Enum.Parse(type, value);
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	// A button: NAME is a scene component's class or a GameManager field.
	void Press(string[] words)
	{
		string[] name = words[0].Split('.');
		if (name.Length != 2)
			throw new ArgumentException("unknown command " + words[0]);
		// A registered class name is tried before a GameManager field, so 'ssm.Change_Lvup_Mod 1'
		// goes to gm.ssm and '1' becomes mode x10.
		object target = parts.TryGetValue(name[0], out Component part) ? part : Field(gm, name[0]).GetValue(gm);
		// Only public methods are found, matched by name and by the count of numbers given; among
		// overloads of the same count, the first one GetMethods returns is used.
		MethodInfo method = Array.Find(target.GetType().GetMethods(),
			m => m.Name == name[1] && m.GetParameters().Length == words.Length - 1);
		if (method == null)
			throw new ArgumentException("no method " + words[0] + " with " + (words.Length - 1) + " numbers");
		ParameterInfo[] parameters = method.GetParameters();
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++)
			args[i] = Convert(words[i + 1], parameters[i].ParameterType);
		// DoNotWrapExceptions lets the method's own exception and message reach Main's catch
		// rather than a TargetInvocationException.
		method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	// Hands the EpicSwordManager a factor: its calculation is the first CALC, its value the fold of
	// the VALUEs.
	void Factor(string[] words)
	{
		OriginSystemType origin = Enum.Parse<OriginSystemType>(words[1]);
		StatType stat = Enum.Parse<StatType>(words[2]);
		string id = "";
		List<NumericOperation> numerics = new List<NumericOperation>();
		// 'factor EpicSword_Passive Field_Atk AddCalculation 50 id=p1' gives origin Passive, stat
		// Field_Atk, one operation adding 50, and id p1; the id may stand anywhere after the stat.
		for (int i = 3; i < words.Length; i++)
		{
			if (words[i].StartsWith("id="))
				id = words[i].Substring(3);
			else
				numerics.Add(new NumericOperation().Set(words[++i], Enum.Parse<CalculationType>(words[i - 1])));
		}
		// A factor with the same origin, stat and id replaces the one held.
		Factors(origin).RemoveAll(factor => factor.GetStatType() == stat && factor.GetUniqueId() == id);
		// With no CALC VALUE pair, numerics[0] throws here, after the removal above has already
		// happened.
		Factors(origin).Add(new StatFactor(id, stat, origin, numerics[0].GetCalType(), numerics.ToArray()));
		// An empty id uses the origin-only overload; otherwise the id is passed along too.
		if (id.Length == 0)
			StatValidater.Instance.OnChangeOrigin(origin);
		else
			StatValidater.Instance.OnChangeOrigin(origin, id);
	}

	List<StatFactor> Factors(OriginSystemType origin)
	{
		switch (origin)
		{
			case OriginSystemType.EpicSword_EquipSword:
				return esm.equip_factors;
			case OriginSystemType.EpicSword_Passive:
				return esm.passive_factors;
			case OriginSystemType.EpicSword_EquipSwordPerk:
				return esm.perk_factors;
			default:
				return esm.perkHandler.effectTigger.buffHandler.buff_factors;
		}
	}

	public string Screen()
	{
		StringBuilder screen = new StringBuilder();
		foreach (StatManager row in rows)
		{
			// The locker's first child is its text, as Row creates it; this needs obj_locker to be
			// set, either by Row or by Setting().
			Text locker = row.obj_locker.transform.GetChild(0).GetComponent<Text>();
			screen.AppendLine(string.Format("{0}: {1} | {2} | {3} | locker {4}: {5}", row.name,
				Flat(row.menu.txt_head.text), Flat(row.menu.txt_info.text), Flat(row.menu.txt_cost.text),
				row.obj_locker.activeSelf ? "shown" : "hidden", Flat(locker.text)));
		}
		MessageManager mm = gm.mm;
		if (mm.obj_buy_message.activeSelf)
		{
			screen.AppendLine(string.Format("buy dialog: {0} for {1} {2} [{3}]", mm.txt_name.text,
				mm.txt_cost.text, mm.img_currency.sprite.name, mm.img_icon.sprite.name));
		}
		// Every GameObject is created with a RectTransform, and that is what GetComponent finds
		// here.
		Vector2 size = sam.img_base.GetComponent<RectTransform>().sizeDelta;
		screen.AppendLine(string.Format("sword ability panel {0}x{1}", size.x, size.y));
		foreach (SwordAbility ability in sam.total_sa)
		{
			screen.AppendLine(string.Format("  {0} {1}: {2} [{3}]", ability.txt_lv.text, ability.txt_name.text,
				ability.txt_info[0].text, ability.img_icon.sprite.name));
		}
		screen.AppendLine("info panel: highest swordsmanship Lv " + gm.info.info_swordsmanship_lv.text);
		screen.AppendLine(string.Format("soul {0}  rp {1}  ruby {2}", gm.soul, gm.rm.rp, gm.ruby));
		screen.AppendLine(string.Format("attack {0}  rp multiplier {1}%  tap soul {2}  soul attack {3}  monster skip {4}%",
			gm.attack, gm.rp_mult, gm.tap_soul, gm.soul_atk, gm.mob_skip_chance));
		return screen.ToString();
	}

	static string Flat(string text)
	{
		// Null text prints as empty and line breaks print as spaces, which keeps each entry on one
		// line.
		return text == null ? "" : text.Replace("\n", " ");
	}
}
