/*
 * Holds three static flags for the gravity, swap and slow modes. Classic_Mode turns all three on,
 * and nothing here turns them off.
 */
using UnityEngine;
public class Modes: MonoBehaviour 
{
	public int current_mode;
	public Game_Manager g_manager;
    public static bool grav_mode_enabled;
    public static bool swap_mode_enabled;
    public static bool slow_mode_enabled;

    void Start()
    {

    }
    void Update()
    {
    }
    public void Classic_Mode()
    {
        grav_mode_enabled = true;
        slow_mode_enabled = true;
        swap_mode_enabled = true;
    }
}
