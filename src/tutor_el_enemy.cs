/*
 * Shows a hint label on an enemy element for the first three enemies, counting them in the
 * PlayerPrefs key "tutor_2". The label's y scale is flipped unless global_direction is -1.
 */
using UnityEngine;

public class tutor_el_enemy : MonoBehaviour
{
    Element el;
    public TextMesh _text;

    void Start()
    {
        el = GetComponent<Element>();

        // GetInt returns 0 for a missing key, so the stored counts 0, 1 and 2 show the label and
        // each showing adds one.
        if (PlayerPrefs.GetInt("tutor_2") < 3)
        {
            _text.gameObject.SetActive(true);

            _text.renderer.sortingLayerName = "Default";
            _text.renderer.sortingOrder = 9;

            if (Game_Manager.global_direction == -1)
            {
                _text.transform.localScale = new Vector3(0.068f, 0.068f, 0.068f);
            }
            else
            {
                _text.transform.localScale = new Vector3(0.068f, -0.068f, 0.068f);
            }

            int hint_count = PlayerPrefs.GetInt("tutor_2");
            hint_count++;
            PlayerPrefs.SetInt("tutor_2", hint_count);
        }
    }
}
