/*
 * Destroys each layer-8 Element that enters the trigger, adds its destroy_score to the static
 * score and refreshes the display. Draggable elements also spawn a text popup in the element's
 * color.
 */
using UnityEngine;

public class laser_trigger : MonoBehaviour
{
    public Game_Manager g_manager;

    public GameObject text_prefab;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == 8)
        {
            Element el = col.GetComponent<Element>();

            Game_Manager.score += el.destroy_score;

            g_manager.Update_SCORE();

            el.Destruct();

            if (el.can_drag)
            {
	            // The popup appears at the element's position with no rotation.
	            GameObject go = Instantiate(text_prefab, el.transform.position,Quaternion.identity) as GameObject;
	
	            go.GetComponent<TextMesh>().color = el.figure_color;
            }
        }
    }
}
