/*
 * Samples the audio output each frame and sums the absolute sample values into the static
 * packagedData. That level pulses the glow columns and, while the game is not ready, the start, ad
 * and music icons. Other scripts read packagedData as a shared music level.
 */
using UnityEngine;

public class Music_Effect : MonoBehaviour 
{
	public int detail = 500;
	public float amplitude = 0.001f;
    public static float packagedData;

    private Vector3 startScale;

	public SpriteRenderer clone_rend;

	public Transform[] columns;
	public SpriteRenderer[] blured_columns;

	public Transform start;
    public SpriteRenderer start_rend;

	public SpriteRenderer start_blur_rend;

	public Transform watch_ad;
	public SpriteRenderer watch_ad_glow;

	public Transform music_icon;

	void Start () 
	{
        startScale = transform.localScale;
    }

    void Update () 
	{
        // A new buffer of detail samples (500 by default) is allocated every frame, and
        // GetOutputData fills it from channel 0.
        float[] spectrum = new float[detail];

        AudioListener.GetOutputData(spectrum, 0);

        packagedData = 0.0f;

        for (int i = 0; i < spectrum.Length; i++)
        {
            // With samples in -1..1, the sum runs from 0 up to detail. E.g. a level of 200 gives a
            // column alpha of 1.4 and adds 1 to the x scale.
            packagedData += System.Math.Abs(spectrum[i]);
        }

		// The loop runs to columns.Length but indexes blured_columns, so that array must be at
		// least as long.
		for (int i = 0; i < columns.Length; i++)
		{

			blured_columns[i].color = new Color(1f,1f,1f,(packagedData * 0.007f));
			// Every column is widened from this object's own starting scale, not from its own.
			blured_columns[i].transform.localScale = new Vector3 (packagedData * 0.005f + startScale.x, startScale.y, startScale.z);

		}

        if (!Game_Manager.game_ready)
        {
            // E.g. a level of 800 scales start to 1.5, watch_ad to about 1.64 and music_icon to
            // about 3.37.
            start.localScale = new Vector3 (packagedData / 1600 + 1, packagedData / 1600 + 1, 1);
            watch_ad.localScale = new Vector3 (packagedData / 700 + 0.5f, packagedData / 700 + 0.5f, 1);
            music_icon.localScale = new Vector3 (packagedData / 300 + 0.7f, packagedData / 300 + 0.7f, 1);
        } 
    }
}
