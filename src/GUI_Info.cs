/*
 * Floats the message started by GUI_Settings.Showinfo upward while GUI_Settings.acting is set:
 * each frame it raises the anchor by 0.002 of the screen height, and once the anchor passes
 * EndPos.y it hides the text and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Linking
{
    public class GUI_Info : MonoBehaviour
    {
        RectTransform rinfo;
        void Awake()
        {
            GetComponent<Text>().enabled = false;
            rinfo = GUI_Settings.info.transform.GetComponent<RectTransform>();
        }
        void Update()
        {
            if(GUI_Settings.acting)
            {
                Vector2 anchor = rinfo.anchorMin;
                anchor.y += 0.002f;
                if(anchor.y> GUI_Settings.EndPos.y)
                {
                    GUI_Settings.acting = false;
                    GetComponent<Text>().enabled = false;
                    return;
                }
                rinfo.anchorMax = rinfo.anchorMin = anchor;
            }
        }
    }
}
