/*
 * Scrolls this object downward each frame at the shared static speed while the static move flag is
 * set, and fills two sets of figure renderers with random sprites. Start fills both sets once, and
 * Loop_Changed refills one set when its name is passed in. _Color_Changer tints the contour
 * renderers of both sets.
 */
using UnityEngine;

public class Back_Ground : MonoBehaviour
{
    public static bool move;
	public static float speed;
	public static float speed_rot;

    public Color[] _fig_colors;
    
    public SpriteRenderer[] fig_rends_a;
    public SpriteRenderer[] contur_rends_a;

    public SpriteRenderer[] fig_rends_b;
    public SpriteRenderer[] contur_rends_b;

    public Sprite[] all_figs;
    public Sprite[] all_conturs;

    void Start()
    {
        move = true;
		speed = 1;

        Loop_Changed("city 1");
        Loop_Changed("city 3");
    }

    void Update () 
	{
		if (move)
		{
        	transform.Translate(-Vector3.up*Time.deltaTime*speed);
		}
	}

    public void _Color_Changer(Color _color)
    {
        // The loop runs to fig_rends_b.Length but indexes contur_rends_b, so both arrays need the
        // same length; the same rule holds for the _a pair below.
        for (int i = 0; i < fig_rends_b.Length; i++)
        {
            // Color * float scales all four channels, so alpha becomes 5 and bright channels pass
            // 1; e.g. (0.2, 0.1, 0.4) gives (1, 0.5, 2, 5).
            contur_rends_b[i].color = new Color(_color.r,_color.g,_color.b,1) * 5;
        }
        for (int i = 0; i < fig_rends_a.Length; i++)
        {
            contur_rends_a[i].color = new Color(_color.r, _color.g, _color.b, 1) * 5;
        }
    }

    public void Loop_Changed(string name)
    {
        if (name == "city 1")
        {
            for (int i = 0; i < fig_rends_b.Length; i++)
            {
                // Range with ints excludes the upper bound. One index s picks both the figure and
                // its contour, so all_conturs must pair with all_figs by position and be at least
                // as long.
                int s = UnityEngine.Random.Range(0,all_figs.Length);

                fig_rends_b[i].sprite = all_figs[s];
                contur_rends_b[i].sprite = all_conturs[s];
            }
        }

        else if (name == "city 3")
        {
            for (int i = 0; i < fig_rends_a.Length; i++)
            {
                int s = UnityEngine.Random.Range(0,all_figs.Length);

                fig_rends_a[i].sprite = all_figs[s];
                contur_rends_a[i].sprite = all_conturs[s];
            }
        }
    }
}
