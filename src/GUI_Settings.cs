/*
 * Holds shared UI references and helpers. The static constructor finds the scene objects by name
 * and loads every sprite under Resources "pictures" into Pic, keyed by sprite name. GUI_Grid reads
 * Pic using the colour names in GameCore.int2string. CloseScene and LoadScene switch panels by
 * setting a RectTransform's offsets, and EndGame stops the timer and shows the result on the load
 * panel. Showinfo starts the floating message that GUI_Info moves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace Linking
{
    public static class GUI_Settings
    {
        public static Dictionary<string, Sprite> Pic;
        public static RectTransform GameBoard,LoadBoard,HP,TIME;
        public static GameObject info;
        public static Text levelinfo,recordinfo;
        public static Vector2 EndPos;
        public static bool acting;
        /// <summary>
        /// A static constructor runs before the first use of any member, so every object named here
        /// must already exist in the loaded scene by then.
        /// </summary>
        static GUI_Settings()
        {
            info = GameObject.Find("Showinfo");
            info.GetComponent<Text>().enabled = false;
            recordinfo = GameObject.Find("Record").GetComponent<Text>();
            GameBoard = GameObject.Find("GameBoard").transform.GetComponent<RectTransform>();
            LoadBoard = GameObject.Find("LoadBoard").transform.GetComponent<RectTransform>();
            HP = GameObject.Find("Fill_HP").transform.GetComponent<RectTransform>();
            TIME = GameObject.Find("Fill_Time").transform.GetComponent<RectTransform>();
            levelinfo = GameObject.Find("Levelinfo").GetComponent<Text>();
            Pic = new Dictionary<string, Sprite>();
            foreach (Sprite sprite in Resources.LoadAll<Sprite>("pictures"))
                Pic[sprite.name] = sprite;

        }
        public static void CloseScene(RectTransform scn)
        {
            // Setting both offsets to 1080 shifts the panel 1080 units right while keeping its
            // size; LoadScene resets both to zero to put it back.
            scn.offsetMax = new Vector2(1080f, 0f);
            scn.offsetMin = new Vector2(1080f, 0f);
        }
        public static void LoadScene(RectTransform scn)
        {
            scn.offsetMax = new Vector2(0f, 0f);
            scn.offsetMin = new Vector2(0f, 0f);
        }

        public static void EndGame()
        {
            GameCore.RunTimer = false;
            GUI_Settings.recordinfo.text = string.Format("<color=yellow>游戏结束\r\n你一共通过了{0}关!</color>", (GameCore.lv - 1).ToString());
            GUI_Settings.CloseScene(GUI_Settings.GameBoard);
            GUI_Settings.LoadScene(GUI_Settings.LoadBoard);
        }
        public static void Showinfo(string text,Vector2 pos)
        {
            // EndPos keeps x in pixels, but its y is normalized to 50 pixels above the start, and
            // GUI_Info compares only y. For example, pos.y 300 on a 1000-pixel screen starts at
            // 0.3 and stops after passing 0.35.
            EndPos = pos;
            EndPos.y = (pos.y + 50f)/Screen.height;
            pos.x /= Screen.width;
            pos.y /= Screen.height;
            Debug.Log(EndPos.y);
            Debug.Log(pos.y);
            info.transform.GetComponent<RectTransform>().anchorMin = pos;
            info.transform.GetComponent<RectTransform>().anchorMax = pos;
            info.GetComponent<Text>().text = text;
            info.GetComponent<Text>().enabled = true;
            acting = true;
        }
    }
}
