/*
 * Rotates each frame at a rate proportional to Back_Ground.speed and the music level. When
 * music_affect is set, it also grows by packagedData/200 over its starting scale; e.g. a level of
 * 100 adds 0.5 on both axes and forces z to 1.
 */
using UnityEngine;

public class background_obj : MonoBehaviour 
{
    public static Vector3 _color;

    SpriteRenderer sp_rend;

    public bool music_affect;

    float first_scale_x;
    float first_scale_y;

	void Start () 
	{
        first_scale_x = transform.localScale.x;
        first_scale_y = transform.localScale.y;
    }

    void Update()
    {
        if (music_affect)
        {
            transform.localScale = new Vector3(Music_Effect.packagedData / 200 + first_scale_x, Music_Effect.packagedData / 200 + first_scale_y,1);
        }
        transform.Rotate(Vector3.forward,Time.deltaTime * Back_Ground.speed * Music_Effect.packagedData * 0.5f,Space.Self);
    }
}
