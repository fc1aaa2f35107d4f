/*
 * Shows a track row's name and on Start sizes the row to 1206×100. It places the row 110 units per
 * index below a top margin of 20; e.g. index 2 lands at y -240.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music_Track : MonoBehaviour 
{
    public string _name;
    public Text txt;

    public string _path;

    public int index;

	public RectTransform rect;

	public Image check;

	void Start()
	{
		txt.text = _name;
			
		rect.sizeDelta = new Vector2(1206,100);
		transform.localScale = new Vector3(1,1,1);
			
		rect.anchoredPosition = new Vector2(0,(-index*100 - index*10 - 20));

    }
}
