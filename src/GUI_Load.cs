/*
 * Handles the start and pause buttons and the level countdown. btn_Begin starts a new run through
 * GameCore.NewTurn or, when paused, restarts the timer on the same board. Either way the load
 * panel is moved away and the game panel is shown. Update counts GameCore.timer down while
 * RunTimer is set and redraws the time bar and level text. On timeout it takes 8 health and either
 * ends the game or moves to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Linking
{
    public class GUI_Load : MonoBehaviour
    {
        public static void btn_Begin(Text label) // 默认开始
        {
            if (!GameCore.paused)
            {
                GameCore.NewTurn();
                label.text = "再来一局";
                GUI_Settings.CloseScene(GUI_Settings.LoadBoard);
                GUI_Settings.LoadScene(GUI_Settings.GameBoard);
            }
            else
            {
                GameCore.RunTimer = true;
                GameCore.paused = false;
                label.text = "再来一局";
                GUI_Settings.CloseScene(GUI_Settings.LoadBoard);
                GUI_Settings.LoadScene(GUI_Settings.GameBoard);
            }
        }
        public static void btn_Pause(Text label)
        {
            GameCore.RunTimer = false;
            GameCore.selected = false;
            GameCore.paused = true;
            label.text = "继续";
            // lv counts the level in progress, so lv − 1 levels have been passed.
            GUI_Settings.recordinfo.text=string.Format("<color=yellow>游戏暂停\r\n你已经通过了{0}关!</color>", (GameCore.lv - 1).ToString());
            GUI_Settings.CloseScene(GUI_Settings.GameBoard);
            GUI_Settings.LoadScene(GUI_Settings.LoadBoard);
        }
        void Update()
        {
            if (GameCore.RunTimer)
            {
                if(GameCore.timer<=0)
                {
                    GUI_Settings.Showinfo("超时了...",Input.mousePosition);
                    GUI_Settings.TIME.offsetMax = new Vector2(-5f,0);
                    GUI_Settings.levelinfo.text = string.Format("<color=fuchsia>LV {0}    {1}</color> ", GameCore.lv, 0);

                    GameCore.RunTimer = false;
                    // The timeout path still calls NextLevel, which adds 1 health and raises lv, so
                    // a timeout at hp 20 leaves 13 on the next level.
                    GameCore.hp -= 8;
                    if (GameCore.hp <= 0)
                        GUI_Settings.EndGame();
                    else
                        GameCore.NextLevel();
                    return;
                }
                // The bar shrinks with the remaining share of the level's time; for example, timer
                // 2.5 of maxtimer 5 gives 2.5 × 1000 / 5 − 5 = 495.
                GUI_Settings.TIME.offsetMax = new Vector2((float)(GameCore.timer*1000/GameCore.maxtimer-5),0);
                GUI_Settings.levelinfo.text = string.Format("<color=fuchsia>LV {0}    {1}</color> ", GameCore.lv, GameCore.timer.ToString("0.00"));

                GameCore.timer -= Time.deltaTime;
            }
        }
    }
}
