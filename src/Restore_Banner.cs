/*
 * Puts its text on the "menu" sorting layer at order 11 and destroys the object eight seconds
 * after it starts.
 */
using UnityEngine;

public class Restore_Banner: MonoBehaviour
{
    public TextMesh tmesh;

    void Start()
    {
		tmesh.renderer.sortingLayerName = "menu";
		tmesh.renderer.sortingOrder = 11;
		Destroy(gameObject,8);
    }
}
