/*
 * Rolls random reward amounts at the end of a match and banks them. Each mode method fills the
 * *Get fields through the Random* helpers and then calls SetResource, which adds every positive
 * amount to its PlayerPrefs counter and prints it on the matching TextMesh label. Rolls must come
 * before SetResource, and a roll that is skipped leaves its field at its previous value.
 */
using UnityEngine;

    public class GetResources : MonoBehaviour {

    public bool ShowReward;

        public int goldGet;
        public int gemGet;

        public int fireGet;
        public int starGet;
        public int sunGet;
        public int lightningGet;
        public int waterGet;

        public int scrollGet;

        public int woodGet;
        public int rockGet;
        public int ironGet;
        public int powderGet;
        public int lavaGet;
        public int diamondGet;

        /// <summary>
        /// Amount labels. Each needs a TextMesh, and an active object named like it plus "2" shows
        /// the tripled amount.
        /// </summary>
        public GameObject gold;
        public GameObject gem;
    public GameObject fire;
    public GameObject star;
    public GameObject sun;
    public GameObject lightning;
    public GameObject water;
    public GameObject scroll;
    public GameObject wood;
    public GameObject rock;
    public GameObject iron;
    public GameObject powder;
    public GameObject lava;
    public GameObject diamond;

    public GameObject buttonOk;
    public GameObject buttonReward;

    void Start()
    {
        // Exactly one of the two buttons survives: the reward button when ShowReward is set, the
        // OK button otherwise.
        if (ShowReward)
        {
            Destroy(buttonOk);
        }
        else
        {
            Destroy(buttonReward);
        }
    }



    public void StoryModeRes(){
            // StoryLevel must parse as an integer. At level 8, gold rolls from 1400 to 2800 and
            // gems from 4 to 8 (6 + 8/4).
            RandomRunesSource(2);
            RandomCraftSource(12);
            RandomGoldSource(2000 + int.Parse(PlayerPrefs.GetString("StoryLevel"))*100);
            RandomGemSource(6 + int.Parse(PlayerPrefs.GetString("StoryLevel")) / 4);
            SetResource();
        }

    public void StoryModeResDefeat()
    {
        // A rune count of 0 turns every rune that passes its chance into 0. gemGet is not rolled
        // here, so it keeps its earlier value.
        RandomRunesSource(0);
        RandomCraftSource(6);
        RandomGoldSource(500 + int.Parse(PlayerPrefs.GetString("StoryLevel")) * 50);
        SetResource();
    }

    public void MultiplayerModeRes(int wins)
    {
        // Only 1 (win) and 2 (loss) have tables; any other value rolls nothing.
        if (wins == 1) {
            RandomRunesSource(1);
            RandomCraftSource(9);
            RandomGoldSource(800);
            RandomGemSource(1);
        }

        if (wins == 2)
        {
            RandomRunesSource(0);
            RandomCraftSource(5);
            RandomGoldSource(540);
            RandomGemSource(0);
        }
        SetResource();
    }

    public void SurvivalModeRes(int death)
    {

        int runes = 1;
        int crafts = 10;
        int gold = 500;
        int gem = 0;

        if (death>1) {
            gem = 1;
        }

        // With 6 deaths: runes 1 + 6/5 = 2, crafts 10 + (int)7.2 = 17, gold 500 + 1200 = 1700,
        // gems 1 + 3 = 4. With 0 or 1 death, gems stay 0.
        runes += death / 5;
        crafts += (int)(death * 1.2f);
        gold += death * 200;
        gem += death/2;

        RandomRunesSource(runes);
        RandomCraftSource(crafts);
        RandomGoldSource(gold);
        RandomGemSource(gem);
        SetResource();
    }






    public void SetResource()
        {
            SavePref(gold, goldGet, "gold");
            SavePref(gem, gemGet, "gem");
            SavePref(fire,  fireGet, "fireRune");
            SavePref(star, starGet, "starRune");
            SavePref(sun, sunGet, "sunRune");
            SavePref(lightning, lightningGet, "lightningRune");
            SavePref(water, waterGet, "waterRune");
            SavePref(scroll, scrollGet, "scrollUpgrade");

            SavePref(wood, woodGet, "wood");
            SavePref(iron, ironGet, "iron");
            SavePref(rock, rockGet, "rock");
            SavePref(powder, powderGet, "powder");
            SavePref(lava, lavaGet, "lava");
            SavePref(diamond, diamondGet, "diamond");

        }

        /// <summary>
        /// Amounts of zero or less change nothing. Otherwise num is added to the stored total and
        /// shown in white, and the "2" label, if found, shows num * 3 in green: 1200 gold shows
        /// 1200 and 3600.
        /// </summary>
        void SavePref(GameObject textGo, int num, string prefName) {
            if (num > 0)
            {
                PlayerPrefs.SetInt(prefName, PlayerPrefs.GetInt(prefName) + num);
                textGo.GetComponent<TextMesh>().text = "" + num;
                textGo.GetComponent<TextMesh>().color = Color.white;

                if (GameObject.Find(textGo.name + "2"))
                {
                    GameObject.Find(textGo.name + "2").GetComponent<TextMesh>().text = "" + (num * 3);
                    GameObject.Find(textGo.name + "2").GetComponent<TextMesh>().color = Color.green;
                }
            }
        }

        public void RandomCraftSource(int num)
        {
            // Integer Random.Range excludes its upper bound, so each material rolls separately
            // from num/2 to num: 12 gives 6 to 12, and 0 gives 0.
            woodGet = Random.Range(num / 2, num + 1);
            rockGet = Random.Range(num / 2, num + 1);
            ironGet = Random.Range(num / 2, num + 1);
            powderGet = Random.Range(num / 2, num + 1);
            lavaGet = Random.Range(num / 2, num + 1);
            diamondGet = Random.Range(num / 2, num + 1);
        }


        public void RandomGoldSource(int num)
        {
        goldGet = Random.Range(num / 2, num + 1);
        }

        public void RandomGemSource(int num)
        {
            gemGet = Random.Range(num / 2, num + 1);
        }

        public void RandomGem100p(int num)
        {
            gemGet = num;
        }

        public void DailyReward()
        {
            // Each rune gets 2 to 5 with no chance roll, materials get 25 to 50, gold 4000 to
            // 8000, gems exactly 25, plus a one-in-six scroll. Menu.SetGoldGem runs only after the
            // save.
            RandomRunes100p(5);
            RandomCraftSource(50);
            RandomGoldSource(8000);
            RandomGem100p(25);
            RandomScrollChance();
            SetResource();
            GameObject.Find("Menu").GetComponent<Menu>().SetGoldGem(0, 0);
    }

    public void RandomScrollChance()
    {
        if (Random.Range(0, 6) == 0)
        {
            scrollGet = 1;
        }
    }


    public void RandomRunesSource(int num)
    {  
        // Each rune has its own chance: fire 1 in 5, star 1 in 4, sun 1 in 3, lightning and water
        // 1 in 2.
        if (Random.Range(0, 5) == 0)
        {
            fireGet = Random.Range(num / 2, num + 1);
        }
        if (Random.Range(0, 4) == 0)
        {
            starGet = Random.Range(num / 2, num + 1);
        }
        if (Random.Range(0, 3) == 0)
        {
            sunGet = Random.Range(num / 2, num + 1);
        }
        if (Random.Range(0, 2) == 0)
        {
            lightningGet = Random.Range(num / 2, num + 1);
        }
        if (Random.Range(0, 2) == 0)
        {
            waterGet = Random.Range(num / 2, num + 1);
        }
    }

    public void RandomRunes100p(int num)
    {
        int add = 0;
        if (0 == 0)
        {           
            fireGet = Random.Range(num / 2, num + 1);        
        }
        if (add == 0)
        {
            starGet = Random.Range(num / 2, num + 1);        
        }
        if (add == 0)
        {
            sunGet = Random.Range(num / 2, num + 1);
        }
        if (add == 0)
        {
            lightningGet = Random.Range(num / 2, num + 1);         
        }
        if (add == 0)
        {
            waterGet = Random.Range(num / 2, num + 1);
        }

        
    }


    public void ScrollGet(int num)
    {       
        scrollGet = 1;   
    }
}
