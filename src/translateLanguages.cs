/*
 * On Start, rewrites the label of a TextMesh to a Chinese version when the device language is any
 * of the three Chinese SystemLanguage values, matching the current text against a fixed list of
 * English strings. The match is exact and case-sensitive, embedded line breaks included, so a
 * label edited in the scene no longer matches unless its case here is changed with it. A later
 * block can write the rus field into either a TextMesh or a UI Text, chosen by canvass, but only
 * when first is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class translateLanguages : MonoBehaviour {
    /// <summary>
    /// Replacement text for the TextMesh or UI Text; used only by the block gated on first.
    /// </summary>
    public string rus;
    /// <summary>
    /// True selects a UI Text component, false a TextMesh.
    /// </summary>
    public bool canvass;
    // Start is called before the first frame update
    void Start() {
        // Read once on Start; a language change while the game runs is not picked up.
        SystemLanguage language = Application.systemLanguage;

        string first = "";
        // GetComponent is checked first, so objects without a TextMesh are skipped with no error;
        // Chinese, ChineseSimplified and ChineseTraditional all get the same strings.
        if (GetComponent<TextMesh>() && (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)) {
            TextMesh begin = GetComponent<TextMesh>();
            // A switch over strings uses exact ordinal equality, so "Next level" and "Pike" match
            // only in that case, and the cases written with \n need the label to contain an actual
            // line break.
            switch (begin.text) {
                case "MOVE HERE":
                    begin.text = "移动这里";
                    break;
                case "WEEKLY REWARD":
                    begin.text = "每周奖励";
                    break;
                case "JOIN THE GAME EVERY DAY AND THE REWARD WILL BE INCREASED":
                    begin.text = "每天加入游戏，奖励将增加";
                    break;
                case "DAY 1":
                    begin.text = "第1天";
                    break;
                case "DAY 2":
                    begin.text = "第2天";
                    break;
                case "DAY 3":
                    begin.text = "第3天";
                    break;
                case "DAY 4":
                    begin.text = "第4天";
                    break;
                case "DAY 5":
                    begin.text = "第5天";
                    break;
                case "DAY 6":
                    begin.text = "第6天";
                    break;
                case "DAY 7":
                    begin.text = "第7天";
                    break;
                case "DAY 8":
                    begin.text = "第8天";
                    break;
                case "DAY 9":
                    begin.text = "第9天";
                    break;
                case "DAY 10":
                    begin.text = "第10天";
                    break;
                case "ATTACK":
                    begin.text = "攻击";
                    break;
                case "DROP WEAPON":
                    begin.text = "投掷武器";
                    break;
                case "TAP TO CONTINUE":
                    begin.text = "点击继续";
                    break;
                case "PICK UP A WEAPON":
                    begin.text = "拿起武器";
                    break;
                case "VICTORY":
                    begin.text = "胜利";
                    break;
                case "RESOURCES RECEIVED":
                    begin.text = "获得的资源";
                    break;
                case "Next level":
                    begin.text = "下一关";
                    break;
                case "MENU":
                    begin.text = "菜单";
                    break;
                case "RECEIVED NEW WEAPON":
                    begin.text = "收到新武器";
                    break;
                case "YOU CAN EQUIP IT IN THE MAIN MENU":
                    begin.text = "你可以在主菜单中装备它";
                    break;
                // Multi-line labels collapse to a single Chinese line, since none of these
                // replacements contains a line break.
                case "EQUIP\nNOW":
                    begin.text = "立即装备";
                    break;
                case "OK":
                    begin.text = "确认";
                    break;
                case "CHOOSE RUNE TO UPGRADE WEAPON":
                    begin.text = "选择符文升级武器";
                    break;
                case "UPGRADE":
                    begin.text = "升级";
                    break;
                case "Pike":
                    begin.text = "皮克";
                    break;
                case "FIRE\nDAMAGE":
                    begin.text = "火焰伤害";
                    break;
                case "CHANCE\nCRITICAL\nDAMAGE":
                    begin.text = "致命伤害";
                    break;
                case "CHANCE\nSTUN":
                    begin.text = "偶然晕眩";
                    break;
                case "MASS AND\nLINAR DRAG":
                    begin.text = "神圣直线攻击";
                    break;
                case "ATTACK\nDAMAGE\nAND CRIT":
                    begin.text = "攻击，损坏，暴击";
                    break;
                case "CHANCE\nDISARM":
                    begin.text = "偶然接触武装";
                    break;
                case "DEFEAT":
                    begin.text = "失败";
                    break;
                case "BACK TO MENU":
                    begin.text = "返回菜单";
                    break;
                case "TRAINING ROOM":
                    begin.text = "培训室";
                    break;
                // These two labels, one with one space and one with two, hide the whole parent
                // object instead of being translated, so that element is not shown in Chinese.
                case "RECEIVE x3":
                    gameObject.transform.parent.gameObject.SetActive(false);
                    break;
                case "RECEIVE  x3":
                    gameObject.transform.parent.gameObject.SetActive(false);
                    break;
                case "GET IT":
                    begin.text = "获得";
                    break;
                case "CHEST WITH\nWEAPON":
                    begin.text = "带武器的箱子";
                    break;
                case "DAILY\nRESOURCES":
                    begin.text = "每日的资源";
                    break;
                case "RUNES\nPACK":
                    begin.text = "符文包";
                    break;
                case "40\nGEMS":
                    begin.text = "40钻石";
                    break;
                case "Will be available\ntomorrow":
                    begin.text = "明天见";
                    break;
                // Unknown text is left unchanged; objects without a TextMesh, and devices whose
                // language is not Chinese, skip the switch entirely.
                default:
                    break;
            }
        }
        if (first != "") {
            // canvass picks a UI Text (true) or a TextMesh (false); each path writes rus and then
            // turns * characters into line breaks.
            if (!canvass) {
                GetComponent<TextMesh>().text = rus;
                TextMesh center = gameObject.GetComponent<TextMesh>();
                string newText = center.text.Replace("\\n", "\n");
                newText = center.text.Replace("*", "\n");
                center.text = newText;
            }
            else {
                GetComponent<Text>().text = rus;
                Text center = gameObject.GetComponent<Text>();
                string newText = center.text.Replace("\\n", "\n");
                newText = center.text.Replace("*", "\n");
                center.text = newText;
            }
        }
    }
}
