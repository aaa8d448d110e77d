/*
 * Builds the sword-ability summary panel. From the ego sword level it works out how many ability
 * entries are unlocked, sums each of seven ability columns into per-stat fields and display
 * totals, and writes level, name, icon and bonus text into seven total_sa rows. Start caches
 * GameManager, stacks the sa rows and runs Refresh once before setting active_counter. Only later
 * Refresh calls therefore trigger the game manager's attack-power and tap-soul recounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordAbilityManager : MonoBehaviour
{
    public int ability_lv;
    public Image img_base;
    public SwordAbility[] sa;
    public SwordAbility[] total_sa;
    public int atk_boost;
    public int atk_bonus;
    public int crit_mult;
    public int tap_soul;
    public int drop_soul;
    public int soul_atk;
    public int dash_atk;
    public int total_atk_boost;
    public int total_atk_bonus;
    public int total_crit_mult;
    public int total_tap_soul;
    public int total_drop_soul;
    public int total_soul_atk;
    public int total_dash_atk;
    /// <summary>
    /// Count of unlocked entries with a positive value in each column. It is sized from total_sa,
    /// which needs at least seven rows because columns 0 to 6 and total_sa[0..6] are all used.
    /// </summary>
    int[] stat_lv;
    bool active_counter;
    GameManager gm;
    void Start()
    {
        gm = GameManager.instance;

        stat_lv = new int[total_sa.Length];

        for (int n = 0; n < sa.Length; n++) {
            // Rows stack downward 50 units apart, so row 2 sits at y = -100.
            sa[n].transform.localPosition = new Vector3(0, -(50 * n), 0);
        }

        Refresh();

        active_counter = true;
    }

    public void Refresh()
    {
        // Integer division gives one ability per five sword levels, so level 23 unlocks 4.
        ability_lv = gm.swm.ego_sword_lv / 5;

        // Every sum and level count is zeroed first so that repeated Refresh calls do not
        // accumulate.
        atk_boost = 0;
        atk_bonus = 0;
        crit_mult = 0;
        tap_soul = 0;
        drop_soul = 0;
        soul_atk = 0;
        dash_atk = 0;

        total_atk_boost = 0;
        total_atk_bonus = 0;
        total_crit_mult = 0;
        total_tap_soul = 0;
        total_drop_soul = 0;
        total_soul_atk = 0;
        total_dash_atk = 0;

        for (int n = 0; n < stat_lv.Length; n++) {
            stat_lv[n] = 0;
        }

        RectTransform rt = img_base.GetComponent<RectTransform>();
        // Panel height grows by 50 per ability plus one extra row, so 4 abilities give 250.
        rt.sizeDelta = new Vector2(200, (50 * (ability_lv + 1)));
        rt.localPosition = new Vector3(0, 9000, 0);

        for (int n = 0; n < ability_lv; n++) {
            // Entries beyond gm.skm.skin.Length are skipped even when the level unlocks them.
            if (n < gm.skm.skin.Length) {
                int level = 0;
                for (int m = 0; m < 7; m++) {
                    int abi = gm.ep.data_sword_ability[n].ability[m];

                    if (abi > 0) {
                        switch(m)
                        {
                            case 0:
                                // The non-total fields get abi / 10 with truncation while the
                                // totals keep the raw value: abi 25 adds 2 to atk_boost and 25 to
                                // total_atk_boost. Columns 1 and 6 are added undivided to both.
                                atk_boost += abi / 10;
                                total_atk_boost += abi;
                                break;
                            case 1:
                                atk_bonus += abi;
                                total_atk_bonus += abi;
                                break;
                            case 2:
                                crit_mult += abi / 10;
                                total_crit_mult += abi;
                                break;
                            case 3:
                                tap_soul += abi / 10;
                                total_tap_soul += abi;
                                break;
                            case 4:
                                drop_soul += abi / 10;
                                total_drop_soul += abi;
                                break;
                            case 5:
                                soul_atk += abi / 10;
                                total_soul_atk += abi;
                                break;
                            case 6:
                                dash_atk += abi;
                                total_dash_atk += abi;
                                break;
                        }
                        stat_lv[m] = stat_lv[m] + 1;
                        level++;
                    }

                    if (level >= 2) {
                        level = 0;
                    }
                }
            }
        }

        for (int n = 0; n < total_sa.Length; n++) {
            total_sa[n].txt_lv.text = "Lv " + stat_lv[n];

            // Fills item_name and item_info from slot n's localized entry; the info lines
            // below rely on item_info being set here.
            gm.Language_Changer(gm.ep.ld_sword_ability_name, n, out total_sa[n].item_name);
            total_sa[n].txt_name.text = total_sa[n].item_name;

            gm.Language_Changer(gm.ep.ld_sword_ability_info, n, out total_sa[n].item_info);
        }

        total_sa[0].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_atk_mult");
        // N0 shows the total with group separators and no decimals in the current culture's
        // format.
        total_sa[0].txt_info[0].text = string.Format(total_sa[0].item_info + " +{0:N0}%", total_atk_boost);

        total_sa[1].img_icon.sprite = Resources.Load<Sprite>("Icon/player_stat_swordsmanship");
        // Slot 1's text is produced by gm.nc.Changer from the prefix and the total, not by plain
        // concatenation.
        gm.nc.Changer(total_sa[1].item_info + " +", total_atk_bonus, total_sa[1].txt_info[0]);

        total_sa[2].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_crit_mult");
        total_sa[2].txt_info[0].text = total_sa[2].item_info + " +" + total_crit_mult + "%";
        
        total_sa[3].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_tap_soul");
        total_sa[3].txt_info[0].text = total_sa[3].item_info + " +" + total_tap_soul + "%";

        total_sa[4].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_stat_drop_soul");
        total_sa[4].txt_info[0].text = total_sa[4].item_info + " +" + total_drop_soul + "%";

        total_sa[5].img_icon.sprite = Resources.Load<Sprite>("Icon/sword_ability_soulatk_mult");
        total_sa[5].txt_info[0].text = total_sa[5].item_info + " +" + total_soul_atk + "%";

        total_sa[6].img_icon.sprite = Resources.Load<Sprite>("Icon/player_stat_atk_speed");
        total_sa[6].txt_info[0].text = total_sa[6].item_info + " +" + total_dash_atk + "%";

        // False only during the Refresh called from Start.
        if (active_counter) {
            gm.Count_Attack_Power();
            gm.Count_Tap_Soul();
        }
    }
}
