/*
 * Configures a story-mode bot in Awake from the saved "StoryLevel" string minus 16. It sets a
 * random difficulty of 9 or 10, a weapon prefab from index 14 upward and a skin from index 1
 * upward. It then adds level-scaled bonuses to the spawned weapon (unless noweapon is set) and to
 * the parent's Stats, and finally sets Controll.startFight. StoryLevel must parse as an integer,
 * or int.Parse throws before anything is set.
 */
using UnityEngine;

public class SetBotStoryMode : MonoBehaviour {
    private int winCoef;
    public bool noweapon;
    void Awake() {
        winCoef = int.Parse(PlayerPrefs.GetString("StoryLevel"));
        // Example: StoryLevel 26 gives winCoef 10, so weapon damage gains 3..11 and hp gains 10
        // plus 40..60.
        winCoef -= 16;
        GetComponent<BOT>().Difficult = Random.Range(9, 11);
        GameObject weapon = GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons[Random.Range(14, GameObject.Find("_WeaponCollector").GetComponent<WeaponCollector>().Weapons.Length)];
        GetComponent<Controll>().SetSkin(Random.Range(1, GameObject.Find("_SkinCollector").GetComponent<SkinCollector>().head.Length));
        float minCoeficient = 1;
        float maxCoeficient = 1;
        if (!noweapon) {
            GameObject newWeapon = Instantiate(weapon, transform.position, weapon.transform.rotation);
            newWeapon.GetComponent<WeaponMain>().damage += Random.Range(winCoef * 0.3f, winCoef * 1.1f);
            // minCoeficient is reused as the upper bound of each bonus and capped per stat (30,
            // 70, 1.5, 1.5); every bound is a float, so these draws include both ends.
            minCoeficient = winCoef;
            if (minCoeficient > 30)
                minCoeficient = 30;
            newWeapon.GetComponent<WeaponMain>().chanceDisarm += Random.Range(1, minCoeficient);
            minCoeficient = winCoef;
            if (minCoeficient > 70)
                minCoeficient = 70;
            newWeapon.GetComponent<WeaponMain>().chanceCrit += Random.Range(1, minCoeficient);
            minCoeficient = winCoef / 20.1f;
            if (minCoeficient > 1.5f)
                minCoeficient = 1.5f;
            newWeapon.GetComponent<WeaponMain>().critDamage += Random.Range(0.1f, minCoeficient);
            minCoeficient = winCoef / 30.1f;
            if (minCoeficient > 1.5f)
                minCoeficient = 1.5f;
            newWeapon.GetComponent<WeaponMain>().stunCoeficient += Random.Range(0.1f, minCoeficient);
            // Integer division: winCoef 10 gives 3 before it is converted to float.
            minCoeficient = winCoef / 3;
            newWeapon.GetComponent<WeaponMain>().lifeSteal += Random.Range(1, minCoeficient);
            int roll = Random.Range(0, 4);
            minCoeficient = winCoef;
            if (roll == 0)
                newWeapon.GetComponent<WeaponMain>().fireDamage += Random.Range(2, minCoeficient);
        }
        transform.parent.GetComponent<Stats>().hp += 10 + Random.Range(winCoef * 4f, winCoef * 6f);
        transform.parent.GetComponent<Stats>().SetMaxHp();
        minCoeficient = (winCoef + 3) / -20f;
        if (minCoeficient < -0.8f)
            minCoeficient = -0.8f;
        maxCoeficient = 0.1f + winCoef / 30f;
        if (maxCoeficient > 0.78f)
            maxCoeficient = 0.78f;
        // At winCoef 10 the two bounds are about -0.433 and -0.65.
        transform.parent.GetComponent<Stats>().stunResist += Random.Range(-maxCoeficient, minCoeficient);
        transform.parent.GetComponent<Stats>().chanceRevive += Random.Range(1, 7);
        minCoeficient = winCoef * 0.7f;
        transform.parent.GetComponent<Stats>().regenHp += Random.Range(minCoeficient * 0.2f, minCoeficient);
        GetComponent<Controll>().startFight = true;
    }
}
