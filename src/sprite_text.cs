/*
 * Draws an integer as a row of digit sprites under container. Update_Text clears the old digits,
 * waits 0.05 s and spawns one pref per character, each two units further right, and colors them.
 * It can then center the row and shrink the object for longer numbers. It must be run as a
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class sprite_text : MonoBehaviour
{
    public Transform container;

    public bool centering;
    public bool transparent;
    public bool _scale;

    public Vector3 _color;

    public Sprite[] numbers;

    private float init_scale;

    public GameObject pref;

    private GameObject go;

    void Awake()
    {
        // Only the x scale is stored, and it is later applied to both x and y.
        init_scale = transform.localScale.x;
    }
    
    public IEnumerator Update_Text(int _number)
    {
        foreach (Transform child in container)
        {
            // Destroy takes effect at the end of the frame. Without the wait below, the old digits
            // would still be children when GetChild(0) and the max-x loop run.
            Destroy(child.gameObject);
        }

        yield return new WaitForSeconds(0.05f);

        container.localPosition = new Vector3(0,0,0);
        transform.localScale = new Vector3(1,1,1);

        // A negative number yields a '-' character, which Set_Number draws as 0.
        char[] chars = _number.ToString().ToCharArray();

        float distance = 0;

        for (int i = 0; i < chars.Length; i++)
        {
            go = Instantiate(pref, Vector3.zero, Quaternion.identity) as GameObject;

            go.transform.parent = container;
            go.transform.localPosition = Vector3.zero;

            go.transform.Translate(distance,0,0,Space.Self);

            go.GetComponent<SpriteRenderer>().sprite = Set_Number(chars[i]);

            if (transparent)
			{
				go.GetComponent<SpriteRenderer>().color = new Color (_color.x,_color.y,_color.z,0.25f);
			}
			else 
			{
				go.GetComponent<SpriteRenderer>().color = new Color (_color.x,_color.y,_color.z,1);
			}

            distance += 2;
        }

        // last_x becomes the largest child x and first_x the first child's x. E.g. digits at 0, 2
        // and 4 give delta 2, and centering shifts the container to -2 so the middle digit sits at
        // the origin.
        float last_x = -10000;

        float first_x = container.GetChild(0).localPosition.x;

        foreach (Transform child in container)
        {
            if (child.localPosition.x > last_x)
            {
                last_x = child.localPosition.x;
            }
        }

        container.localPosition = new Vector3(0, 0, 0);

        float delta = (last_x - first_x)/2;

        if (centering)
		{
			container.localPosition = new Vector3(-delta,0,0);
		}
		if (_scale)
		{
			// E.g. with init_scale 1 and four digits the scale becomes 0.75. Eight or more digits
			// match no case and keep the (1,1,1) set earlier.
			switch (chars.Length)
	        {
	            case 1: transform.localScale = new Vector3(init_scale - 0.07f,init_scale - 0.07f,1);  break;
	            case 2: transform.localScale = new Vector3(init_scale - 0.07f,init_scale - 0.07f,1); break;
	            case 3: transform.localScale = new Vector3(init_scale - 0.15f,init_scale - 0.15f,1); break;
	            case 4: transform.localScale = new Vector3(init_scale - 0.25f,init_scale - 0.25f,1); break;
	            case 5: transform.localScale = new Vector3(init_scale - 0.32f,init_scale - 0.32f,1); break;
	            case 6: transform.localScale = new Vector3(init_scale - 0.37f,init_scale - 0.37f,1); break;
	            case 7: transform.localScale = new Vector3(init_scale - 0.40f,init_scale - 0.40f,1); break;
	        }
		}

        if (!_scale)
        {
            transform.localScale = new Vector3(init_scale,init_scale,1);
        }
    }

    private Sprite Set_Number(char c)
    {
        switch (c)
        {
            case '0': return numbers[0];
            case '1': return numbers[1];
            case '2': return numbers[2];
            case '3': return numbers[3];
            case '4': return numbers[4];
            case '5': return numbers[5];
            case '6': return numbers[6];
            case '7': return numbers[7];
            case '8': return numbers[8];
            case '9': return numbers[9];
        }
        // Any other character falls back to numbers[0].
        return numbers[0];
    }
}
