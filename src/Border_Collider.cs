/*
 * Destructs each layer 8 element entering this trigger while its own collider is enabled.
 */
using UnityEngine;

public class Border_Collider : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		if (collider2D.enabled == true)
		{
			if (col.gameObject.layer == 8)
			{
				col.GetComponent<Element>().Destruct();
			}
		}
	}
}
