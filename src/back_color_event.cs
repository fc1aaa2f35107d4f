/*
 * Passes its sprite's current color to Back_Ground._Color_Changer whenever _Event is called.
 */
using UnityEngine;

public class back_color_event : MonoBehaviour 
{
    public Back_Ground bg;
    public SpriteRenderer sp_rend;

    public void _Event()
    {
        bg._Color_Changer(sp_rend.color);
    }
}
