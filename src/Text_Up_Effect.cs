/*
 * Makes a floating text popup. It can pick a random word and play its sound, then it fades out
 * while drifting up over three seconds. It is destroyed after five seconds.
 */
using UnityEngine;

public class Text_Up_Effect : MonoBehaviour
{
    public TextMesh _text;
    public string[] words;
    public bool combo;

    public bool laser;

    public bool have_audio;
    void Start()
    {
        if (laser)
        {
            _text.text = words[Random.Range(0, words.Length)];
        }
        if (have_audio)
        {
            audio.Play();
        }
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f,"time",3f,"onupdate","Up","easetype",iTween.EaseType.linear));
		Destroy(gameObject,5);
    }

	void Up(float var)
	{
		// iTween passes var from 1 down to 0, so the upward step (1-var)/15 grows from 0 to 1/15
		// per update while the alpha follows var.
		transform.position += new Vector3 (0,(1-var)/15,0);
		_text.color = new Color (_text.color.r,_text.color.g,_text.color.b,var);
	}
}
