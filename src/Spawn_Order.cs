/*
 * Maps a wave number to a spawn mode. As a side effect it sets Game_Manager's static speed and
 * spawn steps, and from wave 380 its max speed and minimum spawn time. Each mode is drawn
 * uniformly from a table with repeated entries, and the tables admit higher modes as the waves
 * rise.
 */
using UnityEngine;

public class Spawn_Order : MonoBehaviour 
{

    int[] array;

    void Awake()
    {
        array = new int[0];
    }

    public int GET_MODE(int wave)
    {
        int mode = 1;
        // Any wave below 15, negatives included, gives mode 1.
        if (wave < 15)
        {
            mode = 1;
        }
        else if (wave >= 15 && wave < 35)
        {
            // E.g. for waves 15 to 34, mode 1 has a 5/10 chance, mode 2 a 4/10 chance and mode 6 a
            // 1/10 chance.
            array = new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 6 };
            mode = array[Random.Range(0, array.Length)];
        }
        else if (wave >= 35 && wave < 55)
        {
            array = new int[] { 1, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 6 };
            mode = array[Random.Range(0, array.Length)];
        }
        else if (wave >= 55 && wave < 75)
        {
            array = new int[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 6 };
            mode = array[Random.Range(0, array.Length)];
        }
        else if (wave >= 75)
        {
            // From wave 75, mode 5 appears with a 4/18 chance, and mode 6 falls to 1/18.
            array = new int[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 5, 5, 5, 5, 6 };
            mode = array[Random.Range(0, array.Length)];
        }

		// These bands differ from the mode bands above, and a negative wave leaves the steps
		// unchanged.
		if (wave >= 0 && wave < 15)
		{
			Game_Manager.speed_step = 0.07f;
			Game_Manager.spawn_step = 0.016f;
		}
		else if (wave >= 15 && wave < 60)
		{
			Game_Manager.speed_step = 0.06f;
			Game_Manager.spawn_step = 0.017f;
		}
		else if (wave >= 60 && wave < 150)
		{
			Game_Manager.speed_step = 0.03f;
			Game_Manager.spawn_step = 0.01f;
		}
		else if (wave >= 150 && wave < 380)
		{
			Game_Manager.speed_step = 0.007f;
			Game_Manager.spawn_step = 0.003f;
		}
		else if (wave >= 380 && wave < 500)
		{
			Game_Manager.speed_step = 0.008f;
			Game_Manager.spawn_step = 0.003f;
			// max_speed and min_spawn_time are set only from waves 380 and 500 up. Earlier waves
			// leave them as they were, and a later call with a lower wave does not undo them.
			Game_Manager.max_speed = 5.7f;
		}
		else if (wave >= 500 && wave < 800)
		{
			Game_Manager.speed_step = 0.005f;
			Game_Manager.spawn_step = 0.003f;
			Game_Manager.max_speed = 6f;
			Game_Manager.min_spawn_time = 0.63f;
		}
		else if (wave >= 800)
		{
			Game_Manager.speed_step = 0.003f;
			Game_Manager.spawn_step = 0.002f;
			Game_Manager.max_speed = 6.4f;
			Game_Manager.min_spawn_time = 0.6f;
		}
		return mode;
	}
}
