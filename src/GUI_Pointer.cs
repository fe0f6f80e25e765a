/*
 * Turns pointer drags on the board into marker moves. A press on the marker's own square sets
 * GameCore.selected, and release clears it. While selected, each tile the pointer enters is
 * reached one square at a time through Step. Step applies the tile's effect and then either starts
 * the next level on the goal, ends the game at zero health, or moves the marker and repaints.
 * lx/ly and llx/lly hold the last two squares stepped to, which route diagonal moves.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using System;
namespace Linking
{
    public class GUI_Pointer : MonoBehaviour,IPointerEnterHandler, IPointerDownHandler,IPointerUpHandler
    {
        /// <summary>
        /// Returns false when the step finished the level or the game so that walking loops stop.
        /// The tile effects are: 4, placed by GameCore as the goal, starts the next level; 0 adds 5
        /// health; 2 costs 1; 5 costs 2. The square left behind becomes 1 and the new square 3.
        /// </summary>
        bool Step(int x, int y)
        {
            // The last-step history shifts before any checks, so it also records a step that ends
            // the level or the game.
            GameCore.llx = GameCore.lx;
            GameCore.lly = GameCore.ly;
            GameCore.lx = x;
            GameCore.ly = y;
            if (GameCore.map[x, y] == 4)
            {
                GameCore.NextLevel();
                return false;
            }
            else if (GameCore.map[x, y] == 0)
                GameCore.hp += 5;
            else if (GameCore.map[x, y] == 2)
                GameCore.hp -= 1;
            else if (GameCore.map[x, y] == 5)
                GameCore.hp -= 2;
            if (GameCore.hp <= 0)
            {
                GUI_Settings.EndGame();
                return false;
            }
            GameCore.map[GameCore.posx, GameCore.posy] = 1;
            GameCore.map[x, y] = 3;
            GameCore.posx = x;
            GameCore.posy = y;
            GUI_Grid.Drawing();
            return true;

        }
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!GameCore.selected)
                return;
            string[] parts = this.name.Split(' ');
            int xx = int.Parse(parts[1]), yy = int.Parse(parts[2]);
            // A neighbour one square away in a straight line needs a single step.
            if (Math.Abs(xx - GameCore.posx) + Math.Abs(yy - GameCore.posy) == 1)
            {
                Step(xx, yy);
                return;
            }
            // For a farther target, the marker moves only along the axis with the larger gap until
            // it reaches that coordinate or Step stops it. For example, from (2,2) toward (5,3) it
            // steps x three times and stops at (5,2).
            if (Math.Abs(xx - GameCore.posx) > Math.Abs(yy - GameCore.posy))
            {
                if (GameCore.posx < xx)
                {
                    while (GameCore.posx < xx)
                        if (!Step(GameCore.posx + 1, GameCore.posy))
                            break;
                }
                else
                {
                    while (GameCore.posx > xx)
                        if (!Step(GameCore.posx - 1, GameCore.posy))
                            break;
                }
            }
            else if (Math.Abs(xx - GameCore.posx) < Math.Abs(yy - GameCore.posy))
            {
                if (GameCore.posy < yy)
                {
                    while (GameCore.posy < yy)
                        if (!Step(GameCore.posx, GameCore.posy + 1))
                            break;
                }
                else
                {
                    while (GameCore.posy > yy)
                        if (!Step(GameCore.posx, GameCore.posy - 1))
                            break;
                }
            }
            else if (Math.Abs(xx - GameCore.posx) == 1 && (Math.Abs(yy - GameCore.posy) == 1))
            {
                if (GameCore.llx == GameCore.lx)
                {
                    if (Step(GameCore.llx, yy))
                        Step(xx, yy);
                }
                else if (GameCore.lly == GameCore.ly)
                {
                    if (Step(xx, GameCore.lly))
                        Step(xx, yy);
                }
            }
        }
        public void OnPointerDown(PointerEventData eventData)
        {
            // With llx/lly at −1 and lx/ly on the marker, neither corner test matches, so a
            // diagonal entered before any straight step is ignored.
            GameCore.llx = GameCore.lly = -1;
            GameCore.lx = GameCore.posx;
            GameCore.ly = GameCore.posy;
            string[] parts = this.name.Split(' ');
            if (GameCore.posx == int.Parse(parts[1]) && GameCore.posy == int.Parse(parts[2]))
            {
                GameCore.selected = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {

            GameCore.selected = false;
        }
    }
}
