/*
 * Configures a survival-mode bot in Awake from MainConfig.deathNum. Each tier sets BOT.Difficult,
 * a skin via Controll.SetSkin and a weapon prefab from _WeaponCollector, which is spawned at the
 * bot unless noweapon is set. Tiers 0 to 4 also lower the parent's hp, while tier 10 and up adds
 * weapon and Stats bonuses. winCoef never changes, so at most one tier block runs. startFight is
 * set at the end in every case, including a negative count that matches no tier.
 */
using UnityEngine;

public class SetBotSurvival : MonoBehaviour {
    private int winCoef;
    public bool noweapon;
    void Awake() {
        // _MainConfig must exist in the scene; Find returns null otherwise and the GetComponent
        // call throws.
        winCoef = GameObject.Find("_MainConfig").GetComponent<MainConfig>().deathNum;
        GameObject weapon;
        if (winCoef == 0) {
            GetComponent<BOT>().Difficult = 3;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[1];
            GetComponent<Controll>().SetSkin(0);
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
            // SetMaxHp follows the hp reduction so it runs with the lowered value; the penalty
            // shrinks per tier (60, 50, 40, 30, 15) and stops from tier 5.
            transform.parent.GetComponent<Stats>().hp -= 60;
            transform.parent.GetComponent<Stats>().SetMaxHp();
        }
        if (winCoef == 1) {
            GetComponent<BOT>().Difficult = 4;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1, 4)];
            GetComponent<Controll>().SetSkin(0);
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
            transform.parent.GetComponent<Stats>().hp -= 50;
            transform.parent.GetComponent<Stats>().SetMaxHp();
        }
        if (winCoef == 2) {
            GetComponent<BOT>().Difficult = 4;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(1, 6)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 2));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
            transform.parent.GetComponent<Stats>().hp -= 40;
            transform.parent.GetComponent<Stats>().SetMaxHp();
        }
        if (winCoef == 3) {
            GetComponent<BOT>().Difficult = 4;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 7)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 3));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
            transform.parent.GetComponent<Stats>().hp -= 30;
            transform.parent.GetComponent<Stats>().SetMaxHp();
        }
        if (winCoef == 4) {
            GetComponent<BOT>().Difficult = 5;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 3));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
            transform.parent.GetComponent<Stats>().hp -= 15;
            transform.parent.GetComponent<Stats>().SetMaxHp();
        }
        if (winCoef == 5) {
            GetComponent<BOT>().Difficult = 6;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 4));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 6) {
            GetComponent<BOT>().Difficult = 8;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 15)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 5));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 7) {
            GetComponent<BOT>().Difficult = 8;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(0, 19)];
            GetComponent<Controll>().SetSkin(Random.Range(0, 5));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 8) {
            // Difficult takes winCoef itself, which is always 8 in this branch.
            GetComponent<BOT>().Difficult = winCoef;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5, 19)];
            GetComponent<Controll>().SetSkin(Random.Range(2, 7));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef == 9) {
            GetComponent<BOT>().Difficult = Random.Range(8, 11);
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(5, 22)];
            GetComponent<Controll>().SetSkin(Random.Range(3, GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
            if (!noweapon)
                Instantiate(weapon, transform.position, weapon.transform.rotation);
        }
        if (winCoef >= 10) {
            GetComponent<BOT>().Difficult = Random.Range(9, 11);
            // The lowest weapon index follows winCoef but is capped at 17; winCoef itself is not
            // capped, so the bonuses below keep growing with the death count.
            int min = winCoef;
            if (min > 17)
                min = 17;
            weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(min, GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons.Length)];
            GetComponent<Controll>().SetSkin(Random.Range(4, GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
            if (!noweapon) {
                GameObject newWeapon = Instantiate(weapon, transform.position, weapon.transform.rotation);
                // Float range: at winCoef 12 damage gains 4..20.4, and at 20 it gains 12..34.
                newWeapon.GetComponent<WeaponMain>().damage += Random.Range(winCoef - 8, winCoef * 1.7f);
                newWeapon.GetComponent<WeaponMain>().chanceDisarm += Random.Range(2, winCoef + 3);
                newWeapon.GetComponent<WeaponMain>().chanceCrit += Random.Range(2, winCoef + 4);
                newWeapon.GetComponent<WeaponMain>().critDamage += Random.Range(0.1f, 1.1f);
                newWeapon.GetComponent<WeaponMain>().stunCoeficient += Random.Range(0.1f, 1.3f);
                newWeapon.GetComponent<WeaponMain>().lifeSteal += Random.Range(1, winCoef + 4);
                // One roll in four adds fire damage from 6+winCoef to 27+winCoef, because the int
                // upper bound is exclusive: 18..39 at winCoef 12.
                if (Random.Range(0, 4) == 0)
                    newWeapon.GetComponent<WeaponMain>().fireDamage += Random.Range(6 + winCoef, 28 + winCoef);
            }
            if (winCoef > 10) {
                // At winCoef 12 hp gains 52..143; since winCoef is not capped the square keeps
                // growing, so 20 gives 60..399.
                transform.parent.GetComponent<Stats>().hp += Random.Range(40 + winCoef, winCoef * winCoef);
                transform.parent.GetComponent<Stats>().SetMaxHp();
                // winCoef 11 gives 0.65; the 0.78 cap applies from winCoef 14 on (0.1 + 14/20 =
                // 0.8).
                float minCoef = 0.1f + winCoef / 20f;
                if (minCoef > 0.78f)
                    minCoef = 0.78f;
                transform.parent.GetComponent<Stats>().stunResist += Random.Range(-minCoef, -0.8f);
                transform.parent.GetComponent<Stats>().chanceRevive += Random.Range(1, 7);
                // Int overload with an exclusive upper bound: winCoef 12 adds 12..23 regen.
                transform.parent.GetComponent<Stats>().regenHp += Random.Range(winCoef, winCoef * 2);
            }
        }
        // Runs after any tier setup, so the bot starts fighting already configured.
        GetComponent<Controll>().startFight = true;
    }
}
