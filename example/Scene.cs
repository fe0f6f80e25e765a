/*
 * The scene and the player's part: creates the objects the scripts find by name, attaches the
 * scripts, runs frames, forwards button clicks and pointer drags, and describes the screen.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace Linking.Example
{
    public static class Scene
    {
        /// <summary>
        /// Wait turns seconds into whole frames of this length. As a float it lies just under 0.02,
        /// so an exact multiple overshoots: 0.5 s divides to about 25.0000006 and runs 26 frames,
        /// and 1 s runs 51.
        /// </summary>
        public const float FrameTime = 0.02f;
        public static readonly Text Label;
        /// <summary>
        /// GUI_Grid is attached to this object, and the tests expect the squares Tile finds by the
        /// name "Grid x y" to be its children.
        /// </summary>
        public static readonly GameObject Board;

        /// <summary>
        /// Every object GUI_Settings finds is made before GUI_Info's Awake first touches GUI_Settings.
        /// </summary>
        static Scene()
        {
            GameObject info = new GameObject("Showinfo");
            // The Text is added before GUI_Info below because AddComponent runs Awake at once, so
            // each script sees only the objects and components made above it.
            info.AddComponent<Text>();
            new GameObject("Record").AddComponent<Text>();
            new GameObject("Levelinfo").AddComponent<Text>();
            GameObject game = new GameObject("GameBoard");
            new GameObject("LoadBoard");
            new GameObject("Fill_HP");
            new GameObject("Fill_Time");
            Label = new GameObject("btn_Begin label").AddComponent<Text>();
            Label.text = "开始";
            info.AddComponent<GUI_Info>();
            Board = new GameObject("Board");
            Board.transform.SetParent(game.transform, false);
            Board.AddComponent<GUI_Grid>();
            new GameObject("Load").AddComponent<GUI_Load>();
            GUI_Settings.CloseScene(GUI_Settings.GameBoard);
        }

        /// <summary>
        /// Gives null for coordinates outside 0 to 7, and every caller then fails on GetComponent,
        /// so the command loop accepts only squares 0 to 7.
        /// </summary>
        public static GameObject Tile(int x, int y)
        {
            return GameObject.Find(string.Format("Grid {0} {1}", x, y));
        }

        public static bool GameInView
        {
            get { return GUI_Settings.GameBoard.offsetMax.x == 0f; }
        }

        /// <summary>Press on the first square, enter each next one, release; only on the board in view.</summary>
        public static void Drag(params int[] xy)
        {
            if (!GameInView)
                return;
            PointerEventData e = new PointerEventData();
            Tile(xy[0], xy[1]).GetComponent<GUI_Pointer>().OnPointerDown(e);
            // GameInView is checked before each step. If a step moves the game panel away, as when
            // health reaches 0, the remaining squares are not entered, but the release is still
            // sent.
            for (int i = 2; i + 1 < xy.Length && GameInView; i += 2)
                Tile(xy[i], xy[i + 1]).GetComponent<GUI_Pointer>().OnPointerEnter(e);
            // The release goes to the first square, not to the last one entered.
            Tile(xy[0], xy[1]).GetComponent<GUI_Pointer>().OnPointerUp(e);
        }

        public static void Wait(double seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime); i > 0; i--)
                Engine.Frame(FrameTime);
        }

        public static string Screen()
        {
            StringBuilder s = new StringBuilder("board (row x, column y):\n");
            for (int x = 0; x < 8; x++)
            {
                s.Append("  " + x + ":");
                for (int y = 0; y < 8; y++)
                {
                    Sprite p = Tile(x, y).GetComponent<Image>().sprite;
                    // Sprite names need at least three characters, and an unset sprite shows as
                    // three dots.
                    s.Append(" " + (p == null ? "..." : p.name.Substring(0, 3)));
                }
                s.Append('\n');
            }
            s.AppendFormat("health bar {0:0.00}  time bar {1:0.00}\n", GUI_Settings.HP.offsetMax.x, GUI_Settings.TIME.offsetMax.x);
            s.AppendFormat("level: {0}\nrecord: {1}\n", GUI_Settings.levelinfo.text, GUI_Settings.recordinfo.text);
            Text info = GUI_Settings.info.GetComponent<Text>();
            // The floating message is listed only while its Text is enabled, with the anchor's y
            // giving its current height.
            if (info.enabled)
                s.AppendFormat("message: {0} at {1:0.000}\n", info.text, GUI_Settings.info.GetComponent<RectTransform>().anchorMin.y);
            s.AppendFormat("button: {0}\npanel: {1}\n", Label.text, GameInView ? "game" : "load");
            return s.ToString();
        }
    }
}
