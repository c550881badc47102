/*
 * Sets up a bot in Awake from the saved "winCoef" value. It picks an AI difficulty on BOT, a skin
 * through Controll.SetSkin, and a weapon prefab from the scene object _WeaponCollector, which it
 * spawns at the bot's position unless noweapon is set. The tiers are separate if blocks, but
 * winCoef changes only inside the top tier and stays in that tier, so at most one block runs; a
 * negative value matches none and leaves the bot untouched. Only the top tier (10 and up) also
 * raises the spawned weapon's stats and, above 10, the parent object's Stats.
 */
using UnityEngine;

public class SetBotParams : MonoBehaviour {
    /// <summary>
    /// Read once from PlayerPrefs; a missing key yields 0, which is the weakest tier.
    /// </summary>
    private int winCoef;
    public bool mode5;
    public bool noweapon;
    void Awake() {
        winCoef = PlayerPrefs.GetInt("winCoef");
        if (!noweapon) {
            // With mode5 on and an armed bot, values 10 to 13 are rerolled to 8..13 (the int upper
            // bound of Random.Range is exclusive), so some of these bots drop to tier 8 or 9 and
            // get no stat boosts.
            if (mode5 && winCoef < 14 && winCoef > 9)
                winCoef = Random.Range(8, 14);
        }
        GameObject weapon;
        if (winCoef == 0) {
            GetComponent<BOT>().Difficult = 8;
            // The weakest tier always gets the prefab at index 1 and skin 0.
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[1];
            GetComponent<Controll>().SetSkin(0);
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 1) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1, 4)];
            GetComponent<Controll>().SetSkin(0);
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 2) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1, 4)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 2));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 3) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1, 4)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 3));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 4) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 3));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 5) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 4));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 6) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 5));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 7) {
            GetComponent<BOT>().Difficult = 9;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 19)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 5));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 8) {
            GetComponent<BOT>().Difficult = 10;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5, 19)];
            GetComponent<Controll>().SetSkin(Random.Range(2, 7));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 9) {
            GetComponent<BOT>().Difficult = Random.Range(8, 11);
            // Range(5, 22) can return index 21, so Weapons needs at least 22 entries for this
            // tier.
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5, 22)];
            // The skin upper bound is the length of SkinCollector.head, so this tier and the next
            // can pick any skin from index 3 (or 4) onward.
            GetComponent<Controll>().SetSkin(Random.Range(3, GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef >= 10) {
            GetComponent<BOT>().Difficult = Random.Range(9, 11);
            // The cap bounds both the lowest weapon index below and every winCoef-based bonus; a
            // saved 20 is treated as 15, so the weapon index is drawn from 15 to Weapons.Length -
            // 1.
            if (winCoef > 15)
                winCoef = 15;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(winCoef, GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons.Length)];
            GetComponent<Controll>().SetSkin(Random.Range(4, GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
            if (!noweapon) {
                GameObject newWeapon = Instantiate(weapon, transform.position, weapon.transform.rotation);
                // The float overload is used because the upper bound is a float: at winCoef 12
                // damage gains between 4 and 18, and at the cap of 15 between 7 and 22.5.
                newWeapon.GetComponent<WeaponMain>().damage += Random.Range(winCoef - 8, winCoef * 1.5f);
                // Integer bonuses exclude their upper bound: at winCoef 12 disarm chance gains
                // 2..14, crit chance 2..15 and life steal 1..15.
                newWeapon.GetComponent<WeaponMain>().chanceDisarm += Random.Range(2, winCoef + 3);
                newWeapon.GetComponent<WeaponMain>().chanceCrit += Random.Range(2, winCoef + 4);
                newWeapon.GetComponent<WeaponMain>().critDamage += Random.Range(0.1f, 1.1f);
                newWeapon.GetComponent<WeaponMain>().stunCoeficient += Random.Range(0.1f, 1.3f);
                newWeapon.GetComponent<WeaponMain>().lifeSteal += Random.Range(1, winCoef + 4);
                // One roll in four (values 0..3) adds fire damage of 6..47.
                if (Random.Range(0, 4) == 0)
                    newWeapon.GetComponent<WeaponMain>().fireDamage += Random.Range(6, 48);
            }
            // Checked after the cap, so it holds for 11 and above; winCoef 10 gets the weapon
            // bonuses but no Stats changes.
            if (winCoef > 10) {
                // Stats lives on the parent object; at winCoef 12 hp gains 52..143, and SetMaxHp
                // is called right after so it runs with the raised hp.
                transform.parent.GetComponent<Stats>().hp += Random.Range(40 + winCoef, winCoef * winCoef);
                transform.parent.GetComponent<Stats>().SetMaxHp();
                transform.parent.GetComponent<Stats>().stunResist += Random.Range(-0.1f, -0.8f);
                transform.parent.GetComponent<Stats>().chanceRevive += Random.Range(1, 7);
                transform.parent.GetComponent<Stats>().regenHp += Random.Range(1, 14);
            }
        }
    }
}
